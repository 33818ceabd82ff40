/*
 * Adds native-content equality and disposal of a distortion wrapper on top of
 * NativePinholeOwnedBase, which receives the native selriren.PinholeCameraModel pointer in the
 * constructor. PinholeCameraModelBase decides equality first by which pointers are null, then by
 * selriren.global_.Equals. PinholeCameraModel adds a typed comparison that requires the exact
 * runtime type, and it disposes its distortion wrapper after the base release.
 */
namespace BravaRex {
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Windows;
    public abstract class PinholeCameraModelBase : NativePinholeOwnedBase {
        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override Boolean Equals(Object other) {
            // Any argument that is not a NativePinholeModelBase gives false. Null pointers on both
            // sides compare equal, a single null pointer gives false, and two non-null pointers
            // are compared natively.
            unsafe {
                AssertDisposed();

                if (other == null) {
                    return false;
                }

                NativePinholeModelBase otherHandle = other as NativePinholeModelBase;
                if (otherHandle == null) {
                    return false;
                }

                if ((this.GetNativePtr() == null) && (otherHandle.GetNativePtr() == null)) {
                    GC.KeepAlive(this);

                    return true;

                }
                else if ((this.GetNativePtr() != null) && (otherHandle.GetNativePtr() != null)) {

                    var returnValue_ = selriren.global_.Equals(this.GetNativeRef(), otherHandle.GetNativeRef());

                    GC.KeepAlive(this);

                    return returnValue_;

                }
                else {

                    GC.KeepAlive(this);

                    return false;

                }
            }
        }

        /// <summary>
        /// Returns the runtime type's hash, so every instance of one type shares it whatever its
        /// native contents.
        /// </summary>
        public override int GetHashCode() {
            AssertDisposed();
            System.Int32 _returnValue = this.GetType().GetHashCode();
            GC.KeepAlive(this);
            return _returnValue;
        }

        /// <summary>
        /// Hands native to the base class unchanged.
        /// </summary>
        internal unsafe PinholeCameraModelBase(selriren.PinholeCameraModel* native) : base(native) {
        }
    }

    /// <summary>
    /// Pinhole camera model
    /// </summary>
    public partial class PinholeCameraModel : PinholeCameraModelBase {
        private readonly LensDistortion m_distortion;

        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public new static System.Boolean Equals(PinholeCameraModel lhs, PinholeCameraModel rhs) { return ((lhs == null) ? rhs == null : lhs.Equals(rhs)); }
        /// <category>Equality</category> <summary>Compares this object to another for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public System.Boolean Equals(PinholeCameraModel other){
            // Compares natively with no null-pointer case; the KeepAlive calls keep both wrappers
            // reachable through the native call.
            unsafe {
                AssertDisposed();

                if (other == null) {
                    return false;
                }

                var returnValue_ = selriren.global_.Equals(this.GetNativeRef(), other.GetNativeRef());

                GC.KeepAlive(this);
                GC.KeepAlive(other);
                GC.KeepAlive(this);

                return returnValue_;
            }

        }

        /// <category>Equality</category> <summary>Compares two objects for equality</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override Boolean Equals(Object obj)
        {
            // Requires the exact runtime type, so a derived instance is never equal here, then
            // uses the typed overload.
            AssertDisposed();

            if (obj == null) {
                return false;
            }

            Type objType = obj.GetType();
            if (this.GetType() != objType) {
                GC.KeepAlive(this);
                return false;
            }

            return this.Equals((PinholeCameraModel) obj);

        }

        public void Validate() {
        }

        #region IDisposable pattern
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // Releases the base first, then disposes the distortion wrapper inside finally so it
            // runs even if base disposal throws. The finalizer path releases only the base.
            if (disposing) {
                try {
                    base.Dispose(true);
                }
                finally {
                    ((IDisposable)m_distortion)?.Dispose();
                }
            }
            else {
                base.Dispose(false);
            }
        }
        #endregion
    }//End of class
}//End of namespace
