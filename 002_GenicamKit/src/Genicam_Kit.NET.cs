/*
 * Wraps native GenICam objects (GenApi node sets and nodes, GenTL system, interface and device
 * modules, GigE Vision devices and enumerators) in managed classes that implement IDisposable.
 * Each native module pointer sits in an internal handle class whose Get throws
 * ObjectDisposedException once the pointer is null. The public wrappers own such a handle plus one
 * or more GenNodeSet objects, and their Dispose releases the node sets before the handle. Nodes
 * compare by native pointer and check their parent node set before touching native state. The
 * std-namespace structs are fixed-size opaque blocks whose copy and destroy calls are forwarded to
 * Module1, and the CppModuleErrors types carry load failures, including a nested exception that
 * survives serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace GenicamKit
{
    public partial class GenException : Exception
    {
        /// <summary>
        /// Internal, so only this assembly can raise it; callers outside catch it or one of the
        /// derived types below.
        /// </summary>
        internal GenException(string message)
            : base(message)
        {
        }
    }

    public class GenApiException : GenException
    {
        /// <summary>
        /// The GenApi error pointer is reinterpreted as the base GenError type so it can go to the
        /// base constructor that takes a native error.
        /// </summary>
        internal unsafe GenApiException(GenicamLib.GenApi.GenApiError* error)
            : base((GenicamLib.GenError*)error)
        {
        }
    }

    public partial class GenTLException : GenException
    {
        /// <summary>
        /// Holds the error code reported by the transport layer, read back through TLErrorCode.
        /// </summary>
        private int m_TLErrorCode;

        public int TLErrorCode => m_TLErrorCode;
    }

    public partial class GevException : GenException
    {
        /// <summary>
        /// Holds the GigE Vision error code, read back through GevErrorCode.
        /// </summary>
        private int m_GevErrorCode;

        public int GevErrorCode => m_GevErrorCode;
    }
}
namespace std
{
    /// <summary>
    /// The layout attribute reserves 32 bytes even though only one long is declared, so the managed
    /// side treats the contents as an opaque block and never reads them directly.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [UnsafeValueType]
    internal struct NativeBuffer32
    {
        private long m_Storage;

        [SpecialName]
        public unsafe static void CopyConstruct(NativeBuffer32* destination, NativeBuffer32* source)
        {
            // A null destination skips the copy, so copying into no storage does nothing; the
            // source pointer is passed through without being checked.
            if (destination != null)
            {
                global::Module1.ahi(destination, source);
            }
        }

        [SpecialName]
        public unsafe static void Destroy(NativeBuffer32* target)
        {
            // Unlike CopyConstruct there is no null check here; the pointer goes straight to
            // Module1.afy.
            global::Module1.afy(target);
        }
    }
}
namespace GenicamKit
{
    internal partial class NodeSetHandle : IDisposable
    {
        /// <summary>
        /// Native node-set pointer; Get treats null as released and throws.
        /// </summary>
        private unsafe GenicamLib.GenApi.IGenNodeSet* m_ptr;

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both the explicit-dispose path and the finalizer path call free, so the native
            // pointer is released whichever way the object is cleaned up.
            if (disposing)
            {
                free();
                return;
            }
            free();
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            // Suppressing finalization after an explicit Dispose keeps the finalizer path from
            // calling free a second time.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        internal unsafe GenicamLib.GenApi.IGenNodeSet* Get()
        {
            // A null pointer means the set has been released; throwing here turns a later native
            // call on freed memory into a managed ObjectDisposedException.
            if (m_ptr == null)
            {
                throw new ObjectDisposedException(typeof(GenicamLib.GenApi.IGenNodeSet).ToString(), "Module is already released.");
            }
            // Keeps this handle reachable until the pointer has been read, so the garbage
            // collector cannot finalize it while the caller is about to use the pointer.
            GC.KeepAlive(this);
            return m_ptr;
        }

        [SpecialName]
        internal unsafe GenicamLib.GenApi.IGenNodeSet* op_MemberSelection()
        {
            return Get();
        }
    }
    public partial class GenNodeSet : IDisposable
    {
        /// <summary>
        /// The handle is readonly and owned by this set; disposing the set disposes it.
        /// </summary>
        private readonly NodeSetHandle m_NodeSet;

        private GenFileAccess m_FileAccess;

        /// <summary>
        /// Calls Get only for its check: it throws ObjectDisposedException when the node set has
        /// already been released, and the returned pointer is discarded.
        /// </summary>
        internal unsafe void EnsureNotDisposed()
        {
            m_NodeSet.Get();
            GC.KeepAlive(this);
        }

        internal unsafe Node GetNode(sbyte* name)
        {
            // PeekNode returns null for a name the device description lacks; GetNode turns that
            // into an exception instead.
            Node node = PeekNode(name);
            if (node == null)
            {
                // The native name is converted to a managed string only on the failure path, for
                // the message.
                string nodeName = global::Module1.adi(name);
                throw new ApplicationException($"Node {nodeName} is not present in device description.");
            }
            GC.KeepAlive(this);
            return node;
        }

        public void NoOp()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Only the explicit path disposes the handle; on the finalizer path the handle is
                // a managed object that is finalized on its own.
                m_NodeSet.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    public partial class GenFileAccess
    {
        /// <summary>
        /// Back-reference to the node set that created this file-access wrapper.
        /// </summary>
        private GenNodeSet m_Parent;

        private unsafe GenicamLib.GenApi.IGenFileAccess* m_FileAccess;

        internal unsafe GenFileAccess(GenNodeSet parent, GenicamLib.GenApi.IGenFileAccess* fileAccess)
        {
            // Stores both values as given; no null check is made on either.
            m_Parent = parent;
            m_FileAccess = fileAccess;
        }
    }
    public partial class Node : IEquatable<Node>
    {
        /// <summary>
        /// Parent node set, used to check that the native node pointer is still valid before use.
        /// </summary>
        internal GenNodeSet m_Parent;

        /// <summary>
        /// Native node pointer; it is also the identity used by Equals and GetHashCode.
        /// </summary>
        internal unsafe GenicamLib.GenApi.INode* m_BaseNode;

        private string m_Name;

        private string m_DisplayName;

        private string m_ToolTip;

        private string m_Description;

        /// <summary>
        /// Filled lazily by the Selectors getter on first access and reused afterwards.
        /// </summary>
        private IList<Node> m_Selectors;

        internal void EnsureNotDisposed()
        {
            // Disposal is tracked on the parent node set, not on the node, so a node becomes
            // unusable as soon as its set is disposed.
            m_Parent.EnsureNotDisposed();
            GC.KeepAlive(this);
        }

        public string Name => m_Name;

        public string DisplayName => m_DisplayName;

        public string ToolTip => m_ToolTip;

        public virtual string GetString()
        {
            // Falls back to the name when the display name is null or empty; for example a display
            // name "" with name "Gain" returns "Gain".
            string result = m_DisplayName;
            if (string.IsNullOrEmpty(result))
            {
                result = m_Name;
            }
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsCacheable()
        {
            int cacheable;
            // Only WriteThrough and WriteAround count as cacheable; every other mode, including
            // ones not listed, falls to the default and yields false.
            switch (GetCacheMode())
            {
                default:
                    cacheable = 0;
                    break;
                case CacheMode.WriteThrough:
                case CacheMode.WriteAround:
                    cacheable = 1;
                    break;
            }
            return (byte)cacheable != 0;
        }

        public IList<Node> Selectors
        {
            get
            {
                // The disposed check runs on every read, even when the list is already cached, so
                // a cached list cannot be handed out from a released node set.
                m_Parent.EnsureNotDisposed();
                GC.KeepAlive(this);
                if (m_Selectors == null)
                {
                    // Built once and kept; later reads return the same list instance.
                    m_Selectors = CreateSelectorsList();
                }
                return m_Selectors;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsSelectedBy(Node node)
        {
            // A direct selector match returns immediately without walking the selectors' own
            // selectors.
            if (Selectors.Contains(node))
            {
                GC.KeepAlive(this);
                return true;
            }
            // Otherwise the check recurses depth-first through each selector's selectors, so a
            // node selected by a node that is selected by the argument also counts.
            IEnumerator<Node> enumerator = Selectors.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    // Each recursive call reads that selector's Selectors property, which
                    // re-checks the node set and may build its list.
                    if (enumerator.Current.IsSelectedBy(node))
                    {
                        GC.KeepAlive(this);
                        return true;
                    }
                }
            }
            finally
            {
                // Disposing the enumerator in finally releases it even when a recursive call
                // throws.
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
            GC.KeepAlive(this);
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            // A non-Node argument becomes null through the as cast and then compares unequal.
            return Equals(obj as Node);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe virtual bool Equals(Node other)
        {
            if (other == null)
            {
                return false;
            }
            // Two wrappers are equal when they point at the same native node, even if they are
            // separate managed objects.
            return (byte)((m_BaseNode == other.m_BaseNode) ? 1 : 0) != 0;
        }

        public unsafe override int GetHashCode()
        {
            // The pointer value is cast to int, so on 64-bit only the low 32 bits are kept; equal
            // nodes share a pointer and therefore a hash code.
            return (int)(nint)m_BaseNode;
        }
    }
    public sealed partial class CategoryNode : Node
    {
        /// <summary>
        /// Element names of the category, exposed as they are stored.
        /// </summary>
        private IList<string> m_Elements;

        public IList<string> Elements => m_Elements;
    }
    public sealed partial class CommandNode : Node
    {
        private unsafe GenicamLib.GenApi.ICommand* m_Node;

        public override string GetString()
        {
            // Returns "1" while the command is still running (IsDone false) and "0" once it is
            // done.
            int runningDigit = (!IsDone() ? 1 : 0);
            string result = runningDigit.ToString();
            GC.KeepAlive(this);
            return result;
        }
    }
    public sealed partial class BooleanNode : Node
    {
        private unsafe GenicamLib.GenApi.IBoolean* m_Node;

        public override string GetString()
        {
            int valueDigit;
            // The boolean is rendered as "1" for true and "0" for false rather than as "True" or
            // "False".
            if (!GetValue())
            {
                valueDigit = 0;
            }
            else
            {
                valueDigit = 1;
            }
            string result = valueDigit.ToString();
            GC.KeepAlive(this);
            return result;
        }
    }
    public sealed partial class IntegerNode : Node
    {
        private unsafe GenicamLib.GenApi.IInteger* m_Node;

        public override string GetString()
        {
            // Formats the integer value with the current culture's default ToString, for example
            // -5 becomes "-5".
            long value = GetValue();
            string result = value.ToString();
            GC.KeepAlive(this);
            return result;
        }
    }
    public sealed partial class StringNode : Node
    {
        private unsafe GenicamLib.GenApi.IString* m_Node;

        public override string GetString()
        {
            // Returns the native string value directly, with no fallback to the display name.
            return GetValue();
        }
    }
    public sealed partial class EnumerationNode : Node
    {
        private unsafe GenicamLib.GenApi.IEnumeration* m_Node;

        public override string GetString()
        {
            // Returns the current entry as a string instead of the base display-name text.
            return GetStringValue();
        }

        public partial class Entry
        {
            private string m_Name;

            private string m_DisplayName;

            private string m_Description;

            private string m_ToolTip;

            /// <summary>
            /// Numeric value of the enumeration entry, separate from its name.
            /// </summary>
            private long m_Value;

            public string Name => m_Name;

            public string DisplayName => m_DisplayName;

            public string Description => m_Description;

            public string ToolTip => m_ToolTip;

            public long Value => m_Value;

            public override string ToString()
            {
                // Shows the display name, which may be null or empty even when Name is set.
                return m_DisplayName;
            }
        }
    }
    internal partial class DeviceModuleHandle : IDisposable
    {
        private unsafe GenicamLib.GenTL.IGenDeviceModule* m_ptr;

        internal unsafe GenicamLib.GenTL.IGenDeviceModule* Get()
        {
            // Same disposed check as the other handles: a null pointer raises
            // ObjectDisposedException instead of reaching native code.
            if (m_ptr == null)
            {
                throw new ObjectDisposedException(typeof(GenicamLib.GenTL.IGenDeviceModule).ToString(), "Module is already released.");
            }
            GC.KeepAlive(this);
            return m_ptr;
        }

        [SpecialName]
        internal unsafe GenicamLib.GenTL.IGenDeviceModule* op_MemberSelection()
        {
            return Get();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches call free, so explicit disposal and finalization release the device
            // pointer the same way.
            if (disposing)
            {
                free();
                return;
            }
            free();
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    public sealed partial class GenTLDevice : IGenTLModule, IDisposable
    {
        /// <summary>
        /// Owned device handle; disposed last so the node sets are released while the device is
        /// still open.
        /// </summary>
        private readonly DeviceModuleHandle m_Device;

        private GenNodeSet m_ModuleNodeSet;

        private GenNodeSet m_DeviceNodeSet;

        private GenNodeSet m_StreamNodeSet;

        /// <summary>
        /// Text encoding setting kept with the device wrapper.
        /// </summary>
        private GenicamLib.GenEncoding._type m_Encoding;

        private void ReleaseNodeSets()
        {
            // Each node set is copied to a local, disposed if present, and then the field is
            // cleared, so a second call finds nulls and does nothing.
            GenNodeSet moduleNodeSet = m_ModuleNodeSet;
            if (moduleNodeSet != null)
            {
                moduleNodeSet.Dispose();
            }
            m_ModuleNodeSet = null;
            GenNodeSet deviceNodeSet = m_DeviceNodeSet;
            if (deviceNodeSet != null)
            {
                deviceNodeSet.Dispose();
            }
            m_DeviceNodeSet = null;
            GenNodeSet streamNodeSet = m_StreamNodeSet;
            if (streamNodeSet != null)
            {
                streamNodeSet.Dispose();
            }
            m_StreamNodeSet = null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Node sets are released inside try so the device handle in finally is released
                // even when a node-set Dispose throws.
                try
                {
                    ReleaseNodeSets();
                }
                finally
                {
                    m_Device.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            // Suppresses finalization after explicit disposal so the cleanup path does not run
            // twice.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    internal partial class InterfaceModuleHandle : IDisposable
    {
        private unsafe GenicamLib.GenTL.IGenInterfaceModule* m_ptr;

        internal unsafe GenicamLib.GenTL.IGenInterfaceModule* Get()
        {
            // A null pointer means the interface module was released; the exception stops further
            // native use.
            if (m_ptr == null)
            {
                throw new ObjectDisposedException(typeof(GenicamLib.GenTL.IGenInterfaceModule).ToString(), "Module is already released.");
            }
            GC.KeepAlive(this);
            return m_ptr;
        }

        [SpecialName]
        internal unsafe GenicamLib.GenTL.IGenInterfaceModule* op_MemberSelection()
        {
            return Get();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both the disposing and finalizer branches call free.
            if (disposing)
            {
                free();
                return;
            }
            free();
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    public sealed partial class GenTLInterface : IGenTLModule, IDisposable
    {
        /// <summary>
        /// Owned interface handle, released after the node set.
        /// </summary>
        private readonly InterfaceModuleHandle m_Interface;

        private GenNodeSet m_ModuleNodeSet;

        private GenicamLib.GenEncoding._type m_Encoding;

        private void ReleaseNodeSet()
        {
            // Clears the field after disposing so repeated calls are harmless.
            GenNodeSet moduleNodeSet = m_ModuleNodeSet;
            if (moduleNodeSet != null)
            {
                moduleNodeSet.Dispose();
            }
            m_ModuleNodeSet = null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Releases the node set first; finally still disposes the interface handle if that
                // throws.
                try
                {
                    ReleaseNodeSet();
                }
                finally
                {
                    m_Interface.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    internal partial class SystemModuleHandle : IDisposable
    {
        private unsafe GenicamLib.GenTL.IGenSystemModule* m_ptr;

        internal unsafe GenicamLib.GenTL.IGenSystemModule* Get()
        {
            // Throws ObjectDisposedException once the system module pointer has been cleared.
            if (m_ptr == null)
            {
                throw new ObjectDisposedException(typeof(GenicamLib.GenTL.IGenSystemModule).ToString(), "Module is already released.");
            }
            GC.KeepAlive(this);
            return m_ptr;
        }

        [SpecialName]
        internal unsafe GenicamLib.GenTL.IGenSystemModule* op_MemberSelection()
        {
            return Get();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches free the native system module.
            if (disposing)
            {
                free();
                return;
            }
            free();
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    public sealed partial class GenTLSystem : IGenTLModule, IDisposable
    {
        /// <summary>
        /// Owned system handle, released after its node set.
        /// </summary>
        private readonly SystemModuleHandle m_System;

        private GenNodeSet m_ModuleNodeSet;

        private GenicamLib.GenEncoding._type m_Encoding;

        private void ReleaseNodeSet()
        {
            // Disposes the module node set if present and always clears the field.
            GenNodeSet moduleNodeSet = m_ModuleNodeSet;
            if (moduleNodeSet != null)
            {
                moduleNodeSet.Dispose();
            }
            m_ModuleNodeSet = null;
        }

        public string[] EnumInterfaces()
        {
            // Delegates to the two-argument overload with fixed values true and -1.
            return EnumInterfaces(true, -1);
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // The node set is released first and the system handle in finally, matching the
                // device and interface wrappers.
                try
                {
                    ReleaseNodeSet();
                }
                finally
                {
                    m_System.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    public partial class GenService : IDisposable
    {
        private unsafe IGenService* m_Service;

        /// <summary>
        /// Private, so instances are obtained only through CreateService.
        /// </summary>
        private unsafe GenService(IGenService* service)
        {
            m_Service = service;
        }

        public unsafe static GenService CreateService()
        {
            // Takes the service pointer from Module1 and wraps it; each call creates a new
            // wrapper.
            IGenService* genService = global::Module1.GetGenService();
            return new GenService(genService);
        }

        /// <summary>
        /// Disposing only clears the stored pointer; nothing is released through it here, and the
        /// finalizer path leaves it unchanged.
        /// </summary>
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                m_Service = null;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
namespace std
{
    /// <summary>
    /// Another opaque 32-byte block; only the first eight bytes are declared, and the rest is
    /// handled by Module1 functions.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [UnsafeValueType]
    internal struct NativeCell32
    {
        private long m_Storage;

        [SpecialName]
        public unsafe static void CopyConstruct(NativeCell32* destination, NativeCell32* source)
        {
            // A null destination skips the copy, as in NativeBuffer32.
            if (destination != null)
            {
                global::Module1.ajt(destination, source);
            }
        }

        [SpecialName]
        public unsafe static void Destroy(NativeCell32* target)
        {
            // Forwarded without a null check.
            global::Module1.ajg(target);
        }
    }
}
namespace GenicamKit
{
    internal partial class GevDeviceHandle : IDisposable
    {
        private unsafe GenicamLib.Gev.IGevDevice* m_ptr;

        internal unsafe GenicamLib.Gev.IGevDevice* Get()
        {
            // A null pointer raises ObjectDisposedException instead of reaching the native GigE
            // device.
            if (m_ptr == null)
            {
                throw new ObjectDisposedException(typeof(GenicamLib.Gev.IGevDevice).ToString(), "Module is already released.");
            }
            GC.KeepAlive(this);
            return m_ptr;
        }

        [SpecialName]
        internal unsafe GenicamLib.Gev.IGevDevice* op_MemberSelection()
        {
            return Get();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches call free on the native device.
            if (disposing)
            {
                free();
                return;
            }
            free();
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    public sealed partial class GevDevice : IDisposable
    {
        /// <summary>
        /// Owned GigE device handle, released after the node set.
        /// </summary>
        private readonly GevDeviceHandle m_Device;

        private GenNodeSet m_GenNodes;

        private void ReleaseNodeSet()
        {
            // Unlike the GenTL wrappers, the field is cleared only inside the null check, after a
            // successful Dispose.
            GenNodeSet genNodes = m_GenNodes;
            if (genNodes != null)
            {
                genNodes.Dispose();
                m_GenNodes = null;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // The node set is released first and the device handle in finally, even if the
                // node-set Dispose throws.
                try
                {
                    ReleaseNodeSet();
                }
                finally
                {
                    m_Device.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    /// <summary>
    /// Snapshot of a discovered device and the local network interface it was seen on; the fields
    /// are internal so only this assembly fills them, and the public properties are read-only.
    /// </summary>
    public class GevDeviceDescriptor
    {
        internal string m_LocalInterfaceDesc;

        internal string m_LocalIpAddress;

        internal string m_LocalSubnetMask;

        /// <summary>
        /// Local interface MTU as an unsigned value.
        /// </summary>
        internal uint m_LocalInterfaceMTU;

        internal uint m_LocalInterfaceSpeed;

        internal string m_SpecVersion;

        internal GevDeviceClass m_Class;

        /// <summary>
        /// Supported and current IP configuration modes are stored separately, so both can be
        /// compared.
        /// </summary>
        internal GevIpModes m_SupportedIpConfig;

        internal GevIpModes m_CurrentIpConfig;

        internal string m_IpAddress;

        internal string m_SubnetMask;

        internal string m_DefaultGateway;

        internal string m_MacAddress;

        internal string m_DeviceName;

        internal string m_ManufacturerName;

        internal string m_DeviceVersion;

        internal string m_SerialNumber;

        internal string m_UserId;

        /// <summary>
        /// Whether the device sits on the local interface's subnet, as reported by the enumeration.
        /// </summary>
        internal GevDeviceSubnetState m_SubnetState;

        public string LocalInterfaceDescription => m_LocalInterfaceDesc;

        public string LocalIpAddress => m_LocalIpAddress;

        public string LocalSubnetMask => m_LocalSubnetMask;

        public uint LocalInterfaceMTU => m_LocalInterfaceMTU;

        public uint LocalInterfaceSpeed => m_LocalInterfaceSpeed;

        public string SpecVersion => m_SpecVersion;

        public GevDeviceClass DeviceClass => m_Class;

        public GevIpModes SupportedIpConfig => m_SupportedIpConfig;

        public GevIpModes CurrentIpConfig => m_CurrentIpConfig;

        public string IpAddress => m_IpAddress;

        public string SubnetMask => m_SubnetMask;

        public string DefaultGateway => m_DefaultGateway;

        public string MacAddress => m_MacAddress;

        public string DeviceName => m_DeviceName;

        public string ManufacturerName => m_ManufacturerName;

        public string DeviceVersion => m_DeviceVersion;

        public string SerialNumber => m_SerialNumber;

        public string UserId => m_UserId;

        public GevDeviceSubnetState SubnetState => m_SubnetState;
    }
    internal partial class GevEnumeratorHandle : IDisposable
    {
        private unsafe GenicamLib.Gev.IGevEnumerator* m_ptr;

        internal unsafe GenicamLib.Gev.IGevEnumerator* Get()
        {
            // Throws ObjectDisposedException once the enumerator pointer has been cleared.
            if (m_ptr == null)
            {
                throw new ObjectDisposedException(typeof(GenicamLib.Gev.IGevEnumerator).ToString(), "Module is already released.");
            }
            GC.KeepAlive(this);
            return m_ptr;
        }

        [SpecialName]
        internal unsafe GenicamLib.Gev.IGevEnumerator* op_MemberSelection()
        {
            return Get();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches call free on the native enumerator.
            if (disposing)
            {
                free();
                return;
            }
            free();
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    public sealed partial class GevEnumerator : IDisposable
    {
        /// <summary>
        /// Owned enumerator handle, disposed by Dispose.
        /// </summary>
        private readonly GevEnumeratorHandle m_Enumerator;

        private string IpToString(uint ip)
        {
            // Splits the address into four octets with the most significant byte first; ip >> 24
            // needs no mask because a uint shift fills with zeros.
            object[] octets = new object[4]
            {
                ip >> 24,
                (ip >> 16) & 0xFF,
                (ip >> 8) & 0xFF,
                ip & 0xFF
            };
            string result = string.Format("{0}.{1}.{2}.{3}", octets);
            GC.KeepAlive(this);
            return result;
        }

        public void NoOp()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the explicit path disposes the handle; the finalizer path leaves it to its own
            // finalization.
            if (disposing)
            {
                m_Enumerator.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
    public partial class GevService : IDisposable
    {
        private unsafe IGevService* m_Service;

        /// <summary>
        /// Private, so instances come only from CreateService.
        /// </summary>
        private unsafe GevService(IGevService* service)
        {
            m_Service = service;
        }

        public unsafe static GevService CreateService()
        {
            // Each call wraps the pointer returned by Module1.GetGevService in a new managed
            // object.
            IGevService* gevService = global::Module1.GetGevService();
            return new GevService(gevService);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsUdpOpen(string appPath)
        {
            // Static check that needs no service instance; the application path is passed on as
            // given.
            return global::Module1.CheckUdpIsOpen(appPath);
        }

        /// <summary>
        /// Disposing only clears the stored pointer; no native release happens here.
        /// </summary>
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                m_Service = null;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
namespace std
{
    /// <summary>
    /// Opaque 16-byte native exception holder; copy and destroy go through Module1.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct exception_ptr
    {
        private long m_Storage;

        [SpecialName]
        public unsafe static void CopyConstruct(exception_ptr* destination, exception_ptr* source)
        {
            // Copies only into a non-null destination.
            if (destination != null)
            {
                global::Module1.ajz(destination, source);
            }
        }

        [SpecialName]
        public unsafe static void Destroy(exception_ptr* target)
        {
            // Forwards the pointer without a null check.
            global::Module1.ajy(target);
        }
    }
}
namespace std.filesystem
{
    /// <summary>
    /// Opaque 48-byte block in the filesystem namespace; only the first long is declared.
    /// </summary>
    [NativeCppClass]
    [UnsafeValueType]
    [StructLayout(LayoutKind.Sequential, Size = 48)]
    internal struct NativeBuffer48
    {
        private long m_Storage;

        [SpecialName]
        public unsafe static void CopyConstruct(NativeBuffer48* destination, NativeBuffer48* source)
        {
            // A null destination skips the copy.
            if (destination != null)
            {
                global::Module1.akb(destination, source);
            }
        }

        [SpecialName]
        public unsafe static void Destroy(NativeBuffer48* target)
        {
            // Forwards the pointer without a null check.
            global::Module1.aka(target);
        }
    }
}
namespace CppModuleErrors
{
    /// <summary>
    /// General error type for the module, with the standard message, inner-exception and
    /// serialization constructors.
    /// </summary>
    [Serializable]
    internal class Exception : System.Exception
    {
        /// <summary>
        /// Serialization constructor, used when the exception is rebuilt from serialized data.
        /// </summary>
        protected Exception(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public Exception(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        public Exception(string message)
            : base(message)
        {
        }
    }
    [Serializable]
    internal class ModuleLoadException : System.Exception
    {
        /// <summary>
        /// Message prefix for the case where handling the first load failure raised a second
        /// exception.
        /// </summary>
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public ModuleLoadException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        public ModuleLoadException(string message)
            : base(message)
        {
        }
    }
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// Placeholders are the type name, message, primary (inner) exception text and nested
        /// exception text, in that order.
        /// </summary>
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

        /// <summary>
        /// The exception raised while handling the primary one; it is kept apart from
        /// InnerException so both can be reported.
        /// </summary>
        private System.Exception m_NestedException;

        protected ModuleLoadExceptionHandlerException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Reads the value that GetObjectData stores under "NestedException"; the key and type
            // must match in both places or deserialization fails.
            NestedException = (System.Exception)info.GetValue("NestedException", typeof(System.Exception));
            GC.KeepAlive(this);
        }

        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public System.Exception NestedException
        {
            get
            {
                return m_NestedException;
            }
            set
            {
                m_NestedException = value;
            }
        }

        public override string ToString()
        {
            string innerText;
            // A missing inner exception prints as an empty section rather than failing.
            if (InnerException != null)
            {
                innerText = InnerException.ToString();
            }
            else
            {
                innerText = string.Empty;
            }
            string nestedText;
            // A missing nested exception also prints as an empty section.
            if (NestedException != null)
            {
                nestedText = NestedException.ToString();
            }
            else
            {
                nestedText = string.Empty;
            }
            // A null Message is replaced with an empty string so Format never receives null for
            // the text fields.
            object[] args = new object[]
            {
                GetType(),
                (Message != null) ? Message : string.Empty,
                (innerText != null) ? innerText : string.Empty,
                (nestedText != null) ? nestedText : string.Empty
            };
            // For example, with message "load failed" and no inner or nested exceptions, both
            // delimited sections come out empty between their start and end markers.
            string result = string.Format(formatString, args);
            GC.KeepAlive(this);
            return result;
        }

        [SecurityCritical]
        public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // The base state is written first, then the nested exception is added so it survives a
            // serialization round trip.
            base.GetObjectData(info, context);
            // Stored with the declared type System.Exception, which the serialization constructor
            // uses when reading it back.
            info.AddValue("NestedException", NestedException, typeof(global::System.Exception));
            GC.KeepAlive(this);
        }
    }
}
