using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace BravaRex
{
    /// <summary>
    /// BarcodeParams is used to assist in the detection and decoding of barcodes.
    /// </summary>
    [DebuggerDisplay("Format={Format}, MinModuleSize={MinModuleSize}, MaxModuleSize={MaxModuleSize}, IsDefault={IsDefault}")]
    public partial struct BarcodeParams
    {
            /// <summary>
            /// Construct a BarcodeParams.
            /// </summary>
        public BarcodeParams(BarcodeFormat? format, Polarity polarity, float minModuleSize, float maxModuleSize)
        {
            // The format is nullable, so a null format is kept as a distinct value and never
            // matches any concrete format.
            m_format = format;
            m_polarity = polarity;
            m_minModuleSize = minModuleSize;
            m_maxModuleSize = maxModuleSize;
        }

            /// <summary>
            /// Determine if two BarcodeParams instances are equal.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(BarcodeParams lhs, BarcodeParams rhs)
        {
            // Value-type arguments cannot be null, so this forwards to the instance comparison
            // without a null check.
            return lhs.Equals(rhs);
        }

            /// <summary>
            /// Determine if another BarcodeParams instance is equal to this one.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(BarcodeParams other)
        {
            // Two null formats compare equal, and null never equals a set format. The float fields
            // use float.Equals, so NaN matches NaN here even though the == operator treats NaN as
            // unequal.
            return (m_format == other.m_format)
                && (m_polarity == other.m_polarity)
                && m_minModuleSize.Equals(other.m_minModuleSize)
                && m_maxModuleSize.Equals(other.m_maxModuleSize)
            ;
        }

        /// <summary>
        /// The runtime type must match exactly. A boxed value of any other type, including one with
        /// the same fields, is never equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            Type objectType = obj.GetType();
            return
                objectType == (typeof(BarcodeParams))
                    ? Equals((BarcodeParams)obj)
                    : false;
        }

        public override int GetHashCode()
        {
            // XOR combines the fields, so swapped values collide. For example, min 2 and max 3
            // hash the same as min 3 and max 2. Equality stays correct, but such pairs land in the
            // same bucket.
            unchecked
            {
                // A null format hashes as 0, the same as Nullable<T> with no value.
                return m_format.GetHashCode()
                    ^ m_polarity.GetHashCode()
                    ^ m_minModuleSize.GetHashCode()
                    ^ m_maxModuleSize.GetHashCode()
                ;
            }
        }

        public override string ToString()
        {
            return $"{Format}, {Polarity}, {MinModuleSize}, {MaxModuleSize}";
        }

            /// <summary>
            /// Read or assign the Format property.
            /// </summary>
        public BarcodeFormat? Format { get { return m_format; } set { m_format = value; } }

            /// <summary>
            /// Read the IsDefault property.
            /// </summary>
        public bool IsDefault { [return: MarshalAs(UnmanagedType.U1)] get { BarcodeParams d = Default; return Equals(d); } }

            /// <summary>
            /// Read or assign the MaxModuleSize property.
            /// </summary>
        public float MaxModuleSize { get { return m_maxModuleSize; } set { m_maxModuleSize = value; } }
            /// <summary>
            /// Read or assign the MinModuleSize property.
            /// </summary>
        public float MinModuleSize { get { return m_minModuleSize; } set { m_minModuleSize = value; } }
            /// <summary>
            /// Read or assign the Polarity property.
            /// </summary>
        public Polarity Polarity { get { return m_polarity; } set { m_polarity = value; } }

            /// <summary>
            /// Determine if two BarcodeParams instance are equal.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator== (BarcodeParams lhs, BarcodeParams rhs)
        {
            // This uses float ==, so NaN sizes never compare equal here, while
            // Equals(BarcodeParams) treats them as equal. 0 and -0 are equal under both.
            return lhs.m_format == rhs.m_format
                && lhs.m_polarity == rhs.m_polarity
                && lhs.m_minModuleSize == rhs.m_minModuleSize
                && lhs.m_maxModuleSize == rhs.m_maxModuleSize
            ;
        }

            /// <summary>
            /// Determine if two BarcodeParams instances are not equal.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(BarcodeParams lhs, BarcodeParams rhs)
        {
            // Defined as the negation of == so the two operators cannot disagree.
            return !(lhs == rhs);
        }

        /// <summary>
        /// A null format is a valid state and is carried through as is.
        /// </summary>
        private BarcodeFormat? m_format;
        private Polarity m_polarity;
        private float m_minModuleSize;
        private float m_maxModuleSize;
    }

    /// <summary>
    /// BlobSplittingParams is used to assist in the detection and splitting of
    /// connected segments.
    /// </summary>
    [DebuggerDisplay("MinArea={MinArea}, MaxArea={MaxArea}, RemoveBoundaryBlobs={RemoveBoundaryBlobs}, IsDefault={IsDefault}")]
    public partial struct BlobSplittingParams
    {
            /// <summary>
            /// Construct a BlobSplittingParams.
            /// </summary>
        public BlobSplittingParams(RegionConnectivity connectivity, int minArea, int? maxArea, [MarshalAs(UnmanagedType.U1)] bool removeBoundaryBlobs)
        {
            // A null maxArea is stored as null, not as a number, so it stays apart from every
            // concrete maximum.
            m_connectivity = connectivity;
            m_minArea = minArea;
            m_maxArea = maxArea;
            m_removeBoundaryBlobs = removeBoundaryBlobs;
        }

            /// <summary>
            /// Determine if two BlobSplittingParams instances are equal.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(BlobSplittingParams lhs, BlobSplittingParams rhs)
        {
            return lhs.Equals(rhs);
        }

            /// <summary>
            /// Determine if another BlobSplittingParams instance is equal to this one.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(BlobSplittingParams other)
        {
            // Both null maxArea values match. A null never equals a set maximum, including 0.
            return (m_connectivity == other.m_connectivity)
                && m_minArea.Equals(other.m_minArea)
                && m_maxArea.Equals(other.m_maxArea)
                && m_removeBoundaryBlobs.Equals(other.m_removeBoundaryBlobs)
            ;
        }

        /// <summary>
        /// Only an exact BlobSplittingParams passes. Other boxed types return false even if their
        /// fields match.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            Type objectType = obj.GetType();
            return
                objectType == (typeof(BlobSplittingParams))
                    ? Equals((BlobSplittingParams)obj)
                    : false;
        }

        public override int GetHashCode()
        {
            // The XOR of the int fields means, for example, minArea 5 with maxArea 9 hashes like
            // minArea 9 with maxArea 5.
            unchecked
            {
                // A null maxArea contributes 0 to the hash.
                return m_connectivity.GetHashCode()
                    ^ m_minArea.GetHashCode()
                    ^ m_maxArea.GetHashCode()
                    ^ m_removeBoundaryBlobs.GetHashCode()
                ;
            }
        }

        public override string ToString()
        {
            return $"{Connectivity}, {MinArea}, {MaxArea}, {RemoveBoundaryBlobs}";
        }

            /// <summary>
            /// Read or assign the Connectivity property.
            /// </summary>
        public RegionConnectivity Connectivity { get { return m_connectivity; } set { m_connectivity = value; } }

            /// <summary>
            /// Read the IsDefault property.
            /// </summary>
        public bool IsDefault { [return: MarshalAs(UnmanagedType.U1)] get { BlobSplittingParams d = Default; return Equals(d); } }

            /// <summary>
            /// Read or assign the MaxArea property.
            /// </summary>
        public int? MaxArea { get { return m_maxArea; } set { m_maxArea = value; } }
            /// <summary>
            /// Read or assign the MinArea property.
            /// </summary>
        public int MinArea { get { return m_minArea; } set { m_minArea = value; } }
            /// <summary>
            /// Read or assign the RemoveBoundaryBlobs property.
            /// </summary>
        public bool RemoveBoundaryBlobs { [return: MarshalAs(UnmanagedType.U1)] get { return m_removeBoundaryBlobs; } [param: MarshalAs(UnmanagedType.U1)] set { m_removeBoundaryBlobs = value; } }

            /// <summary>
            /// Determine if two BlobSplittingParams instance are equal.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator== (BlobSplittingParams lhs, BlobSplittingParams rhs)
        {
            // Nullable int == is true when both are null or both hold the same number, so it
            // agrees with Equals.
            return lhs.m_connectivity == rhs.m_connectivity
                && lhs.m_minArea == rhs.m_minArea
                && lhs.m_maxArea == rhs.m_maxArea
                && lhs.m_removeBoundaryBlobs == rhs.m_removeBoundaryBlobs
            ;
        }

            /// <summary>
            /// Determine if two BlobSplittingParams instances are not equal.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator!=(BlobSplittingParams lhs, BlobSplittingParams rhs)
        {
            return !(lhs == rhs);
        }

        private RegionConnectivity m_connectivity;
        private int m_minArea;
        /// <summary>
        /// Nullable, so "no maximum" can be told apart from any number.
        /// </summary>
        private int? m_maxArea;
        private bool m_removeBoundaryBlobs;
    }

    /// <summary>
    /// A Box is a rectangular chunk of an image.
    /// </summary>
    [DebuggerDisplay("X={X}, Y={Y}, Width={Width}, Height={Height}, Area={Area}")]
    public partial struct Box
    {
            /// <summary>
            /// Construct a Box.
            /// </summary>
        public Box(int x, int y, int width, int height)
        {
            m_x = x;
            m_y = y;
            m_width = width;
            m_height = height;
        }

            /// <summary>
            /// Determine if two Box instances are equal.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(Box lhs, Box rhs)
        {
            // Boxes are values, so no null case is needed before comparing fields.
            return lhs.Equals(rhs);
        }

            /// <summary>
            /// Determine if another Box instance is equal to this one.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(Box other)
        {
            return m_x.Equals(other.m_x)
                && m_y.Equals(other.m_y)
                && m_width.Equals(other.m_width)
                && m_height.Equals(other.m_height)
            ;
        }

        /// <summary>
        /// An exact type match is required before the field-by-field compare.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            Type objectType = obj.GetType();
            return
                objectType == (typeof(Box))
                    ? Equals((Box)obj)
                    : false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Because XOR is symmetric, Box(1,2,w,h) and Box(2,1,w,h) share a hash. Equal
                // boxes still always hash alike.
                return m_x.GetHashCode()
                    ^ m_y.GetHashCode()
                    ^ m_width.GetHashCode()
                    ^ m_height.GetHashCode()
                ;
            }
        }

        /// <summary>
        /// Hidden from IntelliSense because it writes into a caller-supplied native Box. The caller
        /// owns that memory and it must stay valid for the call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Box* Marshal(selriren.Box* box)
        {
            // The fields are passed in x, y, width, height order. The same pointer is returned so
            // the call can be used inline.
            Module1.acw(box, m_x, m_y, m_width, m_height);
            return box;
        }

        public override string ToString()
        {
            return $"{X}, {Y}, {Width}, {Height}";
        }

            /// <summary>
            /// Read or assign the Height property.
            /// </summary>
        public int Height { get { return m_height; } set { m_height = value; } }

            /// <summary>
            /// Read the IsDefault property.
            /// </summary>
        public bool IsDefault { [return: MarshalAs(UnmanagedType.U1)] get { Box d = Default; return Equals(d); } }

            /// <summary>
            /// Read or assign the Width property.
            /// </summary>
        public int Width { get { return m_width; } set { m_width = value; } }
            /// <summary>
            /// Read or assign the X property.
            /// </summary>
        public int X { get { return m_x; } set { m_x = value; } }
            /// <summary>
            /// Read or assign the Y property.
            /// </summary>
        public int Y { get { return m_y; } set { m_y = value; } }

            /// <summary>
            /// Determine if two Box instance are equal.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator== (Box lhs, Box rhs)
        {
            // Integer == matches Equals exactly, so the operators and Equals agree.
            return lhs.m_x == rhs.m_x
                && lhs.m_y == rhs.m_y
                && lhs.m_width == rhs.m_width
                && lhs.m_height == rhs.m_height
            ;
        }

            /// <summary>
            /// Determine if two Box instances are not equal.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator!=(Box lhs, Box rhs)
        {
            return !(lhs == rhs);
        }

        private int m_x;
        private int m_y;
        private int m_width;
        private int m_height;
    }

    /// <summary>
    /// Representation of a 3D box in space.
    /// </summary>
    [DebuggerDisplay("X={X}, Y={Y}, Z={Z}, XLength={XLength}, YLength={YLength}")]
    public partial class Box3D
    {
            /// <summary>
            /// Construct a Box3D.
            /// </summary>
        public Box3D(float x, float y, float z, float xLength, float yLength, float zLength)
        {
            m_x = x;
            m_y = y;
            m_z = z;
            m_xLength = xLength;
            m_yLength = yLength;
            m_zLength = zLength;
        }

            /// <summary>
            /// Determine if two Box3D instances are equal.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(Box3D lhs, Box3D rhs)
        {
            // Two null references are equal. A null on the left with a non-null right is unequal.
            return (lhs == null) ? (rhs == null) : lhs.Equals(rhs);
        }

            /// <summary>
            /// Determine if another Box3D instance is equal to this one.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(Box3D other)
        {
	        // A null argument is never equal to an existing instance.
	        if (object.ReferenceEquals(other, null))
		        return false;

            // float.Equals treats NaN as equal to NaN, so a box with NaN fields still equals a
            // copy of itself.
            var result = m_x.Equals(other.m_x)
                && m_y.Equals(other.m_y)
                && m_z.Equals(other.m_z)
                && m_xLength.Equals(other.m_xLength)
                && m_yLength.Equals(other.m_yLength)
                && m_zLength.Equals(other.m_zLength)
            ;
            // Keeps this instance reachable until the comparison has finished.
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            Type objectType = obj.GetType();
            // This compares against GetType() rather than typeof(Box3D). A subclass instance
            // therefore only equals objects of the same runtime type.
            return
                objectType == GetType()
                    ? Equals((Box3D)obj)
                    : false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // XOR of the six float hashes means permuted coordinates can collide. Equal boxes
                // still hash alike because the same float hashing backs Equals.
                var result = m_x.GetHashCode()
                    ^ m_y.GetHashCode()
                    ^ m_z.GetHashCode()
                    ^ m_xLength.GetHashCode()
                    ^ m_yLength.GetHashCode()
                    ^ m_zLength.GetHashCode()
                ;
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Writes the six floats into caller-owned native memory. The pointer must be valid for the
        /// call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Box3D* Marshal(selriren.Box3D* box)
        {
            // The order is position x, y, z, then lengths x, y, z.
            Module1.acx(box, m_x, m_y, m_z, m_xLength, m_yLength, m_zLength);
            return box;
        }

            /// <summary>
            /// Assign a new value to the X property.
            /// </summary>
        public float X { set { m_x = value; } }
            /// <summary>
            /// Assign a new value to the XLength property.
            /// </summary>
        public float XLength { set { m_xLength = value; } }
            /// <summary>
            /// Assign a new value to the Y property.
            /// </summary>
        public float Y { set { m_y = value; } }
            /// <summary>
            /// Assign a new value to the YLength property.
            /// </summary>
        public float YLength { set { m_yLength = value; } }
            /// <summary>
            /// Assign a new value to the Z property.
            /// </summary>
        public float Z { set { m_z = value; } }
            /// <summary>
            /// Assign a new value to the ZLength property.
            /// </summary>
        public float ZLength { set { m_zLength = value; } }

            /// <summary>
            /// Copy the values of another Box3D into this one.
            /// </summary>
        [SpecialName]
        public void op_Assign(Box3D rhs)
        {
            // This copies values into this instance rather than rebinding a reference. A null rhs
            // throws when its fields are read.
            m_x = rhs.m_x;
            m_y = rhs.m_y;
            m_z = rhs.m_z;
            m_xLength = rhs.m_xLength;
            m_yLength = rhs.m_yLength;
            m_zLength = rhs.m_zLength;
        }

        private float m_x;
        private float m_y;
        private float m_z;
        private float m_xLength;
        private float m_yLength;
        private float m_zLength;

    }

    /// <summary>
    /// Structure for a location.
    /// </summary>
    [DebuggerDisplay("X={X}, Y={Y}, IsDefault={IsDefault}")]
    public partial struct Location
    {
            /// <summary>
            /// Construct a Location.
            /// </summary>
        public Location(int x, int y)
        {
            // Plain value holder. Any int pair is accepted, including negatives.
            m_x = x;
            m_y = y;
        }

            /// <summary>
            /// Determine if two Location instances are equal.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(Location lhs, Location rhs)
        {
            return lhs.Equals(rhs);
        }

            /// <summary>
            /// Determine if another Location instance is equal to this one.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(Location other)
        {
            // Equality holds only when both coordinates match exactly.
            return m_x.Equals(other.m_x)
                && m_y.Equals(other.m_y)
            ;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Only a boxed Location can match.
            Type objectType = obj.GetType();
            return
                objectType == (typeof(Location))
                    ? Equals((Location)obj)
                    : false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Location(1,2) and Location(2,1) share a hash, and any Location(n,n) hashes to 0.
                return m_x.GetHashCode()
                    ^ m_y.GetHashCode()
                ;
            }
        }

        public override string ToString()
        {
            return $"{X}, {Y}";
        }

            /// <summary>
            /// Read the IsDefault property.
            /// </summary>
        public bool IsDefault { [return: MarshalAs(UnmanagedType.U1)] get { Location d = Default; return Equals(d); } }

            /// <summary>
            /// Read or assign the X property.
            /// </summary>
        public int X { get { return m_x; } set { m_x = value; } }
            /// <summary>
            /// Read or assign the Y property.
            /// </summary>
        public int Y { get { return m_y; } set { m_y = value; } }

            /// <summary>
            /// Determine if two Location instance are equal.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator== (Location lhs, Location rhs)
        {
            // Same result as Equals, since both compare the two ints.
            return lhs.m_x == rhs.m_x
                && lhs.m_y == rhs.m_y
            ;
        }

            /// <summary>
            /// Determine if two Location instances are not equal.
            /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator!=(Location lhs, Location rhs)
        {
            return !(lhs == rhs);
        }

        private int m_x;
        private int m_y;
    }
}
