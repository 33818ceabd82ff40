// Stand-in for the native Direct3D view behind VideoBoxBase's View3D.DirectX3DView. No Direct3D:
// the view keeps its scene (primitives, their parameters and colours, legend, view settings) in
// managed memory reached through a pinned handle, so the pointer-based wrapper runs unchanged; the
// scene is only held, and drawing it is left to a plain control. Compiled into 016 (VideoBoxBase.dll).
using System;
using System.Collections.Generic;

namespace VideoBoxBase.Native
{
    using NativeModule = global::VideoBoxBase.NativeModule;

    public struct DirectX3DView { public IntPtr Handle; }
    public struct ItemsLegend { public IntPtr Handle; }
    public struct BasePrimitive3D { public IntPtr Handle; }
    public struct PointCloudBuffer { public IntPtr Handle; }
    public struct PointCloudArray { public IntPtr Handle; }
    public struct Point3DPrimitive { public IntPtr Handle; }
    public struct Segment2D3DPrimitive { public IntPtr Handle; }
    public struct Sphere3DPrimitive { public IntPtr Handle; }
    public struct Path2D3DPrimitive { public IntPtr Handle; }
    public struct Region2D3DPrimitive { public IntPtr Handle; }
    public struct Plane3DPrimitive { public IntPtr Handle; }
    public struct Circle3DPrimitive { public IntPtr Handle; }
    public struct Segment3DPrimitive { public IntPtr Handle; }
    public struct Box3DPrimitive { public IntPtr Handle; }
    public struct Line3DPrimitive { public IntPtr Handle; }
    public struct Circle3DArrayPrimitive { public IntPtr Handle; }
    public struct Sphere3DArrayPrimitive { public IntPtr Handle; }
    public struct Point3DArrayPrimitive { public IntPtr Handle; }
    public struct Segment3DArrayPrimitive { public IntPtr Handle; }
    public struct Segment2D3DArrayPrimitive { public IntPtr Handle; }
    public struct Box3DArrayPrimitive { public IntPtr Handle; }
    public struct Line3DArrayPrimitive { public IntPtr Handle; }
    public struct Path2D3DArrayPrimitive { public IntPtr Handle; }
    public struct Region2D3DArrayPrimitive { public IntPtr Handle; }
    // Geometry records as the engine lays them out: consecutive 4-byte reals.
    public struct GarmetraPoint3D { public float X, Y, Z; }
    public struct GarmetraPlane3D { public float A, B, C, D; }
    public struct GarmetraCircle3D { public float X, Y, Z, A, B, C, R; }
    public struct GarmetraSegment3D { public float X1, Y1, Z1, X2, Y2, Z2; }
    public struct GarmetraSegment2D { public float X1, Y1, X2, Y2; }
    public struct GarmetraStripe1D { public float X1, Y1, X2, Y2; }
    public struct GarmetraSurfaceStripe1D { public float X1, Y1, Z1, X2, Y2, Z2; }
    public struct GarmetraSphere3D { public float X, Y, Z, R; }
    public struct GarmetraBox3D { public float X, Y, Z, DX, DY, DZ; }
    public struct GarmetraLine3D { public float X, Y, Z, DX, DY, DZ; }

    public enum PrimitiveType3D
    {
        NONE, PCLOUD, PCLOUDARRAY, PLANE3D, POINT3D, POINT3DARRAY, CIRCLE3D, CIRCLE3DARRAY, SPHERE3D, SPHERE3DARRAY,
        SEGMENT3D, SEGMENT3DARRAY, BOX3D, BOX3DARRAY, LINE3D, LINE3DARRAY, PATH2D, PATH2DARRAY, SEGMENT2D,
        SEGMENT2DARRAY, REGION2D, REGION2DARRAY
    }

    public enum GridDisplayMode { None, Floor, Box }
    public enum WorldOrientation { ZUp, ZDown, YUp }
    public enum ProjectionMode { Perspective, Orthographic }
    public enum ColoringMode { Intensity, Height, Solid }

    internal unsafe class Primitive3D
    {
        public PrimitiveType3D Type;
        public uint Color = 0xFFFFFF;
        public int ItemsCount;
        public float[] Params = new float[0];
        public byte[] Data = new byte[0];
        public int Width, Height;
        public bool Closed;
        public void* Handle;
    }

    internal class Scene3D
    {
        public List<Primitive3D> Primitives = new List<Primitive3D>();
        public List<int> Legend;
        public bool LegendVisible = true, Antialiasing = true, ShowArrayIndices, ShowBoundingBoxes, FastMode;
        public int HighlightedItem = -1, Width, Height, ProbeX = -1, ProbeY = -1;
        public float Yaw, Pitch, Distance = 2, TX, TY, TZ, PointSize = 1;
        public GridDisplayMode Grid;
        public WorldOrientation Orientation;
        public ProjectionMode Projection;
        public ColoringMode Coloring;
    }

    public static unsafe class NativeMethods
    {
        private static Scene3D S(void* view) { return NativeModule.Get<Scene3D>(view); }
        private static Primitive3D P(void* primitive) { return NativeModule.Get<Primitive3D>(primitive); }

        public static void* OperatorNew(ulong size) { return NativeModule.New(size); }
        public static void OperatorDelete(void* block, ulong size) { NativeModule.Delete(block, size); }

        /// <summary>The block from OperatorNew keeps the handle of the managed scene in its first bytes.</summary>
        public static DirectX3DView* ConstructDirectX3DView(DirectX3DView* view)
        {
            view->Handle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(new Scene3D()));
            return view;
        }

        public static void DestructDirectX3DView(DirectX3DView* view)
        {
            RemoveAllPrimitives(view);
            System.Runtime.InteropServices.GCHandle.FromIntPtr(view->Handle).Free();
        }

        public static void Cleanup(void* view) { RemoveAllPrimitives(view); }
        public static void InvalidateView(void* view) { }
        public static void SetWindowSize(void* view, int width, int height) { S(view).Width = width; S(view).Height = height; }
        public static void SetViewEyePos(void* view, float yaw, float pitch, float dist) { var s = S(view); s.Yaw = yaw; s.Pitch = pitch; s.Distance = dist; }
        public static void SetViewTranslation(void* view, float x, float y, float z) { var s = S(view); s.TX = x; s.TY = y; s.TZ = z; }

        /// <summary>Diagonal of the bounding box of every primitive parameter triple (points, centres, corners).</summary>
        public static float GetSceneSize(void* view)
        {
            float min = float.MaxValue, max = float.MinValue;
            foreach (var p in S(view).Primitives)
                foreach (var v in p.Params) { min = Math.Min(min, v); max = Math.Max(max, v); }
            return max < min ? 1f : (float)Math.Sqrt(3) * (max - min);
        }

        public static float GetAutoPointSize(void* view) { return Math.Max(1f, 2f * S(view).Height / 1000f); }

        public static int AddPrimitive(void* view, PrimitiveType3D type)
        {
            var p = new Primitive3D { Type = type };
            p.Handle = NativeModule.Alloc(p);
            S(view).Primitives.Add(p);
            return S(view).Primitives.Count - 1;
        }

        public static void RemovePrimitive(void* view, int id)
        {
            var list = S(view).Primitives;
            if (id < 0 || id >= list.Count) return;
            NativeModule.Free(list[id].Handle);
            list.RemoveAt(id);
        }

        public static void RemoveAllPrimitives(void* view)
        {
            while (S(view).Primitives.Count > 0) RemovePrimitive(view, 0);
        }

        public static int GetPrimitiveCount(void* view) { return S(view).Primitives.Count; }
        public static BasePrimitive3D* GetPrimitive(void* view, int id) { return (BasePrimitive3D*)S(view).Primitives[id].Handle; }
        public static PrimitiveType3D GetPrimitiveType(void* primitive) { return P(primitive).Type; }
        public static void SetPrimitiveType(void* view, int id, PrimitiveType3D type) { var p = S(view).Primitives[id]; p.Type = type; ResetPrimitive(p.Handle); }
        public static void ResetPrimitive(void* primitive) { var p = P(primitive); p.Params = new float[0]; p.Data = new byte[0]; p.ItemsCount = 0; }
        public static bool IsPrimitiveEmpty(void* primitive) { var p = P(primitive); return p.Params.Length == 0 && p.Data.Length == 0 && p.ItemsCount == 0; }
        public static void SetArrayItemsCount(void* primitive, int count) { P(primitive).ItemsCount = count; }
        public static void SetPrimitiveColor(void* primitive, uint color) { P(primitive).Color = color; }

        /// <summary>Gives each primitive a colour by its type, spread over the hue circle.</summary>
        public static void AutoSetupPrimitiveColors(void* view)
        {
            foreach (var p in S(view).Primitives)
            {
                double h = (int)p.Type * 360.0 / 22 / 60;
                int i = (int)h; byte f = (byte)(255 * (h - i)), q = (byte)(255 - f);
                byte[] rgb = i == 0 ? new byte[] { 255, f, 0 } : i == 1 ? new byte[] { q, 255, 0 } : i == 2 ? new byte[] { 0, 255, f } :
                    i == 3 ? new byte[] { 0, q, 255 } : i == 4 ? new byte[] { f, 0, 255 } : new byte[] { 255, 0, q };
                p.Color = (uint)(rgb[0] << 16 | rgb[1] << 8 | rgb[2]);
            }
        }

        private static void Set(void* primitive, params float[] values) { P(primitive).Params = values; }
        private static void Assign(void* primitive, float* data, int count)
        {
            float[] values = new float[count];
            for (int i = 0; i < count; ++i) values[i] = data[i];
            P(primitive).Params = values;
        }

        private static void Copy(void* primitive, void* data, int size, int width, int height)
        {
            var p = P(primitive);
            p.Data = new byte[data == null ? 0 : Math.Max(0, size)];
            System.Runtime.InteropServices.Marshal.Copy((IntPtr)data, p.Data, 0, p.Data.Length);
            p.Width = width;
            p.Height = height;
        }

        public static void SetPlane3DParams(void* p, float a, float b, float c, float d) { Set(p, a, b, c, d); }
        public static void SetCircle3DParams(void* p, float a, float b, float c, float x, float y, float z, float r) { Set(p, x, y, z, a, b, c, r); }
        public static void SetSphere3DParams(void* p, float x, float y, float z, float r) { Set(p, x, y, z, r); }
        public static void SetPoint3DParams(void* p, float x, float y, float z) { Set(p, x, y, z); }
        public static void SetBox3DParams(void* p, float x, float y, float z, float dx, float dy, float dz) { Set(p, x, y, z, dx, dy, dz); }
        public static void SetLine3DParams(void* p, float x, float y, float z, float dx, float dy, float dz) { Set(p, x, y, z, dx, dy, dz); }
        public static void SetPath2D(void* p, void* data, int size, bool closed) { Copy(p, data, size, 0, 0); P(p).Closed = closed; }
        public static void SetRegion2D(void* p, void* data, int size, int width, int height) { Copy(p, data, size, width, height); }
        public static void SetPointCloudDataXYZ(void* p, void* data, int dataSize, int width, int height) { Copy(p, data, dataSize * 4, width, height); }

        public static void SetPointCloudSurface(void* p, int width, int height, int type, int pitch, void* data, int dataSize, double xOffset, double xScale, double yOffset, double yScale, double zOffset, double zScale)
        {
            Copy(p, data, dataSize, width, height);
            Set(p, (float)xOffset, (float)xScale, (float)yOffset, (float)yScale, (float)zOffset, (float)zScale);
        }

        public static void AssignPlane3D(void* p, GarmetraPlane3D* d) { Assign(p, (float*)d, 4); }
        public static void AssignCircle3D(void* p, GarmetraCircle3D* d) { Assign(p, (float*)d, 7); }
        public static void AssignPoint3D(void* p, GarmetraPoint3D* d) { Assign(p, (float*)d, 3); }
        public static void AssignSegment3D(void* p, void* d) { Assign(p, (float*)d, 6); }
        public static void AssignSegment2D(void* p, void* d) { Assign(p, (float*)d, 4); }
        public static void AssignSphere3D(void* p, GarmetraSphere3D* d) { Assign(p, (float*)d, 4); }
        public static void AssignBox3D(void* p, GarmetraBox3D* d) { Assign(p, (float*)d, 6); }
        public static void AssignLine3D(void* p, GarmetraLine3D* d) { Assign(p, (float*)d, 6); }

        /// <summary>Engine-format streams are held as one non-empty item; their contents are not decoded here.</summary>
        public static void ReadPath(void* data, void* p) { P(p).ItemsCount = data == null ? 0 : 1; }
        public static void ReadRegion(void* data, void* p) { P(p).ItemsCount = data == null ? 0 : 1; }
        public static void ReadPoint3DGrid(void* data, void* p) { P(p).ItemsCount = data == null ? 0 : 1; }
        public static void ReadSurface(void* data, void* p) { P(p).ItemsCount = data == null ? 0 : 1; }

        public static void SetProbe(void* view, int x, int y) { S(view).ProbeX = x; S(view).ProbeY = y; }
        public static bool HideProbe(void* view) { bool shown = S(view).ProbeX >= 0; S(view).ProbeX = S(view).ProbeY = -1; return shown; }

        public static bool GetAntialiasingEnabled(void* view) { return S(view).Antialiasing; }
        public static void SetAntialiasingEnabled(void* view, bool value) { S(view).Antialiasing = value; }
        public static bool GetShowArrayIndices(void* view) { return S(view).ShowArrayIndices; }
        public static void SetShowArrayIndices(void* view, bool value) { S(view).ShowArrayIndices = value; }
        public static bool GetShowBoundingBoxes(void* view) { return S(view).ShowBoundingBoxes; }
        public static void SetShowBoundingBoxes(void* view, bool value) { S(view).ShowBoundingBoxes = value; }
        public static bool GetFastMode(void* view) { return S(view).FastMode; }
        public static void SetFastMode(void* view, bool value) { S(view).FastMode = value; }
        public static GridDisplayMode GetGridMode(void* view) { return S(view).Grid; }
        public static void SetGridMode(void* view, GridDisplayMode value) { S(view).Grid = value; }
        public static WorldOrientation GetOrientationMode(void* view) { return S(view).Orientation; }
        public static void SetOrientationMode(void* view, WorldOrientation value) { S(view).Orientation = value; }
        public static ProjectionMode GetProjectionMode(void* view) { return S(view).Projection; }
        public static void SetProjectionMode(void* view, ProjectionMode value) { S(view).Projection = value; }
        public static ColoringMode GetColoringMode(void* view) { return S(view).Coloring; }
        public static void SetColoringMode(void* view, ColoringMode value) { S(view).Coloring = value; }
        public static float GetPointDisplaySize(void* view) { return S(view).PointSize; }
        public static void SetPointDisplaySize(void* view, float value) { S(view).PointSize = value; }

        // The legend shares the view's handle: its items are kept in the scene.
        public static void EnsureItemsLegend(void* view) { if (S(view).Legend == null) S(view).Legend = new List<int>(); }
        public static ItemsLegend* GetItemsLegend(void* view) { return S(view).Legend == null ? null : (ItemsLegend*)view; }
        public static bool IsLegendVisible(ItemsLegend* legend) { return S(legend).LegendVisible; }
        public static void SetLegendVisible(ItemsLegend* legend, bool value) { S(legend).LegendVisible = value; }
        public static int GetHighlightedItem(ItemsLegend* legend) { return S(legend).HighlightedItem; }
        public static void SetHighlightedItem(ItemsLegend* legend, int value) { S(legend).HighlightedItem = value; }
        public static int GetItemsCount(ItemsLegend* legend) { return S(legend).Legend.Count; }
        public static void InsertItem(ItemsLegend* legend, int pos) { S(legend).Legend.Insert(Math.Max(0, Math.Min(pos, S(legend).Legend.Count)), pos); }
        public static void RemoveItem(ItemsLegend* legend, int pos) { if (pos >= 0 && pos < S(legend).Legend.Count) S(legend).Legend.RemoveAt(pos); }

        /// <summary>Items are listed in 20-pixel rows from the top-left corner of the view.</summary>
        public static int ItemHitTest(ItemsLegend* legend, int x, int y)
        {
            var s = S(legend);
            int row = y / 20;
            return s.LegendVisible && x >= 0 && x < 200 && y >= 0 && row < s.Legend.Count ? row : -1;
        }
    }
}
