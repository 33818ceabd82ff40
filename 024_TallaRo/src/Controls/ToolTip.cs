/*
 * Shows delayed, owner-drawn or text tooltips for WinForms controls. Each tooltip is described by
 * a read-only ToolTipDetails value holding the tip, the subject rectangle in control coordinates,
 * the control and a preferred placement. Callers use the public Publish overloads or SetControl,
 * which wires mouse events. The delayed Publish may flip the placement to stay inside the screen's
 * working area, records the request as pending, waits, and shows it only if no newer request
 * replaced it. The private Publish skips requests equal to the tip already shown, and the Draw and
 * Popup handlers render and size whatever is current.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TallaRo.Controls
{
    [DebuggerDisplay("{" + nameof(DebuggerDisplayText) + ",nq}")]
    public partial struct ToolTipDetails<T>: IEquatable<ToolTipDetails<T>> where T : IEquatable<T>
    {
        public static ToolTipDetails<T> Empty { get; }

        public T Tip { get; }
        public object Subject { get; }

        private string DebuggerDisplayText => IsEmpty ? "Empty" : Tip?.ToString();

        public Control Control { get; }
        /// <summary>
        /// A default-valued struct has a null Control, so this falls back to Rectangle.Empty.
        /// </summary>
        public Rectangle GetSubjectScreenRectangle() => Control?.RectangleToScreen(SubjectRectangle) ?? Rectangle.Empty;

        public Rectangle SubjectRectangle { get; }
        public ToolTipWindowDirection Direction { get; }

        public ToolTipDetails(T tip, object subject, Rectangle subjectRectangle, Control control, ToolTipWindowDirection direction)
        {
            Tip = tip;
            Subject = subject;
            SubjectRectangle = subjectRectangle;
            Control = control ?? throw new ArgumentNullException(nameof(control));
            Direction = direction;
        }

        /// <summary>
        /// Equal means matching subject rectangles, the same control instance and tips equal by
        /// IEquatable; Subject is not compared.
        /// </summary>
        public bool Equals(ToolTipDetails<T> other)
        {
            if (!SubjectRectangle.Equals(other.SubjectRectangle))
                return false;

            if (!ReferenceEquals(Control, other.Control))
                return false;

            if (Tip == null)
                return other.Tip == null;

            if (Direction != other.Direction)
                return false;

            return Tip.Equals(other.Tip);
        }

        public override bool Equals(object obj)
        {
            return obj is ToolTipDetails<T> details && Equals(details);
        }

        /// <summary>
        /// Hashes only the rectangle, so any two details that compare equal also hash equal.
        /// </summary>
        public override int GetHashCode() => SubjectRectangle.GetHashCode();

        public override string ToString() => typeof(ToolTipDetails<T>).Name;

        public static bool operator ==(ToolTipDetails<T> left, ToolTipDetails<T> right) => left.Equals(right);
        public static bool operator !=(ToolTipDetails<T> left, ToolTipDetails<T> right) => !left.Equals(right);

    }

    public class ToolTip<T>: IDisposable where T: IEquatable<T>
    {

        private bool disposed;

        private readonly System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// The tip last shown; Draw, Popup and the private Publish all read it.
        /// </summary>
        private ToolTipDetails<T> currentTip;
        private readonly Func<T, string> stringifier;
        private readonly Func<T, Size> measurer;
        /// <summary>
        /// Newest request from the delayed Publish or Clear; a waiting call shows its details only
        /// if they are still this value.
        /// </summary>
        private ToolTipDetails<T> pendingDetails;

        /// <summary>
        /// Owner-draw mode: Popup cancels the window when nothing is current and otherwise sizes it
        /// with measurer, and Draw hands the current tip to renderer; the text given to Show is
        /// just the tip's ToString.
        /// </summary>
        public ToolTip(Action<T, DrawToolTipEventArgs> renderer, Func<T, Size> measurer)
        {
            if (renderer == null)
                throw new ArgumentNullException(nameof(renderer));

            this.stringifier = tip => tip == null ? null : tip.ToString();
            this.measurer = measurer ?? throw new ArgumentNullException(nameof(measurer));

            toolTip.OwnerDraw = true;
            toolTip.BackColor = Color.White;
            toolTip.Draw += (s,e) => {
                if (!currentTip.IsEmpty)
                    renderer(currentTip.Tip, e);
            };
            toolTip.Popup += (s,e) => {
                if (currentTip.IsEmpty)
                    e.Cancel = true;
                else
                    e.ToolTipSize = measurer(currentTip.Tip);
            };
        }
        
        /// <summary>
        /// Text-only mode. No measurer is set here, so placements that need the tip size can't be
        /// used with this constructor, and its tips are not mirrored.
        /// </summary>
        public ToolTip(Func<T, string> stringifier) => this.stringifier = stringifier ?? throw new ArgumentNullException(nameof(stringifier));

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag makes repeated calls harmless and turns every later Publish into a no-op.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;
            disposed = true;
            if (disposing)
                toolTip.Dispose();
            
        }

        /// <summary>
        /// An empty request removes all tips; a different one is placed from the subject rectangle
        /// in control coordinates. Lazy defers measurer, so directions that never read the size,
        /// such as DownRight, never call it.
        /// </summary>
        private void Publish(ToolTipDetails<T> details)
        {
            if (disposed)
                return;
            if (details.IsEmpty)
            {
                toolTip.RemoveAll();
                currentTip = ToolTipDetails<T>.Empty;
            }
            else if (!currentTip.Equals(details))
            {
                var tipSize = new Lazy<Size>(() => measurer(details.Tip));
                var pt = details.SubjectRectangle.GetTipLocation(details.Direction, tipSize);

                currentTip = details;
                toolTip.Show(stringifier(details.Tip), details.Control, pt);
            }
        }
        public async Task Publish(ToolTipDetails<T> details, TimeSpan delay, bool allowMirroring = true)
        {
            if (disposed)
                return;
            if (details.IsEmpty)
                Publish(details);
            else
            {
                // Tested in screen coordinates against the working area of the screen holding the
                // control: Down placements and RightDown flip up when the bottom overflows, all
                // others flip down when the top lies above the area.
                if (allowMirroring && measurer != null)
                {
                    var tipSize = new Lazy<Size>(() => measurer(details.Tip));

                    var tipLocation = details.GetSubjectScreenRectangle().GetTipLocation(details.Direction, tipSize);
                    var visualBounds = Screen.GetWorkingArea(details.Control);
                    var dir = details.Direction;
                    var mirrored = false;
                    if (dir == ToolTipWindowDirection.DownLeft || dir == ToolTipWindowDirection.DownCenter || dir == ToolTipWindowDirection.DownRight || dir == ToolTipWindowDirection.RightDown)
                    {
                        if (tipLocation.Y + tipSize.Value.Height > visualBounds.Bottom)
                        {
                            dir = dir.FlipHorizontal();
                            mirrored = true;
                        }
                    }
                    else
                    {
                        if (tipLocation.Y < visualBounds.Top)
                        {
                            dir = dir.FlipHorizontal();
                            mirrored = true;
                        }
                    }
                    // Only Left and Right placements get a sideways flip, tested with the location
                    // from the original direction: a RightCenter tip 200 px wide at X 1800 on an
                    // area ending at 1920 reaches 2000, so it becomes LeftCenter.
                    if (dir == ToolTipWindowDirection.LeftCenter || dir == ToolTipWindowDirection.LeftUp || dir == ToolTipWindowDirection.LeftDown)
                    {
                        if (tipLocation.X < visualBounds.Left)
                        {
                            dir = dir.FlipVertical();
                            mirrored = true;
                        }
                    }
                    else if (dir == ToolTipWindowDirection.RightCenter || dir == ToolTipWindowDirection.RightUp || dir == ToolTipWindowDirection.RightDown)
                    {
                        if (tipLocation.X + tipSize.Value.Width > visualBounds.Right)
                        {
                            dir = dir.FlipVertical();
                            mirrored = true;
                        }
                    }
                    // Rebuilt because the struct's properties are read-only.
                    if (mirrored)
                        details = new ToolTipDetails<T>(details.Tip, details.Subject, details.SubjectRectangle, details.Control, dir);
                }

                // If a request for subject B arrives while A's call is waiting, A wakes to find B
                // pending and shows nothing; Clear likewise drops a waiting tip by storing Empty.
                pendingDetails = details;
                if (delay > TimeSpan.Zero)
                    await Task.Delay(delay);
                if (pendingDetails.Equals(details))
                    Publish(details);
            }
        }

        public async Task Publish(T tip, Rectangle rect, Control control, TimeSpan delay, ToolTipWindowDirection preferredDirection = ToolTipWindowDirection.DownRight, bool allowMirroring = true)
        {
            await Publish(new ToolTipDetails<T>(tip, null, rect, control, preferredDirection), delay, allowMirroring);
        }

        public void Clear()
        {
            pendingDetails = ToolTipDetails<T>.Empty;
            Publish(pendingDetails);
        }

        /// <summary>
        /// getToolTip is read on mouse enter, and the tip is placed below the control from its left
        /// edge after delay milliseconds; leaving clears it, also cancelling a show still waiting.
        /// </summary>
        public void SetControl(Control control, Func<T> getToolTip, int delay = 500)
        {
            control.MouseEnter += async (sender, e) => {
                await Publish(getToolTip(), new Rectangle(Point.Empty, control.Size), control, TimeSpan.FromMilliseconds(delay), ToolTipWindowDirection.DownRight);
            };
            control.MouseLeave += (sender, e) => {
                Clear();
            };
        }

        /// <summary>
        /// currentControlTip must be a single member access on the control, a property or field; it
        /// is compiled for reading, and its MemberInfo is used to write that member on the control
        /// by reflection.
        /// </summary>
        public void SetControl<ControlType>(ControlType control, Expression<Func<ControlType, ToolTipDetails<T>>> currentControlTip, Func<Point, ToolTipDetails<T>> getTipAtLocation, int delay = 500) where ControlType: Control
        {
            if (!(currentControlTip.Body is MemberExpression member))
                throw new ArgumentException("The currentControlTip expression must identify a single member", nameof(currentControlTip));

            var getCurrentControlTip = currentControlTip.Compile();
            // Writes details only when they differ from the stored value; a member that is neither
            // property nor field is left unwritten and reports false.
            Func<ToolTipDetails<T>, bool> setCurrentControlTip = details => {
                var current = getCurrentControlTip(control);
                if (current.Equals(details))
                    return false;

                switch (member.Member)
                {
                    case PropertyInfo prop:
                        prop.SetValue(control, details);
                        return true;
                    case FieldInfo field:
                        field.SetValue(control, details);
                        return true;
                    default:
                        return false;
                }
            };
            // The stored value lets moves within the same subject return early, so the delay is
            // not restarted on every pixel; a new subject is stored and published with mirroring.
            control.MouseMove += async (sender, e) => {
                var tipDetails = getTipAtLocation(e.Location);
                if (tipDetails.Equals(getCurrentControlTip(sender as ControlType)))
                    return;
                setCurrentControlTip(tipDetails);
                await Publish(tipDetails, TimeSpan.FromMilliseconds(delay));
            };
            control.MouseLeave += (sender, e) => {
                setCurrentControlTip(ToolTipDetails<T>.Empty);
                Clear();
            };
        }
    }

    /// <summary>
    /// Handlers fill Tip for ToolTipSubject; it starts as the default of T, null for reference
    /// types.
    /// </summary>
    public class ToolTipRequestEventArgs<T>: EventArgs
    {
        public object ToolTipSubject { get; }
        public T Tip { get; set; }

        public ToolTipRequestEventArgs(object toolTipSubject)
        {
            this.ToolTipSubject = toolTipSubject;
            this.Tip = default(T);
        }
    }
}
