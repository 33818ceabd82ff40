// Stand-in for the native GenICam layer under Genicam_Kit.NET (GenTL producers, GenApi node
// trees, GigE Vision discovery): the opaque native types and Module1 functions 002 calls. No
// camera is here; the producers, interfaces and devices are the ones Devices.cs holds in memory,
// and nothing is sent off this machine.
using System;
using System.Runtime.InteropServices;

namespace GenicamLib
{
    /// <summary>Every opaque native type holds one handle to the stand-in object behind it.</summary>
    public struct GenError { internal IntPtr h; public string Message => (string)Native.Target(h); }

    public struct GenEncoding { public enum _type { Ascii, Utf8 } }

    static unsafe class Native
    {
        internal static object Target(IntPtr h) => GCHandle.FromIntPtr(h).Target;

        /// <summary>Allocates an opaque native object that points at the given stand-in object.</summary>
        internal static T* New<T>(object target) where T : unmanaged
        {
            IntPtr* p = (IntPtr*)Marshal.AllocHGlobal(IntPtr.Size);
            *p = GCHandle.ToIntPtr(GCHandle.Alloc(target));
            return (T*)p;
        }

        internal static object Of(void* p) => Target(*(IntPtr*)p);

        internal static void Free(void* p)
        {
            if (p == null)
                return;
            GCHandle.FromIntPtr(*(IntPtr*)p).Free();
            Marshal.FreeHGlobal((IntPtr)p);
        }
    }
}
namespace GenicamLib.GenApi
{
    public struct GenApiError { internal IntPtr h; }
    public struct IGenNodeSet { internal IntPtr h; internal SimNodeSet Set => (SimNodeSet)Native.Target(h); }
    public struct IGenFileAccess { internal IntPtr h; internal SimNodeSet Set => (SimNodeSet)Native.Target(h); }
    public struct INode { internal IntPtr h; internal SimNode Node => (SimNode)Native.Target(h); }
    public struct ICommand { internal IntPtr h; internal SimNode Node => (SimNode)Native.Target(h); }
    public struct IBoolean { internal IntPtr h; internal SimNode Node => (SimNode)Native.Target(h); }
    public struct IInteger { internal IntPtr h; internal SimNode Node => (SimNode)Native.Target(h); }
    public struct IString { internal IntPtr h; internal SimNode Node => (SimNode)Native.Target(h); }
    public struct IEnumeration { internal IntPtr h; internal SimNode Node => (SimNode)Native.Target(h); }
}
namespace GenicamLib.GenTL
{
    public struct IGenSystemModule { internal IntPtr h; internal SimSystem System => (SimSystem)Native.Target(h); }
    public struct IGenInterfaceModule { internal IntPtr h; internal SimInterface Interface => (SimInterface)Native.Target(h); }
    public struct IGenDeviceModule { internal IntPtr h; internal SimDevice Device => (SimDevice)Native.Target(h); }
}
namespace GenicamLib.Gev
{
    public struct IGevDevice { internal IntPtr h; internal SimDevice Device => (SimDevice)Native.Target(h); }
    public struct IGevEnumerator { internal IntPtr h; internal SimDiscovery Discovery => (SimDiscovery)Native.Target(h); }
}

public struct IGenService { internal IntPtr h; }
public struct IGevService { internal IntPtr h; }

/// <summary>The native helpers 002 calls: string and buffer copies, and the service entry points.</summary>
internal static unsafe class Module1
{
    private static IGenService* genService;
    private static IGevService* gevService;

    internal static void ahi(std.NativeBuffer32* destination, std.NativeBuffer32* source) { *destination = *source; }
    internal static void afy(std.NativeBuffer32* target) { *target = default; }
    internal static void ajt(std.NativeCell32* destination, std.NativeCell32* source) { *destination = *source; }
    internal static void ajg(std.NativeCell32* target) { *target = default; }
    internal static void ajz(std.exception_ptr* destination, std.exception_ptr* source) { *destination = *source; }
    internal static void ajy(std.exception_ptr* target) { *target = default; }
    internal static void akb(std.filesystem.NativeBuffer48* destination, std.filesystem.NativeBuffer48* source) { *destination = *source; }
    internal static void aka(std.filesystem.NativeBuffer48* target) { *target = default; }

    /// <summary>A native (ANSI) string to a managed one.</summary>
    internal static string adi(sbyte* text) => new string(text);

    /// <summary>The services are process-wide: every call returns the same one.</summary>
    internal static IGenService* GetGenService() => genService != null ? genService : (genService = GenicamLib.Native.New<IGenService>(GenicamLib.SimWorld.Instance));

    internal static IGevService* GetGevService() => gevService != null ? gevService : (gevService = GenicamLib.Native.New<IGevService>(GenicamLib.SimWorld.Instance));

    /// <summary>Incoming UDP counts as open when a UDP socket can be bound on this machine.</summary>
    internal static bool CheckUdpIsOpen(string appPath)
    {
        try
        {
            using (var socket = new System.Net.Sockets.UdpClient(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, 0)))
                return true;
        }
        catch (System.Net.Sockets.SocketException)
        {
            return false;
        }
    }
}
