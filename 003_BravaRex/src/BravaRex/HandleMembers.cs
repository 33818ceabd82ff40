using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// Release of the owned native object.
    /// </summary>
    partial class NativeGradesObject
    {
        internal unsafe void Release()
        {
            if (ptr != null && isDataOwner)
                Module1.DestroyNative(ptr);
            ptr = null;
        }

        internal unsafe void SetPtr(selriren.BarcodeGrades* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            selriren.BarcodeGrades* old_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && old_ptr != null && old_ptr != new_ptr)
                Module1.DestroyNative(old_ptr);
            isDataOwner = owner;
        }
    }

    /// <summary>
    /// Release of the owned native object.
    /// </summary>
    partial class NativeObject2
    {
        internal unsafe void __ClearOwnerData()
        {
            if (ptr != null && isDataOwner)
                Module1.DestroyNative(ptr);
            ptr = null;
        }

        internal unsafe void SetPtr(selriren.ColorizeImageState* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            selriren.ColorizeImageState* old_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && old_ptr != null && old_ptr != new_ptr)
                Module1.DestroyNative(old_ptr);
            isDataOwner = owner;
        }
    }

    /// <summary>
    /// Release of the owned native object.
    /// </summary>
    partial class NativeObject5
    {
        internal unsafe void OnFreeNativePointer()
        {
            if (ptr != null && isDataOwner)
                Module1.DestroyNative(ptr);
            ptr = null;
        }

        internal unsafe void SetPtr(selriren.QRCode* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            selriren.QRCode* old_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && old_ptr != null && old_ptr != new_ptr)
                Module1.DestroyNative(old_ptr);
            isDataOwner = owner;
        }
    }

    /// <summary>
    /// Release of the owned native object.
    /// </summary>
    partial class NativePointPlotBase
    {
        internal unsafe void ReleaseUnmanaged()
        {
            if (ptr != null && isDataOwner)
                Module1.DestroyNative(ptr);
            ptr = null;
        }

        internal unsafe void SetPtr(selriren.GoPointPlot* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            selriren.GoPointPlot* old_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && old_ptr != null && old_ptr != new_ptr)
                Module1.DestroyNative(old_ptr);
            isDataOwner = owner;
        }
    }

    /// <summary>
    /// Release of the owned native object.
    /// </summary>
    partial class NativeProfileBase
    {
        internal unsafe void ReleaseUnmanaged()
        {
            if (ptr != null && isDataOwner)
                Module1.DestroyNative(ptr);
            ptr = null;
        }

        internal unsafe void SetPtr(selriren.GoProfile* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            selriren.GoProfile* old_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && old_ptr != null && old_ptr != new_ptr)
                Module1.DestroyNative(old_ptr);
            isDataOwner = owner;
        }
    }

    /// <summary>
    /// Release of the owned native object.
    /// </summary>
    partial class NativeProfileBase2
    {
        internal unsafe void crn()
        {
            if (ptr != null && isDataOwner)
                Module1.DestroyNative(ptr);
            ptr = null;
        }

        internal unsafe void SetPtr(selriren.Profile* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            selriren.Profile* old_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && old_ptr != null && old_ptr != new_ptr)
                Module1.DestroyNative(old_ptr);
            isDataOwner = owner;
        }
    }

    /// <summary>
    /// Release of the owned native object.
    /// </summary>
    partial class NativeResourceBase
    {
        internal unsafe void ReleaseNative()
        {
            if (ptr != null && isDataOwner)
                Module1.DestroyNative(ptr);
            ptr = null;
        }

        internal unsafe void SetPtr(selriren.SparseImage* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            selriren.SparseImage* old_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && old_ptr != null && old_ptr != new_ptr)
                Module1.DestroyNative(old_ptr);
            isDataOwner = owner;
        }
    }

    /// <summary>
    /// Release of the owned native object.
    /// </summary>
    partial class NativeSampleHandle
    {
        internal unsafe void Dispose_imp()
        {
            if (ptr != null && isDataOwner)
                Module1.DestroyNative(ptr);
            ptr = null;
        }

        internal unsafe void SetPtr(selriren.CharacterSample* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            selriren.CharacterSample* old_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && old_ptr != null && old_ptr != new_ptr)
                Module1.DestroyNative(old_ptr);
            isDataOwner = owner;
        }
    }

    /// <summary>
    /// Release of the owned native object.
    /// </summary>
    partial class NativeScanMapStateBase
    {
        internal unsafe void ctg()
        {
            if (ptr != null && isDataOwner)
                Module1.DestroyNative(ptr);
            ptr = null;
        }

        internal unsafe void SetPtr(NativeApi.ScanMapState* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            NativeApi.ScanMapState* old_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && old_ptr != null && old_ptr != new_ptr)
                Module1.DestroyNative(old_ptr);
            isDataOwner = owner;
        }
    }

    /// <summary>
    /// Release of the owned native object.
    /// </summary>
    partial class NativeTensorHandle
    {
        internal unsafe void Release()
        {
            if (ptr != null && isDataOwner)
                Module1.DestroyNative(ptr);
            ptr = null;
        }

        internal unsafe void SetPtr(selriren.TensorFormat* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            selriren.TensorFormat* old_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && old_ptr != null && old_ptr != new_ptr)
                Module1.DestroyNative(old_ptr);
            isDataOwner = owner;
        }
    }

    /// <summary>
    /// Release of the owned native object.
    /// </summary>
    partial class NativeTransformBase2
    {
        internal unsafe void cqx()
        {
            if (ptr != null && isDataOwner)
                Module1.DestroyNative(ptr);
            ptr = null;
        }

        internal unsafe void SetPtr(selriren.PointCloudCoordinateTransform* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            selriren.PointCloudCoordinateTransform* old_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && old_ptr != null && old_ptr != new_ptr)
                Module1.DestroyNative(old_ptr);
            isDataOwner = owner;
        }
    }

    /// <summary>
    /// Release of the owned native object.
    /// </summary>
    partial class NativeTransformHandle
    {
        internal unsafe void Destroy()
        {
            if (ptr != null && isDataOwner)
                Module1.DestroyNative(ptr);
            ptr = null;
        }

        internal unsafe void SetPtr(selriren.ImageValueCoordinateTransform* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
        {
            selriren.ImageValueCoordinateTransform* old_ptr = ptr;
            ptr = new_ptr;
            if (isDataOwner && old_ptr != null && old_ptr != new_ptr)
                Module1.DestroyNative(old_ptr);
            isDataOwner = owner;
        }
    }

}
