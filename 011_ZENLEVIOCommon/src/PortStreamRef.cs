using System;
using Amr;

namespace ZENLEVIO.Common
{
    /// <summary>
    /// Reference or streaming access to a data item.
    /// </summary>
    public class PortStreamRef : IDisposable
    {
        /// <summary>
        /// An empty stream reference with <see cref="IsEmpty"/> set to true.
        /// </summary>
        public static readonly PortStreamRef Empty = new PortStreamRef(null);

        private PortStreamRef(Amr.Data data)
        {
            // An empty instance has no lock, so Unlock and Dispose do nothing on it; -1 marks that
            // no instance lock is held.
            lockHandle = IntPtr.Zero;
            this.lockInstance = -1;
            this.ptr = IntPtr.Zero;

            // Null data and data whose TypeKind is NoType are both stored as no type, so IsEmpty
            // is true for either.
            if (data == null || data.TypeKind == TypeKind.NoType)
            {
                this.type = null;
                this.amrData = null;
                this.dataCache = null;
            }
            else
            {
                this.type = data.Type;
                this.amrData = data;
                // The serialized buffer is built lazily by DataBuffer on first read and then
                // reused.
                this.dataCache = null;
            }
        }

        /// <summary>
        /// A zero ptr yields an empty reference whatever type is passed, but it still keeps the
        /// lock handle, so Unlock releases that lock.
        /// </summary>
        internal PortStreamRef(IntPtr lockHandle, int lockInstance, Amr.Type type, IntPtr ptr)
        {
            this.lockHandle = lockHandle;
            this.lockInstance = lockInstance;

            if (ptr == IntPtr.Zero)
            {
                this.type = null;
                this.ptr = IntPtr.Zero;
            }
            else
            {
                // A non-zero ptr cannot be read back without a type. The lock callers rely on the
                // finally block around this constructor to release the lock when this throws.
                if (type == null)
                    throw new ArgumentNullException(nameof(type));

                this.type = type;
                this.ptr = ptr;
            }

            this.dataCache = null;
        }

        /// <summary>
        /// Unlouck the reference.
        /// </summary>
        public void Unlock()
        {
            // Only references made with a lock handle release anything; Empty and FromStream
            // references skip the native call.
            if (lockHandle != IntPtr.Zero)
            {
                // The handle and instance are copied and the fields cleared before the native
                // unlock. A second Unlock or Dispose then finds a zero handle and does nothing,
                // even if UnlockStream throws.
                IntPtr lockHandle = this.lockHandle;
                int lockInstance = this.lockInstance;

                // After unlocking, the native memory behind ptr may no longer be valid, so every
                // cached view of it is dropped as well.
                ptr = IntPtr.Zero;
                dataCache = null;
                amrData = null;

                this.lockHandle = IntPtr.Zero;
                this.lockInstance = -1;

                ExecutorCore.UnlockStream(lockHandle, lockInstance);
            }
        }

        /// <summary>
        /// Same as <see cref="Unlock"/>.
        /// </summary>
        public void Dispose()
        {
            Unlock();
        }

        /// <summary>
        /// Data type.
        /// </summary>
        public Amr.Type Type => type;

        /// <summary>
        /// Pointer to data serialized in a black box internal binary format, only for debugging purposes.
        /// </summary>
        public IntPtr Ptr => ptr;

        /// <summary>
        /// The data as serialized by <see cref="Amr.Writer.ExportData"/>, may return null,  meanwhile throws error if type is not null and data not available (getting lock timeout). 
        /// </summary>
        public byte[] DataBuffer
        {
            get
            {
                // A buffer is produced only for references built from managed data; stream-backed
                // references, which have a ptr, always return null here.
                if (amrData != null && ptr == IntPtr.Zero)
                {
                    // The serialization runs once per instance, and later reads return the same
                    // array.
                    if (dataCache == null)
                    {
                        var writer = new Writer();

                        amrData.Type.WriteDataToBinary(writer, amrData);

                        dataCache = writer.ExportData();
                    }

                    return dataCache;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// The AMR data structure,  meanwhile throws error if Ptr is not null and reading the structure failed.
        /// </summary>
        public Amr.Data AmrData
        {
            get
            {
                // A stream-backed reference decodes its native buffer on first access; an empty
                // one yields an Amr.Null.
                if (amrData == null)
                    ValidateAmrData();

                return amrData;
            }
        }

        /// <summary>
        /// True if no type set.
        /// </summary>
        public bool IsEmpty => type == null;

        unsafe private void ValidateAmrData()
        {
            if (amrData != null)
                return;

            // The reader gets int.MaxValue as its length because the native buffer carries no size
            // here; the type's own layout decides how many bytes are read.
            if (ptr != IntPtr.Zero && type != null)
            {
                var reader = new Reader((byte*)ptr, int.MaxValue);

                amrData = type.ReadDataFromBinary(reader);
            }
            else
                amrData = new Amr.Null();
        }

        /// <summary>
        /// Creates a new instance from the given data.
        /// </summary>
        /// <param name="data">Any data.</param>
        /// <returns>Non-empty instance.</returns>
        static public PortStreamRef FromAmrData(Amr.Data data)
        {
            // Null or NoType input returns the shared Empty instance instead of a new object.
            if (data == null || data.TypeKind == TypeKind.NoType)
                return Empty;
            else
                return new PortStreamRef(data);
        }

        /// <summary>
        /// Creates a new instance from the given data type and stream pointer,
        /// </summary>
        /// <param name="type">Data type.</param>
        /// <param name="ptr">Data pointer, lock should be managed outside.</param>
        /// <returns>Non-empty instance.</returns>
        static public PortStreamRef FromStream(Amr.Type type, IntPtr ptr)
        {
            // The reference takes no lock, so Unlock and Dispose never release anything for it;
            // the caller keeps ptr valid for as long as the reference is used.
            if (ptr == IntPtr.Zero)
                return Empty;
            else
                return new PortStreamRef(IntPtr.Zero, -1, type, ptr);
        }

        Amr.Type type;
        IntPtr ptr;
        Amr.Data amrData;

        IntPtr lockHandle;
        int lockInstance;

        byte[] dataCache;
    }
}
