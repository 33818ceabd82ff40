using System;
using VideoBoxBase.Native;
using NativeDirectX3DView = VideoBoxBase.Native.DirectX3DView;

namespace View3D
{
   /// <summary>
   /// Primitive kinds of the 3D view, in the renderer's order.
   /// </summary>
   public enum Primitive3DType
   {
      NONE, PCLOUD, PCLOUDARRAY, PLANE3D, POINT3D, POINT3DARRAY, CIRCLE3D, CIRCLE3DARRAY, SPHERE3D, SPHERE3DARRAY,
      SEGMENT3D, SEGMENT3DARRAY, BOX3D, BOX3DARRAY, LINE3D, LINE3DARRAY, PATH2D, PATH2DARRAY, SEGMENT2D,
      SEGMENT2DARRAY, REGION2D, REGION2DARRAY
   }

   public enum View3DGridDisplayMode { None, Floor, Box }

   public enum View3DWorldOrientation { ZUp, ZDown, YUp }

   public enum View3DProjectionMode { Perspective, Orthographic }

   public enum View3DColoringMode { Intensity, Height, Solid }

   public sealed partial class DirectX3DView
   {
      /// <summary>
      /// Typed access: a primitive whose type is not the expected one is rejected before its
      /// pointer is cast.
      /// </summary>
      private unsafe BasePrimitive3D* GetBasePrimitive(int id, PrimitiveType3D type)
      {
         BasePrimitive3D* pItem = GetBasePrimitive(id);
         if (NativeMethods.GetPrimitiveType(pItem) != type)
         {
            throw new InvalidOperationException(String.Format("Primitive {0} is not of type {1}.", id, type));
         }
         return pItem;
      }

      /// <summary>
      /// Only array types take a count, and not more than their limit.
      /// </summary>
      private unsafe void InternalSetArrayPrimitiveItemsCount(int id, Primitive3DType primitiveType, int count)
      {
         int max = GetMaxArrayPrimitiveItems(primitiveType);
         if (max == 0)
         {
            throw new ArgumentException("Not an array primitive type.", "primitiveType");
         }
         if (count < 0 || count > max)
         {
            throw new ArgumentOutOfRangeException("count");
         }
         NativeMethods.SetArrayItemsCount(GetBasePrimitive(id, (PrimitiveType3D)primitiveType), count);
      }
   }
}
