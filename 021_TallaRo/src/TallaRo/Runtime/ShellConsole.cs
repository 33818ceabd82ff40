using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ZENLEVIO.Common;
using System.Threading;

namespace TallaRo.Runtime
{
    /// <summary>
    /// Shell console which is compatible with .NET console and supports detecting pressing of Ctrl+C
    /// </summary>
    internal class ShellConsole : IDisposable
    {
        #region Console input

        /// <summary>
        /// Windows kernel type used for reading from console input
        /// </summary>
        [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Unicode)]
        public struct KeyEventRecord
        {
            /// <summary>
            /// Virtual-key code of the Ctrl key; the key checks below test this one value, so only
            /// a Ctrl down/up event counts as Ctrl.
            /// </summary>
            public const ushort CtrlVirtualCode = 17;

            /// <summary>
            /// indicates if the key was pressed or released
            /// </summary>
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.Bool)]
            bool isKeyDown;
            
            /// <summary>
            /// repeat count (if pressed multiple times at once - e.g. when user holds down the key)
            /// </summary>
            [FieldOffset(4)]
            [MarshalAs(UnmanagedType.U2)]
            private ushort repeatCount;
            
            /// <summary>
            /// Virtual code of the key being pressed
            /// </summary>
            [FieldOffset(6)]
            [MarshalAs(UnmanagedType.U2)]
            ushort virtualKeyCode;

            /// <summary>
            /// Virtual OEM code of the key being pressed
            /// </summary>
            [FieldOffset(8)]
            [MarshalAs(UnmanagedType.U2)]
            ushort virtualScanCode;

            /// <summary>
            /// translation of key into unicode character
            /// </summary>
            [FieldOffset(10)]
            char unicodeChar;
            
            /// <summary>
            /// state of the control key
            /// </summary>
            [FieldOffset(12)]
            [MarshalAs(UnmanagedType.U4)]
            uint controlKeyState;

            /// <summary>
            /// Returns true if the key is being pressed down, false if it's being released
            /// </summary>
            public bool IsKeyDown
            {
                get
                {
                    return this.isKeyDown;
                }
            }

            /// <summary>
            /// Return true if the key is enter (VK_RETURN).
            /// </summary>
            /// <remarks>Based on VK_RETURN found here http://msdn.microsoft.com/en-us/library/dd375731.aspx</remarks>
            public bool IsReturnKey
            {
                // 13 is the virtual-key code of Enter.
                get { return VirtualKeyCode == 13; }
            }

            /// <summary>
            /// Return true if the key is escape (VK_ESCAPE).
            /// </summary>
            /// <remarks>Based on VK_ESCAPE found here http://msdn.microsoft.com/en-us/library/dd375731.aspx</remarks>
            public bool IsEscapeKey
            {
                // 27 is the virtual-key code of Escape.
                get { return VirtualKeyCode == 27; }
            }

            /// <summary>
            /// Returns a string representation of the key event
            /// </summary>
            public override string ToString()
            {
                return string.Format("key #{0} {1} for {2} times", this.virtualKeyCode, this.isKeyDown ? "down" : "up", this.repeatCount);
            }

            internal ushort VirtualKeyCode
            {
                get
                {
                    return this.virtualKeyCode;
                }
            }

            /// <summary>
            /// True for any event of the Ctrl key itself, pressed or released; check IsKeyDown for
            /// the direction.
            /// </summary>
            public bool IsCtrlDown
            {
                get
                {
                    return this.virtualKeyCode == CtrlVirtualCode;
                }
            }
        }

        /// <summary>
        /// Windows kernel type used for reading from console input
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct MouseEventRecord
        {

            /// <summary>
            /// Current cursor position
            /// </summary>
            [FieldOffset(0)]
            ConsoleCoordinates coordinates;

            /// <summary>
            /// Flags of mouse buttons being clicked
            /// </summary>
            [FieldOffset(4)]
            [MarshalAs(UnmanagedType.U4)]
            uint buttonState;

            /// <summary>
            /// Control keys state when mouse event occured
            /// </summary>
            [FieldOffset(8)]
            [MarshalAs(UnmanagedType.U4)]
            uint controlKeyState;

            /// <summary>
            /// indicates type of mouse event
            /// </summary>
            [FieldOffset(12)]
            [MarshalAs(UnmanagedType.U4)]
            uint eventFlags;

            /// <summary>
            /// Current mouse cursor position
            /// </summary>
            public ConsoleCoordinates Location { get { return this.coordinates;  } }
            
            /// <summary>
            /// Buttons of the mouse being clicked (e.g. pressed down)
            /// </summary>
            public MouseButtons Buttons
            {
                get
                {
                    MouseButtons mb = MouseButtons.None;

                    // Button state bits: 1 is the leftmost button, 4 the second from left and 16
                    // the third; other bits are dropped.
                    if ((this.buttonState & 1) == 1) mb |= MouseButtons.Left;
                    if ((this.buttonState & 4) == 4) mb |= MouseButtons.Middle;
                    if ((this.buttonState & 16) == 16) mb |= MouseButtons.Right;

                    return mb;
                }
            }
        }

        /// <summary>
        /// Windows kernel type used for reading from console input
        /// </summary>
#pragma warning disable 0649
        [StructLayout(LayoutKind.Explicit)]
        private struct FocusEventRecord
        {
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.Bool)]
            bool setFocus;
            

            /// <summary>
            /// Indicates if console has obtained or lost focus
            /// </summary>
            public bool SetFocus
            {
                get { return this.setFocus; }
            }
        }
#pragma warning restore 0649

        /// <summary>
        /// Has no accessor; it is here so the union in InputRecord has the size and members the
        /// kernel record expects.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        struct WindowBufferSizeEventRecord
        {
            [FieldOffset(0)]
            ConsoleCoordinates size;
        }

        /// <summary>
        /// Windows kernel type used for reading from console input
        /// </summary>
#pragma warning disable 0649
        [StructLayout(LayoutKind.Explicit)]
        struct MenuEventRecord
        {
#pragma warning restore 0649

            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.U4)]
            uint dwCommandId;

            /// <summary>
            /// Command ID of the menu item
            /// </summary>
            public uint CommandId { get { return this.dwCommandId; } }
        }

        /// <summary>
        /// Windows kernel type used for reading from console input
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        struct InputRecord
        {
            /// <summary>
            /// The event type occupies two bytes but the union starts at offset 4, keeping the
            /// padding the native record has.
            /// </summary>
            [FieldOffset(0)]
            private EventType eventType;
            /// <summary>
            /// All event members share offset 4, so only the one matching eventType holds
            /// meaningful data.
            /// </summary>
            [FieldOffset(4)]
            KeyEventRecord keyEvent;
            [FieldOffset(4)]
            MouseEventRecord mouseEvent;
            [FieldOffset(4)]
            WindowBufferSizeEventRecord windowBufferSizeEvent;
            [FieldOffset(4)]
            MenuEventRecord menuEvent;
            [FieldOffset(4)]
            FocusEventRecord focusEvent;

            /// <summary>
            /// Type of event that was recorded from console input
            /// </summary>
            public EventType EventType
            {
                get
                {
                    return this.eventType;
                }
            }

            /// <summary>
            /// Returns key event details. Available only when <see cref="EventType"/> is <see cref="EventType.Key"/>.
            /// </summary>
            public KeyEventRecord GetKeyEventDetails()
            {
                // Reading the union through the wrong member would return bytes of another event
                // kind, so the type is checked first.
                if (this.EventType != EventType.Key) throw new InvalidOperationException("Cannot get key event details for non-key-event");
                return this.keyEvent;
            }

            /// <summary>
            /// Returns mouse event details. Available only when <see cref="EventType"/> is <see cref="EventType.Mouse"/>.
            /// </summary>
            public MouseEventRecord GetMouseEventDetails()
            {
                if (this.EventType != EventType.Mouse) throw new InvalidOperationException("Cannot get mouse event details for non-mouse-event");
                return this.mouseEvent;
            }

            /// <summary>
            /// Returns string representation of the event
            /// </summary>
            public override string ToString()
            {
                switch (this.EventType)
                {
                    case EventType.Key: return string.Format("{0}: {1}", this.EventType, this.keyEvent);
                    case EventType.Focus: return string.Format("{0}: {1}", this.EventType, this.focusEvent);
                    case EventType.Menu: return string.Format("{0}: {1}", this.EventType, this.menuEvent);
                    case EventType.Mouse: return string.Format("{0}: {1}", this.EventType, this.mouseEvent);
                    case EventType.WindowBufferSize: return string.Format("{0}: {1}", this.EventType, this.windowBufferSizeEvent);
                }
                return "Unknown event";
            }
        }

        /// <summary>
        /// Buffer for console input records
        /// </summary>
        InputRecord[] recordsBuffer = new InputRecord[20];

        /// <summary>
        /// Type of event in console input buffer
        /// </summary>
        private enum EventType : ushort
        {
            /// <summary>
            /// Console window got or lost keyboard focus
            /// </summary>
            Focus = 0x0010,

            /// <summary>
            /// Key-event (button press or release)
            /// </summary>
            Key = 0x0001,
            
            /// <summary>
            /// Menu click event
            /// </summary>
            Menu = 0x0008,
            
            /// <summary>
            /// Mouse event
            /// </summary>
            Mouse = 0x0002,

            /// <summary>
            /// Console window buffer has been resized
            /// </summary>
            WindowBufferSize = 0x0004,
        }
        /// <summary>
        /// Blocks until CheckInput accepts a key or Ctrl+C, with no other way to return.
        /// </summary>
        public void WaitForInput(Func<bool> acceptAnyKey)
        {
            WaitForHandles(acceptAnyKey);
        }
        /// <summary>
        /// Also returns as soon as resetEvent is set. The raw handle is passed on, so resetEvent
        /// must stay alive and undisposed until this returns.
        /// </summary>
        public void WaitForInput(Func<bool> acceptAnyKey, ManualResetEvent resetEvent)
        {
            WaitForHandles(acceptAnyKey, new IntPtr[] { resetEvent.SafeWaitHandle.DangerousGetHandle() });
        }

        /// <summary>
        /// Waits until there is data in console input buffer and afterwards checks which key has been pressed.
        /// Returns without checking when one of the additional handles gets signaled.
        /// </summary>
        private void WaitForHandles(Func<bool> acceptAnyKey, params IntPtr[] additionalHandles)
        {
            // The console input handle must be index 0: a wait result of 0 means input arrived,
            // and any higher result ends the wait.
            IntPtr[] handles = new IntPtr[additionalHandles.Length + 1];
            handles[0] = this.stdInputBuffer;
            additionalHandles.CopyTo(handles, 1);

            while (true)
            {
                const uint INFINITE = 0xFFFFFFFF;
                // Waits for any one handle (waitAll false), with no timeout.
                var signaledHandle = WaitForMultipleObjects((uint)handles.Length, handles, false, INFINITE);
                // A signaled extra handle ends the wait at once, without reading or flushing
                // pending console input.
                if (signaledHandle > 0) return;

                // Input that is not accepted keeps the loop waiting for the next signal.
                if (CheckInput(acceptAnyKey)) break;
            }

            // Discards input left after the accepted key so it does not reach later reads.
            FlushConsoleInputBuffer(this.stdInputBuffer);
        }

        /// <summary>
        /// Virtual-key codes of Ctrl presses not yet released; a down event adds one entry and an
        /// up event removes all of them.
        /// </summary>
        List<ushort> pressedKeys;

        private bool CheckInput(Func<bool> acceptAnyKey)
        {
            // Take events from input queue
            uint eventsCount;
            // Reads at most as many records as the buffer holds (20); the rest stays queued and
            // signals the handle again.
            if (!ReadConsoleInput(this.stdInputBuffer, this.recordsBuffer, (uint)this.recordsBuffer.Length, out eventsCount))
            {
                Console.WriteLine(string.Format(" Couldn't read from console input. Error code = {0}", Marshal.GetLastWin32Error()));
                // A failed read ends the wait, so a broken input handle cannot make the caller
                // loop forever.
                return true;
            }

            // go through all the events
            for (int i = 0; i < eventsCount; i++)
            {
                if (this.recordsBuffer[i].EventType == EventType.Key)
                {
                    // When the callback allows any key, the first key event of any kind, press or
                    // release, ends the wait.
                    if (acceptAnyKey()) return true;

                    var key = this.recordsBuffer[i].GetKeyEventDetails();

                    if (key.IsCtrlDown)
                    {
                        if (key.IsKeyDown)
                            pressedKeys.Add(key.VirtualKeyCode);
                        else 
                            pressedKeys.RemoveAll(k => k == key.VirtualKeyCode);

                    }
                    else if(key.IsKeyDown && key.VirtualKeyCode == 67)
                    {
                        // C pressed without Ctrl ends the scan and returns false, so later records
                        // read in the same batch are dropped.
                        return pressedKeys.Contains(KeyEventRecord.CtrlVirtualCode);
                    }
                }
            }

            return false;
        }

        #endregion

        #region Console interop
        #region p/invoke for unmanaged kernel/native functions' calls

        // Copied from System.ConsolePal
        private const long INVALID_HANDLE_VALUE = -1;
        /// <summary>
        /// Same value as the local INFINITE in WaitForHandles: wait without a timeout.
        /// </summary>
        private const uint INFINITE = 0xFFFFFFFF;

        // Copied from System.ConsoleStream
        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;

        private const uint FILE_SHARE_READ = 0x00000001;
        private const uint FILE_SHARE_WRITE = 0x00000002;
        bool disposed;

        private const int STD_OUTPUT_HANDLE = -11;
        private const int STD_INPUT_HANDLE = -10;

        private const uint CONSOLE_TEXTMODE_BUFFER = 1;

        private const int ERROR_INVALID_HANDLE = 6;
        /// <summary>
        /// Passing -1 to AttachConsole attaches to the console of the parent process.
        /// </summary>
        private const int ATTACH_PARENT_PROCESS = -1;

        /// <summary>
        /// Reads input records from the console input buffer
        /// </summary>
        ///  see http://msdn.microsoft.com/en-us/library/windows/desktop/ms684961.aspx
        [DllImport("kernel32.dll", EntryPoint = "ReadConsoleInputW", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool ReadConsoleInput(
            [In] IntPtr hConsoleInput, [Out] InputRecord[] lpBuffer, uint nLength,
            out uint lpNumberOfEventsRead);

        [DllImport("Kernel32.dll", EntryPoint = "CreateConsoleScreenBuffer", SetLastError = true)]
        static extern IntPtr CreateConsoleScreenBuffer(
            UInt32 desiredAccess,
            UInt32 shareMode,
            IntPtr securityAttributes,
            UInt32 flags,
            IntPtr screenBufferData);

        [DllImport("Kernel32.dll", EntryPoint = "SetConsoleActiveScreenBuffer", SetLastError = true)]
        static extern bool SetConsoleActiveScreenBuffer(IntPtr consoleOutput);

        [DllImport("Kernel32.dll")]
        static extern IntPtr GetStdHandle(int stdHandle);

        [DllImport("Kernel32.dll")]
        static extern bool SetStdHandle(int stdHandle, IntPtr handle);

        [DllImport("Kernel32.dll")]
        static extern bool CloseHandle(IntPtr handle);

        [DllImport("Kernel32.dll", EntryPoint = "WriteConsole", CharSet = CharSet.Unicode)]
        static extern bool WriteConsole(IntPtr handle, string text, UInt32 length, out UInt32 lengthWritten, IntPtr reserved);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool AttachConsole(int dwProcessId);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool FreeConsole();

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool AllocConsole();

        [DllImport("kernel32.dll")]
        static extern UInt32 WaitForSingleObject(IntPtr handle, UInt32 timeout);

        [DllImport("kernel32.dll")]
        static extern uint WaitForMultipleObjects(uint count, IntPtr[] handles, bool waitAll, uint timeout);

        [DllImport("kernel32.dll")]
        static extern bool FlushConsoleInputBuffer(IntPtr handle);
        #endregion

        #region IDisposable implementation
        public void Dispose()
        {
            this.Dispose(true);
            // Resources are already released, so the finalizer need not run.
            GC.SuppressFinalize(this);
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Constructs new instance of the console
        /// </summary>
        public ShellConsole(bool attachToConsole)
        {
            pressedKeys = new List<ushort>();
            // Allocates a new console when not attaching, or when the attach fails with
            // ERROR_INVALID_HANDLE, i.e. the parent has no console. Any other attach error falls
            // through with no console allocated.
            if (!attachToConsole || (!AttachConsole(ATTACH_PARENT_PROCESS) && Marshal.GetLastWin32Error() == ERROR_INVALID_HANDLE))
            {
                if (!AllocConsole())
                {
                    // The Win32 error is read right after the failed call so no other call can
                    // overwrite it.
                    throw new SystemException(Translator.Tr(string.Format("Couldn't create console window for the application (WinApi error code: {0})", Marshal.GetLastWin32Error())));
                }
            }
            
            // interface standard & error out...
            var console = new ConsoleBufferWriter(GetStdHandle(STD_OUTPUT_HANDLE));
            // Standard and error output share one writer over the same console handle.
            Console.SetOut(console);
            Console.SetError(console);

            // Ctrl+C then comes through as key input instead of stopping the process, which lets
            // CheckInput detect it.
            Console.TreatControlCAsInput = true;

            // Read after the console is set up so it is the input handle of that console.
            this.stdInputBuffer = GetStdHandle(STD_INPUT_HANDLE);

        }

        #endregion

        IntPtr stdInputBuffer;

        ~ShellConsole()
        {
            Dispose(false);
        }

        /// <summary>
        /// Writes straight to the console handle through WriteConsole, not through a stream.
        /// </summary>
        private class ConsoleBufferWriter: TextWriter
        {
            private readonly IntPtr bufferHandle;

            public override Encoding Encoding
            {
                get
                {
                    // WriteConsole is bound with CharSet.Unicode, so text goes out as UTF-16.
                    return Encoding.Unicode;
                }
            }

            public override void WriteLine(string value)
            {
#pragma warning disable 0168
                uint written;
#pragma warning restore 0168
                // Length is in characters, not bytes: "ab" gives 2 + 2 = 4 for the text and CR LF.
                ShellConsole.WriteConsole(this.bufferHandle, value + "\r\n", (uint)((value == null ? 0 : value.Length) + 2), out written, IntPtr.Zero);
            }

            public override void Write(char value)
            {
                uint written;
                ShellConsole.WriteConsole(this.bufferHandle, value.ToString(), 1, out written, IntPtr.Zero);
            }

            public ConsoleBufferWriter(IntPtr bufferHandle)
            {
                this.bufferHandle = bufferHandle;
            }
            
        }

        /// <summary>
        /// Matches the native COORD: two 16-bit values, X then Y, four bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct ConsoleCoordinates
        {
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.I2)]
            public short X;

            [FieldOffset(2)]
            [MarshalAs(UnmanagedType.I2)]
            public short Y;
        }
        #endregion
        /// <summary>
        /// Runs once whether reached from Dispose or the finalizer; the disposing flag makes no
        /// difference.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Marked before freeing, so a failed FreeConsole is never retried.
                disposed = true;

                try
                {
                    // detach from the console
                    ShellConsole.FreeConsole();
                }
                catch
                {
                }
            }
        }
    }
}
