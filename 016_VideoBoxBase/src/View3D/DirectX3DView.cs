using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VideoBoxBase.Native;
using NativeDirectX3DView = VideoBoxBase.Native.DirectX3DView;

namespace View3D
{
   public struct Point3D
   {
      private float m_x;
      private float m_y;
      private float m_z;

      public Point3D(float x, float y, float z)
      {
         m_x = x;
         m_y = y;
         m_z = z;
      }

      public float X
      {
         get
         {
            return m_x;
         }

         set
         {
            m_x = value;
         }
      }

      public float Y
      {
         get
         {
            return m_y;
         }

         set
         {
            m_y = value;
         }
      }

      public float Z
      {
         get
         {
            return m_z;
         }

         set
         {
            m_z = value;
         }
      }
   }

   [EditorBrowsable(EditorBrowsableState.Never)]
   public sealed partial class DirectX3DView : IDisposable
   {
      /// <summary>
      /// Owns the native renderer; null means disposed, and every public member either throws
      /// ObjectDisposedException or quietly does nothing in that state.
      /// </summary>
      private unsafe NativeDirectX3DView* m_pDx;
      private DirectX3DViewItemsLegend m_Legend;

      /// <summary>
      /// Throwing accessor used by members that cannot do anything useful once the view has been
      /// disposed.
      /// </summary>
      internal unsafe NativeDirectX3DView* GetDx()
      {
         NativeDirectX3DView* pDx = m_pDx;
         if (pDx == null)
         {
            throw new ObjectDisposedException("DirectX3DView");
         }
         return pDx;
      }

      /// <summary>
      /// Non-throwing accessor for callers, such as the legend's getters, that fall back to a
      /// default value after disposal.
      /// </summary>
      internal unsafe NativeDirectX3DView* TryGetDx()
      {
         return m_pDx;
      }

      /// <summary>
      /// Checks only disposal and the id range, not the primitive's type; the typed accessors below
      /// pass the expected type so that a mismatched id is rejected before the pointer is cast.
      /// </summary>
      private unsafe BasePrimitive3D* GetBasePrimitive(int id)
      {
         NativeDirectX3DView* pDx = m_pDx;
         if (pDx == null)
         {
            throw new ObjectDisposedException("DirectX3DView");
         }
         // Ids are dense indices in the range 0 to GetPrimitiveCount minus 1, so a removed or
         // never-added id past the end fails here with IndexOutOfRangeException rather than
         // reaching native code.
         if (id < 0 || id >= NativeMethods.GetPrimitiveCount(pDx))
         {
            throw new IndexOutOfRangeException();
         }
         // A slot inside the range can still hold no primitive, and that case is reported as
         // NullReferenceException instead of handing a null pointer to the native setters.
         BasePrimitive3D* pItem = NativeMethods.GetPrimitive(m_pDx, id);
         if (pItem == null)
         {
            throw new NullReferenceException();
         }
         // The view must stay reachable until the native pointer has been read, or the finalizer
         // could run mid-call and free the renderer it points into.
         GC.KeepAlive(this);
         return pItem;
      }

      private unsafe PointCloudBuffer* GetPointCloudPrimitive(int id)
      {
         return (PointCloudBuffer*)this.GetBasePrimitive(id, PrimitiveType3D.PCLOUD);
      }

      private unsafe Point3DPrimitive* GetPoint3DPrimitive(int id)
      {
         return (Point3DPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.POINT3D);
      }

      private unsafe Segment2D3DPrimitive* GetSegment2DPrimitive(int id)
      {
         return (Segment2D3DPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.SEGMENT2D);
      }

      private unsafe Sphere3DPrimitive* GetSphere3DPrimitive(int id)
      {
         return (Sphere3DPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.SPHERE3D);
      }

      private unsafe Path2D3DPrimitive* GetPath2DPrimitive(int id)
      {
         return (Path2D3DPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.PATH2D);
      }

      private unsafe Region2D3DPrimitive* GetRegion2DPrimitive(int id)
      {
         return (Region2D3DPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.REGION2D);
      }

      private unsafe Plane3DPrimitive* GetPlane3DPrimitive(int id)
      {
         return (Plane3DPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.PLANE3D);
      }

      private unsafe Circle3DPrimitive* GetCircle3DPrimitive(int id)
      {
         return (Circle3DPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.CIRCLE3D);
      }

      private unsafe Segment3DPrimitive* GetSegment3DPrimitive(int id)
      {
         return (Segment3DPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.SEGMENT3D);
      }

      private unsafe Box3DPrimitive* GetBox3DPrimitive(int id)
      {
         return (Box3DPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.BOX3D);
      }

      private unsafe Line3DPrimitive* GetLine3DPrimitive(int id)
      {
         return (Line3DPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.LINE3D);
      }

      private unsafe Circle3DArrayPrimitive* GetCircle3DArrayPrimitive(int id)
      {
         return (Circle3DArrayPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.CIRCLE3DARRAY);
      }

      private unsafe Sphere3DArrayPrimitive* GetSphere3DArrayPrimitive(int id)
      {
         return (Sphere3DArrayPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.SPHERE3DARRAY);
      }

      private unsafe Point3DArrayPrimitive* GetPoint3DArrayPrimitive(int id)
      {
         return (Point3DArrayPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.POINT3DARRAY);
      }

      private unsafe Segment3DArrayPrimitive* GetSegment3DArrayPrimitive(int id)
      {
         return (Segment3DArrayPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.SEGMENT3DARRAY);
      }

      private unsafe Segment2D3DArrayPrimitive* GetSegment2DArrayPrimitive(int id)
      {
         return (Segment2D3DArrayPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.SEGMENT2DARRAY);
      }

      private unsafe Box3DArrayPrimitive* GetBox3DArrayPrimitive(int id)
      {
         return (Box3DArrayPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.BOX3DARRAY);
      }

      private unsafe Line3DArrayPrimitive* GetLine3DArrayPrimitive(int id)
      {
         return (Line3DArrayPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.LINE3DARRAY);
      }

      private unsafe Path2D3DArrayPrimitive* GetPath2DArrayPrimitive(int id)
      {
         return (Path2D3DArrayPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.PATH2DARRAY);
      }

      private unsafe Region2D3DArrayPrimitive* GetRegion2DArrayPrimitive(int id)
      {
         return (Region2D3DArrayPrimitive*)this.GetBasePrimitive(id, PrimitiveType3D.REGION2DARRAY);
      }

      private unsafe PointCloudArray* GetPointCloudArray(int id)
      {
         return (PointCloudArray*)this.GetBasePrimitive(id, PrimitiveType3D.PCLOUDARRAY);
      }

      /// <summary>
      /// Used when SetPrimitiveStructStream receives an unknown type name. An id outside the range
      /// is silently ignored here, unlike GetBasePrimitive, which throws.
      /// </summary>
      private unsafe void ResetPrimitiveType(int id)
      {
         NativeDirectX3DView* pDx = m_pDx;
         if (pDx == null)
         {
            throw new ObjectDisposedException("DirectX3DView");
         }
         if (id >= 0 && id < NativeMethods.GetPrimitiveCount(pDx))
         {
            NativeMethods.SetPrimitiveType(m_pDx, id, PrimitiveType3D.NONE);
            GC.KeepAlive(this);
            return;
         }
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Returns the item limit for array primitive types. Single-item types and any unlisted value
      /// give 0, so a count should only be applied to the *ARRAY types.
      /// </summary>
      private static int GetMaxArrayPrimitiveItems(Primitive3DType primitiveType)
      {
         switch (primitiveType)
         {
            case Primitive3DType.PCLOUDARRAY:
               return 400;
            case Primitive3DType.PLANE3D:
               break;
            case Primitive3DType.POINT3D:
               break;
            case Primitive3DType.POINT3DARRAY:
               return 3000;
            case Primitive3DType.CIRCLE3D:
               break;
            case Primitive3DType.CIRCLE3DARRAY:
               return 32768;
            case Primitive3DType.SPHERE3D:
               break;
            case Primitive3DType.SPHERE3DARRAY:
               return 16384;
            case Primitive3DType.SEGMENT3D:
               break;
            case Primitive3DType.SEGMENT3DARRAY:
               return 16777216;
            case Primitive3DType.BOX3D:
               break;
            case Primitive3DType.BOX3DARRAY:
               return 1048576;
            case Primitive3DType.LINE3D:
               break;
            case Primitive3DType.LINE3DARRAY:
               return 16777216;
            case Primitive3DType.PATH2D:
               break;
            case Primitive3DType.PATH2DARRAY:
               return 200;
            case Primitive3DType.SEGMENT2D:
               break;
            case Primitive3DType.SEGMENT2DARRAY:
               return 16777216;
            case Primitive3DType.REGION2D:
               break;
            case Primitive3DType.REGION2DARRAY:
               return 100;
         }
         return 0;
      }

      public unsafe DirectX3DView()
      {
         // The size 768 must match the native object's layout and must be the same value passed to
         // OperatorDelete in the constructor's catch block and in InternalDispose.
         NativeDirectX3DView* pDx = (NativeDirectX3DView*)NativeMethods.OperatorNew(768uL);
         NativeDirectX3DView* directX3DView;
         try
         {
            // If native construction throws, the raw block is freed here because m_pDx has not
            // been set yet, so neither Dispose nor the finalizer could release it later.
            directX3DView = ((pDx != null) ? NativeMethods.ConstructDirectX3DView(pDx) : null);
         }
         catch
         {
            NativeMethods.OperatorDelete(pDx, 768uL);
            throw;
         }
         m_pDx = directX3DView;
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Destruction and deletion run together, and then the field is nulled, so a second Dispose,
      /// or the finalizer running after an explicit Dispose, does nothing.
      /// </summary>
      private unsafe void InternalDispose()
      {
         NativeDirectX3DView* pDx = m_pDx;
         if (pDx != null)
         {
            NativeDirectX3DView* pDx2 = pDx;
            NativeMethods.DestructDirectX3DView(pDx2);
            NativeMethods.OperatorDelete(pDx2, 768uL);
            m_pDx = null;
         }
      }

      /// <summary>
      /// The disposing flag is ignored: both the explicit and the finalizer paths free the native
      /// object, since the class holds no managed resources that need releasing only on the
      /// explicit path.
      /// </summary>
      [HandleProcessCorruptedStateExceptions]
      protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
         this.InternalDispose();
      }

      /// <summary>
      /// A safety net for views that were never disposed; it frees native memory on the finalizer
      /// thread.
      /// </summary>
      ~DirectX3DView()
      {
         Dispose(false);
      }

      /// <summary>
      /// Cleans up all resources.
      /// </summary>
      public unsafe void Cleanup()
      {
         // Unlike most members, this one is a no-op after disposal rather than throwing.
         NativeDirectX3DView* pDx = m_pDx;
         if (pDx != null)
         {
            NativeMethods.Cleanup(pDx);
         }
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets the size of the window.
      /// </summary>
      /// <param name="width">Width of the window</param>
      /// <param name="height">Height of the window</param>
      public unsafe void SetWindowSize(int width, int height)
      {
         // After disposal this does nothing, so resize events that arrive late during teardown do
         // not throw.
         NativeDirectX3DView* pDx = m_pDx;
         if (pDx != null)
         {
            NativeMethods.SetWindowSize(pDx, width, height);
         }
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets the viewer eye position.
      /// </summary>
      /// <param name="yaw">Yaw angle in degrees</param>
      /// <param name="pitch">Pitch angle in degress</param>
      /// <param name="dist">Distance from the view origin</param>
      public unsafe void SetViewEyePos(float yaw, float pitch, float dist)
      {
         NativeMethods.SetViewEyePos(this.GetDx(), yaw, pitch, dist);
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets the view translation.
      /// </summary>
      /// <param name="x">Translation value along the horizontal axis in pixels</param>
      /// <param name="y">Translation value along the vertical axis in pixels</param>
      /// <param name="z">Not used, should be 0</param>
      public unsafe void SetViewTranslation(float x, float y, float z)
      {
         NativeMethods.SetViewTranslation(this.GetDx(), x, y, z);
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Gets the automatic point sprite size at 2 meters distance from the viewer.
      /// </summary>
      /// <returns>Returns automatic point sprite size</returns>
      public unsafe float GetAutoPointSize()
      {
         float result = NativeMethods.GetAutoPointSize(this.GetDx());
         GC.KeepAlive(this);
         return result;
      }

      /// <summary>
      /// Gets full scene size in the viewer coordinates.
      /// </summary>
      /// <returns>Returns viewer coordinates scene size</returns>
      public unsafe float GetSceneSize()
      {
         float result = NativeMethods.GetSceneSize(this.GetDx());
         GC.KeepAlive(this);
         return result;
      }

      /// <summary>
      /// Creates a new primitive.
      /// </summary>
      /// <param name="type">Type of the primitive</param>
      /// <returns>Returns an identifier of created primitive</returns>
      public unsafe int AddPrimitive(Primitive3DType type)
      {
         int result = NativeMethods.AddPrimitive(this.GetDx(), (PrimitiveType3D)type);
         GC.KeepAlive(this);
         return result;
      }

      /// <summary>
      /// Removes a primitive.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      public unsafe void RemovePrimitive(int id)
      {
         NativeMethods.RemovePrimitive(this.GetDx(), id);
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Empties buffers of a primitive.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      public unsafe void ResetPrimitive(int id)
      {
         // Throws for an invalid id before clearing the buffers, and only then redraws the view.
         NativeMethods.ResetPrimitive(this.GetBasePrimitive(id));
         NativeMethods.InvalidateView(this.GetDx());
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets number of items in array based primitives.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      /// <param name="primitiveType">Primitive type. See Primitive3DType enumeration for acceptable types.</param>
      /// <param name="count">Number of items.</param>
      public unsafe void SetArrayPrimitiveItemsCount(int id, Primitive3DType primitiveType, int count)
      {
         // InternalSetArrayPrimitiveItemsCount is defined elsewhere in this partial class, and the
         // redraw happens only if it returns without throwing.
         this.InternalSetArrayPrimitiveItemsCount(id, primitiveType, count);
         NativeMethods.InvalidateView(this.GetDx());
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Checks whether a primitive is empty.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      /// <returns>Returns true if a primitive is empty, false otherwise.</returns>
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool IsPrimitiveEmpty(int id)
      {
         bool result = NativeMethods.IsPrimitiveEmpty(this.GetBasePrimitive(id));
         GC.KeepAlive(this);
         return result;
      }

      /// <summary>
      /// Sets basic color for all primitives according to their current type.
      /// </summary>
      public unsafe void AutoSetupPrimitiveColors()
      {
         NativeMethods.AutoSetupPrimitiveColors(this.GetDx());
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets primitive's main color.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      /// <param name="color">Primitive color in 0x00RRGGBB format (red, green, blue components).</param>
      public unsafe void SetPrimitiveColor(int id, uint color)
      {
         NativeMethods.SetPrimitiveColor(this.GetBasePrimitive(id), color);
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets primitive's binary stream data.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      /// <param name="data">Pointer to the structure data.</param>
      /// <param name="typeName">The name of the structure. Letter case matters. An unknown name resets the primitive type.</param>
      public unsafe void SetPrimitiveStructStream(int id, void* data, string typeName)
      {
         // The view pointer is fetched first, so a disposed view throws before the type name is
         // examined and before the data is read.
         NativeDirectX3DView* pDx = this.GetDx();
         // The names are compared with ordinal equality, so letter case matters. Each branch also
         // checks that the stored primitive type matches the one the name implies.
         if (typeName == "Point3DGrid")
         {
            NativeMethods.ReadPoint3DGrid(data, this.GetPointCloudPrimitive(id));
         }
         else if (typeName == "Surface")
         {
            NativeMethods.ReadSurface(data, this.GetPointCloudPrimitive(id));
         }
         else if (typeName == "Plane3D")
         {
            NativeMethods.AssignPlane3D(this.GetPlane3DPrimitive(id), (GarmetraPlane3D*)data);
         }
         else if (typeName == "Circle3D")
         {
            NativeMethods.AssignCircle3D(this.GetCircle3DPrimitive(id), (GarmetraCircle3D*)data);
         }
         else if (typeName == "Point3D")
         {
            NativeMethods.AssignPoint3D(this.GetPoint3DPrimitive(id), (GarmetraPoint3D*)data);
         }
         else if (typeName == "Segment3D")
         {
            NativeMethods.AssignSegment3D(this.GetSegment3DPrimitive(id), (GarmetraSegment3D*)data);
         }
         else if (typeName == "Segment2D")
         {
            NativeMethods.AssignSegment2D(this.GetSegment2DPrimitive(id), (GarmetraSegment2D*)data);
         }
         else if (typeName == "Stripe1D")
         {
            // A Stripe1D struct is loaded into a SEGMENT2D primitive, through the same
            // AssignSegment2D entry point that Segment2D uses.
            NativeMethods.AssignSegment2D(this.GetSegment2DPrimitive(id), (GarmetraStripe1D*)data);
         }
         else if (typeName == "SurfaceStripe1D")
         {
            // A SurfaceStripe1D struct is loaded into a SEGMENT3D primitive.
            NativeMethods.AssignSegment3D(this.GetSegment3DPrimitive(id), (GarmetraSurfaceStripe1D*)data);
         }
         else if (typeName == "Sphere3D")
         {
            NativeMethods.AssignSphere3D(this.GetSphere3DPrimitive(id), (GarmetraSphere3D*)data);
         }
         else if (typeName == "Box3D")
         {
            NativeMethods.AssignBox3D(this.GetBox3DPrimitive(id), (GarmetraBox3D*)data);
         }
         else if (typeName == "Line3D")
         {
            NativeMethods.AssignLine3D(this.GetLine3DPrimitive(id), (GarmetraLine3D*)data);
         }
         else if (typeName == "Path")
         {
            NativeMethods.ReadPath(data, this.GetPath2DPrimitive(id));
         }
         else if (typeName == "Region")
         {
            NativeMethods.ReadRegion(data, this.GetRegion2DPrimitive(id));
         }
         else
         {
            // Any other name, including null, clears the primitive's type instead of throwing, so
            // a mistyped name silently blanks the item.
            this.ResetPrimitiveType(id);
         }
         NativeMethods.InvalidateView(pDx);
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Allocates or reallocates buffer for point cloud primitive and sets its contents.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      /// <param name="data">
      /// Array of 4-bytes integers where point coordinates are encoded in 10-10-10-2 format (the least significant 2 bits encode intensity in range 0..3).
      /// </param>
      /// <param name="dataSize">Count of values of "data" array.</param>
      /// <param name="width">Width of the cloud point inside frame (not zero only if point cloud is organized).</param>
      /// <param name="height">Height of the cloud point inside frame (not zero only if point cloud is organized).</param>
      public unsafe void SetPointCloudPrimitiveDataXYZ(int id, void* data, int dataSize, int width, int height)
      {
         // The data pointer must stay valid for dataSize 4-byte values for the whole call. For
         // example, a 640 by 480 organized cloud needs 307200 values.
         NativeMethods.SetPointCloudDataXYZ(this.GetPointCloudPrimitive(id), data, dataSize, width, height);
         NativeMethods.InvalidateView(this.GetDx());
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Fills up point cloud primitive as surface.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      /// <param name="width">Number of columns.</param>
      /// <param name="height">Number of rows.</param>
      /// <param name="type">Type of linear size units.</param>
      /// <param name="pitch">Count of bytes between the very first buffer item and immediately following items of it's "row". The subsequent items of the same column are displaced by "pitch" bytes.</param>
      /// <param name="data">Pointer to the array with 3D surface where each item of an array stands for height of the surface at corresponding pixel.</param>
      /// <param name="dataSize">Size of data in bytes.</param>
      /// <param name="xOffset">Offset of the surface origin (ie., the origin of it's first pixel) along X axis.</param>
      /// <param name="xScale">Horizontal distance for which the surface is spread counting from xOffset.</param>
      /// <param name="yOffset">Offset of the surface origin along Y axis.</param>
      /// <param name="yScale">Vertical distance for which the surface is spread counting from yOffset.</param>
      /// <param name="zOffset">Offset of the surface origin along Z axis.</param>
      /// <param name="zScale">Vertical distance for which the surface is contracted from range of available integer value for specified "type".</param>
      public unsafe void SetPointCloudPrimitiveSurface(int id, int width, int height, int type, int pitch, void* data, int dataSize, double xOffset, double xScale, double yOffset, double yScale, double zOffset, double zScale)
      {
         NativeMethods.SetPointCloudSurface(this.GetPointCloudPrimitive(id), width, height, type, pitch, data, dataSize, xOffset, xScale, yOffset, yScale, zOffset, zScale);
         NativeMethods.InvalidateView(this.GetDx());
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets plane primitive's values.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      /// <param name="A">Plane normal vector X component</param>
      /// <param name="B">Plane normal vector Y component</param>
      /// <param name="C">Plane normal vector Z component</param>
      /// <param name="D">Free parameter D of Plane Equation A*x + B*y + C*z + D = 0</param>
      public unsafe void SetPlane3DPrimitive(int id, float A, float B, float C, float D)
      {
         NativeMethods.SetPlane3DParams(this.GetPlane3DPrimitive(id), A, B, C, D);
         NativeMethods.InvalidateView(this.GetDx());
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets primitive Circle 3D.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      /// <param name="A">Normal vector A, parameter of plane Ax + By + Cz + D = 0</param>
      /// <param name="B">Normal vector B, parameter of plane Ax + By + Cz + D = 0</param>
      /// <param name="C">Normal vector C, parameter of plane Ax + By + Cz + D = 0</param>
      /// <param name="cx">Radius vector x, parameter of circle 3D</param>
      /// <param name="cy">Radius vector y, parameter of circle 3D</param>
      /// <param name="cz">Radius vector z, parameter of circle 3D	</param>
      /// <param name="r">Radius, parameter of circle 3D</param>
      public unsafe void SetCircle3DPrimitive(int id, float A, float B, float C, float cx, float cy, float cz, float r)
      {
         NativeMethods.SetCircle3DParams(this.GetCircle3DPrimitive(id), A, B, C, cx, cy, cz, r);
         NativeMethods.InvalidateView(this.GetDx());
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets primitive Sphere3D.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      /// <param name="x">The x.</param>
      /// <param name="y">The y.</param>
      /// <param name="z">The z.</param>
      /// <param name="r">The r.</param>
      public unsafe void SetSphere3DPrimitive(int id, float x, float y, float z, float r)
      {
         NativeMethods.SetSphere3DParams(this.GetSphere3DPrimitive(id), x, y, z, r);
         NativeMethods.InvalidateView(this.GetDx());
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets primitive Point3D.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      /// <param name="x">The x.</param>
      /// <param name="y">The y.</param>
      /// <param name="z">The z.</param>
      public unsafe void SetPoint3DPrimitive(int id, float x, float y, float z)
      {
         NativeMethods.SetPoint3DParams(this.GetPoint3DPrimitive(id), x, y, z);
         NativeMethods.InvalidateView(this.GetDx());
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets primitive Box3D.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      /// <param name="x">X.</param>
      /// <param name="y">Y.</param>
      /// <param name="z">Z.</param>
      /// <param name="dx">DX.</param>
      /// <param name="dy">DY.</param>
      /// <param name="dz">DZ.</param>
      public unsafe void SetBox3DPrimitive(int id, float x, float y, float z, float dx, float dy, float dz)
      {
         NativeMethods.SetBox3DParams(this.GetBox3DPrimitive(id), x, y, z, dx, dy, dz);
         NativeMethods.InvalidateView(this.GetDx());
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets primitive Line3D.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      /// <param name="x">X.</param>
      /// <param name="y">Y.</param>
      /// <param name="z">Z.</param>
      /// <param name="dx">DX.</param>
      /// <param name="dy">DY.</param>
      /// <param name="dz">DZ.</param>
      public unsafe void SetLine3DPrimitive(int id, float x, float y, float z, float dx, float dy, float dz)
      {
         NativeMethods.SetLine3DParams(this.GetLine3DPrimitive(id), x, y, z, dx, dy, dz);
         NativeMethods.InvalidateView(this.GetDx());
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets primitive Path2D.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      /// <param name="data">Pointer to the input array of coordinates.</param>
      /// <param name="size">Size of the array.</param>
      /// <param name="closed">A flag controlling whether the path should be closed.</param>
      public unsafe void SetPath2DPrimitive(int id, void* data, int size, [MarshalAs(UnmanagedType.U1)] bool closed)
      {
         NativeMethods.SetPath2D(this.GetPath2DPrimitive(id), data, size, closed);
         NativeMethods.InvalidateView(this.GetDx());
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets primitive Region2D.
      /// </summary>
      /// <param name="id">Primitive id. Primitive ids are returned by AddPrimitive function.</param>
      /// <param name="data">Pointer to the input array of values of each pixel, i.e., 1 for pixel belonging to the region and 0 for pixels outside it.</param>
      /// <param name="size">Size of the array.</param>
      /// <param name="width">Width of the input array.</param>
      /// <param name="height">Height of the input array.</param>
      public unsafe void SetRegion2DPrimitive(int id, void* data, int size, int width, int height)
      {
         NativeMethods.SetRegion2D(this.GetRegion2DPrimitive(id), data, size, width, height);
         NativeMethods.InvalidateView(this.GetDx());
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Removes all primitives.
      /// </summary>
      public unsafe void RemoveAll()
      {
         // Like Cleanup, this is a no-op once the view has been disposed.
         NativeDirectX3DView* pDx = m_pDx;
         if (pDx != null)
         {
            NativeMethods.RemoveAllPrimitives(pDx);
         }
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Sets probe.
      /// </summary>
      /// <param name="x">X coordinate of probe in pixels.</param>
      /// <param name="y">Y coordinate of probe in pixels.</param>
      public unsafe void SetProbe(int x, int y)
      {
         NativeMethods.SetProbe(this.GetDx(), x, y);
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Hides probe.
      /// </summary>
      /// <returns>Returns true if probe was shown, false otherwise.</returns>
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool HideProbe()
      {
         bool result = NativeMethods.HideProbe(this.GetDx());
         GC.KeepAlive(this);
         return result;
      }

      /// <summary>
      /// Gets items legend.
      /// </summary>
      public unsafe DirectX3DViewItemsLegend Legend
      {
         get
         {
            // The wrapper is created once and cached. The native legend is ensured first, so later
            // calls to GetItemsLegend have an object to return. This getter throws if the view has
            // already been disposed.
            if (m_Legend == null)
            {
               NativeMethods.EnsureItemsLegend(this.GetDx());
               m_Legend = new DirectX3DViewItemsLegend(this);
            }
            return m_Legend;
         }
      }

      /// <summary>
      /// Gets and sets flag controlling whether antialiasing is enabled.
      /// </summary>
      public unsafe bool AntialiasingEnabled
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get
         {
            bool result = NativeMethods.GetAntialiasingEnabled(this.GetDx());
            GC.KeepAlive(this);
            return result;
         }
         [param: MarshalAs(UnmanagedType.U1)]
         set
         {
            NativeMethods.SetAntialiasingEnabled(this.GetDx(), value);
            GC.KeepAlive(this);
         }
      }

      /// <summary>
      /// Gets or sets flag controlling whether array indices should be displayed for array primitives.
      /// </summary>
      public unsafe bool ShowArrayIndices
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get
         {
            bool result = NativeMethods.GetShowArrayIndices(this.GetDx());
            GC.KeepAlive(this);
            return result;
         }
         [param: MarshalAs(UnmanagedType.U1)]
         set
         {
            NativeMethods.SetShowArrayIndices(this.GetDx(), value);
            GC.KeepAlive(this);
         }
      }

      /// <summary>
      /// Gets and sets flag controlling whether bounding boxes of array primitives should be displayed.
      /// </summary>
      public unsafe bool ShowBoundingBoxes
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get
         {
            bool result = NativeMethods.GetShowBoundingBoxes(this.GetDx());
            GC.KeepAlive(this);
            return result;
         }
         [param: MarshalAs(UnmanagedType.U1)]
         set
         {
            NativeMethods.SetShowBoundingBoxes(this.GetDx(), value);
            GC.KeepAlive(this);
         }
      }

      /// <summary>
      /// Gets and sets flag controlling whether "fast mode" is enabled.
      /// </summary>
      public unsafe bool FastMode
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get
         {
            bool result = NativeMethods.GetFastMode(this.GetDx());
            GC.KeepAlive(this);
            return result;
         }
         [param: MarshalAs(UnmanagedType.U1)]
         set
         {
            NativeMethods.SetFastMode(this.GetDx(), value);
            GC.KeepAlive(this);
         }
      }

      /// <summary>
      /// Gets or sets gird display mode.
      /// </summary>
      public unsafe View3DGridDisplayMode GridMode
      {
         get
         {
            GridDisplayMode result = NativeMethods.GetGridMode(this.GetDx());
            GC.KeepAlive(this);
            return (View3DGridDisplayMode)result;
         }
         set
         {
            NativeMethods.SetGridMode(this.GetDx(), (GridDisplayMode)value);
            GC.KeepAlive(this);
         }
      }

      /// <summary>
      /// Gets and sets world orientation mode. This property is used to rotate world according to data source mounting.
      /// </summary>
      public unsafe View3DWorldOrientation OrientationMode
      {
         get
         {
            WorldOrientation result = NativeMethods.GetOrientationMode(this.GetDx());
            GC.KeepAlive(this);
            return (View3DWorldOrientation)result;
         }
         set
         {
            NativeMethods.SetOrientationMode(this.GetDx(), (WorldOrientation)value);
            GC.KeepAlive(this);
         }
      }

      /// <summary>
      /// Gets and sets viewer projection mode.
      /// </summary>
      public unsafe View3DProjectionMode ViewProjectionMode
      {
         get
         {
            ProjectionMode result = NativeMethods.GetProjectionMode(this.GetDx());
            GC.KeepAlive(this);
            return (View3DProjectionMode)result;
         }
         set
         {
            NativeMethods.SetProjectionMode(this.GetDx(), (ProjectionMode)value);
            GC.KeepAlive(this);
         }
      }

      /// <summary>
      /// Gets or sets points coloring mode.
      /// </summary>
      public unsafe View3DColoringMode PointsColoringMode
      {
         get
         {
            ColoringMode result = NativeMethods.GetColoringMode(this.GetDx());
            GC.KeepAlive(this);
            return (View3DColoringMode)result;
         }
         set
         {
            NativeMethods.SetColoringMode(this.GetDx(), (ColoringMode)value);
            GC.KeepAlive(this);
         }
      }

      /// <summary>
      /// Gets or sets point display size.
      /// </summary>
      public unsafe float PointDisplaySize
      {
         get
         {
            float result = NativeMethods.GetPointDisplaySize(this.GetDx());
            GC.KeepAlive(this);
            return result;
         }
         set
         {
            NativeMethods.SetPointDisplaySize(this.GetDx(), value);
            GC.KeepAlive(this);
         }
      }

      /// <summary>
      /// Releases all resources used by current instance of the DirectX3DView class.
      /// </summary>
      public void Dispose()
      {
         Dispose(true);
         // Finalization is suppressed only after native memory has been freed, so an exception
         // during the free leaves the finalizer in place to try again.
         GC.SuppressFinalize(this);
         GC.KeepAlive(this);
      }
   }

   /// <summary>
   /// A thin handle that borrows its parent's native view. It holds no native memory of its own,
   /// and its validity follows the parent's disposal.
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   public sealed class DirectX3DViewItemsLegend
   {
      private DirectX3DView m_Parent;

      /// <summary>
      /// Used by the setters and mutators, which throw once the parent has been disposed. The
      /// parent's GetDx throws first in that case, so the null check covers only a legend that was
      /// never ensured.
      /// </summary>
      private unsafe ItemsLegend* GetLegend()
      {
         ItemsLegend* ptr = NativeMethods.GetItemsLegend(this.m_Parent.GetDx());
         if (ptr == null)
         {
            throw new ObjectDisposedException("DirectX3DViewItemsLegend");
         }
         GC.KeepAlive(this);
         return ptr;
      }

      /// <summary>
      /// Used by the getters, which return defaults instead of throwing once the parent has been
      /// disposed.
      /// </summary>
      private unsafe ItemsLegend* TryGetLegend()
      {
         if (m_Parent.TryGetDx() == null)
         {
            GC.KeepAlive(this);
            return null;
         }
         // The view pointer was checked just above, so GetDx cannot throw here unless the parent
         // is disposed on another thread between the two calls.
         ItemsLegend* result = NativeMethods.GetItemsLegend(this.m_Parent.GetDx());
         GC.KeepAlive(this);
         return result;
      }

      internal DirectX3DViewItemsLegend(DirectX3DView parent)
      {
         m_Parent = parent;
      }

      /// <summary>
      /// Gets or sets whether items legend is visible.
      /// </summary>
      public unsafe bool Visible
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get
         {
            ItemsLegend* legend = TryGetLegend();
            // Reports not visible once the parent has been disposed.
            bool result = legend != null && NativeMethods.IsLegendVisible(legend);
            GC.KeepAlive(this);
            return result;
         }
         [param: MarshalAs(UnmanagedType.U1)]
         set
         {
            NativeMethods.SetLegendVisible(GetLegend(), value);
            GC.KeepAlive(this);
         }
      }

      /// <summary>
      /// Gets or sets an index of highlighted item.
      /// </summary>
      public unsafe int HighlightedItem
      {
         get
         {
            ItemsLegend* legend = TryGetLegend();
            if (legend == null)
            {
               // After disposal the getter returns -1, the same value that ItemHitTest returns
               // when there is no legend.
               return -1;
            }
            int result = NativeMethods.GetHighlightedItem(legend);
            GC.KeepAlive(this);
            return result;
         }
         set
         {
            NativeMethods.SetHighlightedItem(GetLegend(), value);
            GC.KeepAlive(this);
         }
      }

      /// <summary>
      /// Returns items count.
      /// </summary>
      public unsafe int ItemsCount
      {
         get
         {
            ItemsLegend* legend = TryGetLegend();
            if (legend == null)
            {
               // A disposed parent reports an empty legend.
               return 0;
            }
            int result = NativeMethods.GetItemsCount(legend);
            GC.KeepAlive(this);
            return result;
         }
      }

      /// <summary>
      /// Inserts new item at specified position.
      /// </summary>
      /// <param name="pos">Position for new item insertion.</param>
      public unsafe void InsertItem(int pos)
      {
         NativeMethods.InsertItem(GetLegend(), pos);
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Removes item by position.
      /// </summary>
      /// <param name="pos">Position for removing.</param>
      public unsafe void RemoveItem(int pos)
      {
         NativeMethods.RemoveItem(GetLegend(), pos);
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Returns the index of the item under a point, given in the same pixel coordinates as the
      /// view. It returns -1 when the parent has been disposed.
      /// </summary>
      public unsafe int ItemHitTest(Point p)
      {
         ItemsLegend* legend = TryGetLegend();
         if (legend == null)
         {
            return -1;
         }
         // The native call takes its coordinates as x then y, so the Point is unpacked explicitly.
         int y = p.Y;
         int x = p.X;
         int result = NativeMethods.ItemHitTest(legend, x, y);
         GC.KeepAlive(this);
         return result;
      }
   }
}
