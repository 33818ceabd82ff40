/*
 * Holds a region of interest as one ShapeRegion plus a type tag that says how to read it.
 * Rectangles and ellipses are both kept as a Rectangle2D, and free-form areas as a Region. The Set
 * methods update the first entry and switch the tag. Render turns the current shape into a region
 * for a frame of a given size. The Shape string and Clone both go through the same binary
 * ShapeRegionArray form, which is base64-encoded for the string. The instance owns its ShapeRegion
 * objects and disposes them when the array is replaced or on Dispose.
 */
using System;
using System.Diagnostics;
#pragma warning disable CS0618 // Type or member is obsolete
using System.Xml.Serialization;
#pragma warning restore CS0618 // Type or member is obsolete
using BravaRex;
using BravaRexKit;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    [DebuggerDisplay("Type={CurrentType}, Shapes={shape}")]
    public class RoiShape : ICloneable, IDisposable
    {
        #region Constructors

        public RoiShape()
        {
            CurrentType = Type.None;
            shape = new ShapeRegion[]
            {
                new ShapeRegion(new Region())
            };
        }

        /// <summary>
        /// Rectangle and Ellipse both start from an empty Rectangle2D, and None and Region from an
        /// empty Region; any value outside the enum throws ArgumentException.
        /// </summary>
        public RoiShape(Type type)
        {
            CurrentType = type;
            ShapeRegion s;
            switch (type)
            {
                case Type.None:
                case Type.Region:
                    s = new ShapeRegion(new Region());
                    break;
                case Type.Rectangle:
                    s = new ShapeRegion(new Rectangle2D());
                    break;
                case Type.Ellipse:
                    s = new ShapeRegion(new Rectangle2D());
                    break;
                default:
                    throw new ArgumentException("type");
            }

            shape = new[]
            {
                s
            };
        }

        /// <summary>
        /// shape is still null here, so Set creates the one-element array before storing the
        /// rectangle.
        /// </summary>
        public RoiShape(Rectangle2D rectangle)
        {
            Set(rectangle);
        }
        #endregion

        #region Enums

        public enum Type
        {
            None, Rectangle, Ellipse, Region
        };
        #endregion

        #region Internal members
        private ShapeRegion[] shape;
        #endregion

        #region Properties
        public string Shape
        {
            // The getter serializes the whole array on every read; the setter ignores null or
            // empty strings, and a string that is not valid base64 throws FormatException before
            // any shape is changed.
            get => Convert.ToBase64String(ConvertShapeToBytes());
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                var bytes = Convert.FromBase64String(value);
                ConvertBytesToShape(bytes);
            }
        }

        /// <summary>
        /// Rectangle and Ellipse read the same stored Rectangle2D; only CurrentType says which one
        /// it describes.
        /// </summary>
        public Rectangle2D Rectangle => shape[0].Rectangle;

        public Rectangle2D Ellipse => shape[0].Rectangle;

        public BravaRex.Region Region => shape[0].Region;

        [XmlElement("Current")]
        public Type CurrentType
        {
            get;
            set;
        }

        /// <summary>
        /// Checks if this shape is the default shape
        /// </summary>
        public bool Default => CurrentType == Type.None;

        #endregion Properties

        #region Public members
        #region Rendering
        /// <summary>
        /// Writes the current shape into the caller's region object for a frame of frameWidth by
        /// frameHeight. With type None, for example on a 640 by 480 frame, it builds a rectangle at
        /// 0,0 with no rotation, 640 wide and 480 high, so the whole frame is used.
        /// </summary>
        public void Render(int frameWidth, int frameHeight, BravaRex.Region region)
        {
            if (region == null)
            {
                throw new ArgumentNullException("region");
            }
            if (CurrentType == Type.Rectangle)
            {
                SELRIREN.CreateRectangleRegion(shape[0].Rectangle, frameWidth, frameHeight, region);
            }
            else if (CurrentType == Type.Ellipse)
            {
                SELRIREN.CreateEllipseRegion(shape[0].Rectangle, frameWidth, frameHeight, region);
            }
            else if (CurrentType == Type.Region)
            {
                // For a free-form region the stored region is copied into the target, and the
                // frame size is not used.
                region.Reset(Region);
            }
            else
            {
                SELRIREN.CreateRectangleRegion(new Rectangle2D(0f, 0f, 0, frameWidth, frameHeight), frameWidth, frameHeight, region);
            }
        }

        /// <summary>
        /// Null entries are skipped, and the regions are not set to null afterwards.
        /// </summary>
        public void Dispose()
        {
            foreach (var region in shape)
            {
                region?.Dispose();
            }
        }
        #endregion

        #region Set methods

        /// <summary>
        /// The array is created only when it is missing or empty; the first entry is then
        /// overwritten, so a new shape of any type replaces the old one.
        /// </summary>
        public void Set(Rectangle2D rect)
        {
            if (shape == null || shape.Length == 0)
            {
                shape = new[] { new ShapeRegion(rect) };
            }
            shape[0].Rectangle = rect;
            CurrentType = Type.Rectangle;
        }


        internal void Set(Region region)
        {
            if (shape == null || shape.Length == 0)
            {
                shape = new[] { new ShapeRegion(region) };
            }
            shape[0].SetRegion(region);
            CurrentType = Type.Region;
        }

        /// <summary>
        /// An ellipse is stored only as its Rectangle2D, the same as a rectangle, and CurrentType
        /// is what tells Render to draw an ellipse.
        /// </summary>
        public void Set(Ellipse ellipse)
        {
            if (shape == null || shape.Length == 0)
            {
                shape = new[] { new ShapeRegion(ellipse.Rectangle) };
            }
            shape[0].Rectangle = ellipse.Rectangle;
            CurrentType = Type.Ellipse;
        }
        #endregion

        #region ICloneable

        /// <summary>
        /// The copy starts with a default shape for the same type, then loads the source's
        /// serialized shapes, so it shares no ShapeRegion objects with the source.
        /// </summary>
        public object Clone()
        {
            var roi = new RoiShape(CurrentType);
            var data = ConvertShapeToBytes();
            roi.ConvertBytesToShape(data);
            return roi;
        }

        #endregion
        #endregion

        #region Private members

        /// <summary>
        /// The array is pinned so that the Amr reader can read through a raw pointer over
        /// bytes.Length bytes.
        /// </summary>
        private unsafe void ConvertBytesToShape(byte[] bytes)
        {
            fixed (byte* bp = bytes)
            {
                try
                {
                    var reader = new Amr.Reader(bp, bytes.Length);
                    var val = Amr.Type.Env.GetType("ShapeRegionArray").ReadDataFromBinary(reader);
                    var list = new System.Collections.Generic.List<ShapeRegion>();
                    BravaRex.Amr.Convert.ToShapeRegionList(val, true, list);
                    // The old regions are disposed only after the new list has been built; an
                    // exception anywhere in the try is caught, and the existing array stays as it
                    // was.
                    if (shape != null)
                    {
                        foreach (var region in shape)
                        {
                            region?.Dispose();
                        }
                    }
                    shape = list.ToArray();
                }
                catch
                {
                }
            }
        }

        private byte[] ConvertShapeToBytes()
        {
            return BravaRex.Amr.Convert.ToBytes(shape, true);
        }
        #endregion
    }

    /// <summary>
    /// Carries an ellipse as a Rectangle2D with origin, angle, width and height; the parameterless
    /// constructor leaves Rectangle null.
    /// </summary>
    public class Ellipse
    {
        public Rectangle2D Rectangle { get; }

        public Ellipse(Point2D origin, float angle, float width, float height)
        {
            Rectangle = new Rectangle2D(origin, angle, width, height);
        }

        public Ellipse(float x, float y, float angle, float width, float height)
        {
            Rectangle = new Rectangle2D(x, y, angle, width, height);
        }

        public Ellipse(Rectangle2D rectangle)
        {
            Rectangle = rectangle;
        }

        public Ellipse()
        {
        }
    }
}
