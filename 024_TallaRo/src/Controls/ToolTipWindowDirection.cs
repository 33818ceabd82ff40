/*
 * Names twelve placements of a tooltip around a subject rectangle, mirrors them across either
 * axis, and turns a placement plus tip size into the tip's top-left corner. The delayed Publish in
 * the tooltip class uses the flips to move a tip that would leave the working area to the opposite
 * side, then uses the location method to place it.
 */
using System;
using System.Drawing;

namespace TallaRo.Controls
{

    /// <summary>
    /// The first word is the side of the subject the tip sits on, the second the way it extends
    /// from the aligned edge: UpLeft sits above with right edges aligned, RightDown sits right with
    /// top edges aligned, Center variants are centred on that axis.
    /// </summary>
    public enum ToolTipWindowDirection
    {
        UpLeft, UpCenter, UpRight,
        DownLeft, DownCenter, DownRight,
        RightUp, RightCenter, RightDown,
        LeftUp, LeftCenter, LeftDown
    }

    public static class ToolTipWindowDirectionExtensions
    {
        /// <summary>
        /// Swaps left and right: Up and Down placements exchange their Left and Right suffixes,
        /// Right and Left placements change side, UpCenter and DownCenter stay put. Applying it
        /// twice returns the input; values outside the enum come back unchanged.
        /// </summary>
        public static ToolTipWindowDirection FlipVertical(this ToolTipWindowDirection direction)
        {
            switch (direction)
            {
                case ToolTipWindowDirection.UpLeft:
                    return ToolTipWindowDirection.UpRight;
                case ToolTipWindowDirection.UpCenter:
                    return ToolTipWindowDirection.UpCenter;
                case ToolTipWindowDirection.UpRight:
                    return ToolTipWindowDirection.UpLeft;
                case ToolTipWindowDirection.DownLeft:
                    return ToolTipWindowDirection.DownRight;
                case ToolTipWindowDirection.DownCenter:
                    return ToolTipWindowDirection.DownCenter;
                case ToolTipWindowDirection.DownRight:
                    return ToolTipWindowDirection.DownLeft;
                case ToolTipWindowDirection.RightUp:
                    return ToolTipWindowDirection.LeftUp;
                case ToolTipWindowDirection.RightCenter:
                    return ToolTipWindowDirection.LeftCenter;
                case ToolTipWindowDirection.RightDown:
                    return ToolTipWindowDirection.LeftDown;
                case ToolTipWindowDirection.LeftUp:
                    return ToolTipWindowDirection.RightUp;
                case ToolTipWindowDirection.LeftCenter:
                    return ToolTipWindowDirection.RightCenter;
                case ToolTipWindowDirection.LeftDown:
                    return ToolTipWindowDirection.RightDown;
                default:
                    return direction;
            }
        }

        /// <summary>
        /// Swaps up and down the same way, keeping RightCenter and LeftCenter, so those two never
        /// move when a tip overflows vertically.
        /// </summary>
        public static ToolTipWindowDirection FlipHorizontal(this ToolTipWindowDirection direction)
        {
            switch (direction)
            {
                case ToolTipWindowDirection.DownLeft:
                    return ToolTipWindowDirection.UpLeft;
                case ToolTipWindowDirection.DownCenter:
                    return ToolTipWindowDirection.UpCenter;
                case ToolTipWindowDirection.DownRight:
                    return ToolTipWindowDirection.UpRight;
                case ToolTipWindowDirection.UpLeft:
                    return ToolTipWindowDirection.DownLeft;
                case ToolTipWindowDirection.UpCenter:
                    return ToolTipWindowDirection.DownCenter;
                case ToolTipWindowDirection.UpRight:
                    return ToolTipWindowDirection.DownRight;
                case ToolTipWindowDirection.RightUp:
                    return ToolTipWindowDirection.RightDown;
                case ToolTipWindowDirection.RightCenter:
                    return ToolTipWindowDirection.RightCenter;
                case ToolTipWindowDirection.RightDown:
                    return ToolTipWindowDirection.RightUp;
                case ToolTipWindowDirection.LeftUp:
                    return ToolTipWindowDirection.LeftDown;
                case ToolTipWindowDirection.LeftCenter:
                    return ToolTipWindowDirection.LeftCenter;
                case ToolTipWindowDirection.LeftDown:
                    return ToolTipWindowDirection.LeftUp;
                default:
                    return direction;
            }
        }

        /// <summary>
        /// Wraps a known size in Lazy so both overloads share one switch.
        /// </summary>
        public static Point GetTipLocation(this Rectangle pivotRectangle, ToolTipWindowDirection direction, Size tipSize)
        {
            return pivotRectangle.GetTipLocation(direction, new Lazy<Size>(() => tipSize));
        }

        /// <summary>
        /// Returns the tip's top-left corner in the rectangle's coordinate space; the size is read
        /// at most once and only where needed, so DownRight, RightDown and unknown values never
        /// evaluate it.
        /// </summary>
        public static Point GetTipLocation(this Rectangle pivotRectangle, ToolTipWindowDirection direction, Lazy<Size> tipSize)
        {
            switch (direction)
            {
                case ToolTipWindowDirection.UpLeft:
                    return new Point(pivotRectangle.Right - tipSize.Value.Width, pivotRectangle.Top - tipSize.Value.Height);
                case ToolTipWindowDirection.UpCenter:
                    // Integer division truncates toward zero: a 100 px subject and 41 px tip give
                    // Left + 29; a 51 px tip on a 20 px subject gives Left - 15, overhanging both
                    // edges.
                    return new Point(pivotRectangle.Left + (pivotRectangle.Width - tipSize.Value.Width) / 2, pivotRectangle.Top - tipSize.Value.Height);
                case ToolTipWindowDirection.UpRight:
                    return new Point(pivotRectangle.Left, pivotRectangle.Top - tipSize.Value.Height);
                case ToolTipWindowDirection.DownLeft:
                    return new Point(pivotRectangle.Right - tipSize.Value.Width, pivotRectangle.Bottom);
                case ToolTipWindowDirection.DownCenter:
                    return new Point(pivotRectangle.Left + (pivotRectangle.Width - tipSize.Value.Width) / 2, pivotRectangle.Bottom);
                case ToolTipWindowDirection.DownRight:
                    return new Point(pivotRectangle.Left, pivotRectangle.Bottom);
                case ToolTipWindowDirection.RightUp:
                    // Bottoms align: subject Bottom 50 and tip height 30 put the tip's top at 20.
                    return new Point(pivotRectangle.Right, pivotRectangle.Bottom - tipSize.Value.Height);
                case ToolTipWindowDirection.RightCenter:
                    return new Point(pivotRectangle.Right, pivotRectangle.Top + (pivotRectangle.Height - tipSize.Value.Height) / 2);
                case ToolTipWindowDirection.RightDown:
                    return new Point(pivotRectangle.Right, pivotRectangle.Top);
                case ToolTipWindowDirection.LeftUp:
                    return new Point(pivotRectangle.Left - tipSize.Value.Width, pivotRectangle.Bottom - tipSize.Value.Height);
                case ToolTipWindowDirection.LeftCenter:
                    return new Point(pivotRectangle.Left - tipSize.Value.Width, pivotRectangle.Top + (pivotRectangle.Height - tipSize.Value.Height) / 2);
                case ToolTipWindowDirection.LeftDown:
                    return new Point(pivotRectangle.Left - tipSize.Value.Width, pivotRectangle.Top);
                default:
                    return pivotRectangle.Location;
            }

        }

    }
}
