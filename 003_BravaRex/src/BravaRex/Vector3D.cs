/*
 * A mutable 3D displacement of three float components, with field-wise equality, XOR hashing and
 * comma-separated formatting. DeltaX, DeltaY and DeltaZ read and write the components directly.
 */
namespace BravaRex
{
using System;
using System.Diagnostics;   // DebuggerDisplay
using System.Runtime.InteropServices;   // Marshal

[DebuggerDisplay("DeltaX={DeltaX}, DeltaY={DeltaY}, DeltaZ={DeltaZ}, Length={Length}, Length2={Length2}")]
public partial struct Vector3D
{
    /// <summary>
    /// Ints become floats, which are exact only up to 2^24: a delta of 16777217 is stored as
    /// 16777216.
    /// </summary>
    public Vector3D(int deltaX, int deltaY, int deltaZ)
    {
        m_deltaX = deltaX;
        m_deltaY = deltaY;
        m_deltaZ = deltaZ;
    }

    public Vector3D(float deltaX, float deltaY, float deltaZ)
    {
        m_deltaX = deltaX;
        m_deltaY = deltaY;
        m_deltaZ = deltaZ;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(Vector3D lhs, Vector3D rhs)
    {
        return lhs.Equals(rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(Vector3D other)
    {
        // float.Equals treats NaN as equal to NaN, unlike the == operator below, which otherwise
        // gives the same answer.
        return (m_deltaX.Equals(other.m_deltaX) && m_deltaY.Equals(other.m_deltaY) && m_deltaZ.Equals(other.m_deltaZ));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        // A boxed Point3D with the same numbers still gives false, since the runtime types differ.
        Type t = obj.GetType();
        if (GetType() != t)
        {
            return false;
        }

        return Equals((Vector3D) obj);
    }

    public override int GetHashCode()
    {
        // XOR ignores order, so deltas (1, 0, 0) and (0, 0, 1) share a hash; Equals still
        // separates them.
        int __hashResult0 = (m_deltaY.GetHashCode() ^ m_deltaZ.GetHashCode());
        int __result0 = (m_deltaX.GetHashCode() ^ __hashResult0);
        return __result0;
    }

    public override string ToString()
    {
        // Prints only the three components, for example "3, -4, 0".
        return string.Format("{0}, {1}, {2}", DeltaX, DeltaY, DeltaZ);
    }

    public float DeltaX { get { return m_deltaX; } set { m_deltaX = value; } }

    public float DeltaY { get { return m_deltaY; } set { m_deltaY = value; } }

    public float DeltaZ { get { return m_deltaZ; } set { m_deltaZ = value; } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(Vector3D lhs, Vector3D rhs)
    {
        // Uses float ==: NaN never matches, while 0 and -0 do.
        return (((lhs.m_deltaX == rhs.m_deltaX) && (lhs.m_deltaY == rhs.m_deltaY) && (lhs.m_deltaZ == rhs.m_deltaZ)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(Vector3D lhs, Vector3D rhs)
    {
        return (!(lhs == rhs));
    }

    float m_deltaX;
    float m_deltaY;
    float m_deltaZ;
}
}
