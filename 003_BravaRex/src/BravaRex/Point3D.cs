/*
 * A mutable 3D point of three floats, with field-wise equality, XOR hashing and comma-separated
 * formatting.
 */
namespace BravaRex
{
using System;
using System.Diagnostics;   // DebuggerDisplay
using System.Runtime.InteropServices;   // Marshal

[DebuggerDisplay("X={X}, Y={Y}, Z={Z}")]
public struct Point3D
{
    /// <summary>
    /// The ints are converted to float, which is exact only up to 2^24 in magnitude: 16777217 is
    /// stored as 16777216.
    /// </summary>
    public Point3D(int x, int y, int z)
    {
        m_x = x;
        m_y = y;
        m_z = z;
    }

    public Point3D(float x, float y, float z)
    {
        m_x = x;
        m_y = y;
        m_z = z;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(Point3D lhs, Point3D rhs)
    {
        return lhs.Equals(rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(Point3D other)
    {
        // float.Equals treats NaN as equal to NaN, unlike the == operator below.
        return (m_x.Equals(other.m_x) && m_y.Equals(other.m_y) && m_z.Equals(other.m_z));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        Type t = obj.GetType();
        if (GetType() != t)
        {
            return false;
        }

        return Equals((Point3D) obj);
    }

    public override int GetHashCode()
    {
        // XOR ignores order, so (1, 2, 3) and (3, 2, 1) share a hash, though Equals still tells
        // them apart.
        int __hashResult0 = (m_y.GetHashCode() ^ m_z.GetHashCode());
        int __result0 = (m_x.GetHashCode() ^ __hashResult0);
        return __result0;
    }

    public override string ToString()
    {
        // For example, (1, 2.5, 3) prints as "1, 2.5, 3" in a culture that uses a decimal point.
        return string.Format("{0}, {1}, {2}", X, Y, Z);
    }

    public float X { get { return m_x; } set { m_x = value; } }

    public float Y { get { return m_y; } set { m_y = value; } }

    public float Z { get { return m_z; } set { m_z = value; } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(Point3D lhs, Point3D rhs)
    {
        // NaN never matches here, unlike in Equals.
        return (((lhs.m_x == rhs.m_x) && (lhs.m_y == rhs.m_y) && (lhs.m_z == rhs.m_z)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(Point3D lhs, Point3D rhs)
    {
        return (!(lhs == rhs));
    }

    float m_x;
    float m_y;
    float m_z;
}
}
