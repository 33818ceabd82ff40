using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// Wraps a native optional record and exposes its transform as a non-owning view.
    /// </summary>
    internal class NullableTransformRef : INullable<ImageValueCoordinateTransform>
    {
        /// <summary>
        /// Initializes an nullableref object with an existing native nullableref object.
        /// </summary>
        public unsafe NullableTransformRef( NativeInterop.NativeRecord40A* optional )
        {
            m_nullableRef = optional;
            HasValue = optional != null;
            // The wrapper is created as a non-owner over the record's address, so disposing it
            // never releases the record.
            obj = new ImageValueCoordinateTransform( (selriren.ImageValueCoordinateTransform*) optional, false );
        }
        /// <summary>
        /// Returns true if this nullable is non-Null, otherwise returns false.
        /// </summary>
        public virtual Boolean HasValue
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get; private set;
        }

        /// <summary>
        /// Provides access to the native object. Returns an ImageValueCoordinateTransform object representing the value of the nullable reference (when non-null).
        /// Caution! When this nullable is Null this property will cause the program to terminate
        /// </summary>
        public virtual ImageValueCoordinateTransform Value
        {
            get
            {
                // Reading an empty reference throws InvalidOperationException instead of returning
                // the wrapper.
                if (!HasValue) throw new InvalidOperationException("Cannot get a value from an empty NullableRef");
                return obj;
            }
        }

        /// <summary>
        /// Acces to the underlying native NullableRef type
        /// </summary>
        public unsafe NativeInterop.NativeRecord40A* NativeNullable
        {
            get
            {
                // This is the same native record that was passed in; the wrapper never copies it.
                return m_nullableRef;
            }
        }
        unsafe NativeInterop.NativeRecord40A* m_nullableRef;
        ImageValueCoordinateTransform obj;

        public virtual void Reset()
        {
            obj = null;
            HasValue = false;
        }

        public virtual void Reset(ImageValueCoordinateTransform newValue)
        {
            obj = newValue;
            HasValue = true;
        }
    }
}
