namespace BravaRex
{
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// A point of a box in 3D given as fractions of its size along each axis.
/// </summary>
[DebuggerDisplay("X={X}, Y={Y}, Z={Z}")]
public struct Anchor3D
{
    public Anchor3D(float x, float y, float z)
    {
        m_x = x;
        m_y = y;
        m_z = z;
    }

    /// <summary>
    /// The native value has the layout of this struct.
    /// </summary>
    internal unsafe Anchor3D(selriren.Anchor3D* native)
    {
        this = *(Anchor3D*)native;
    }

    public static Anchor3D Default { get { return new Anchor3D(); } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(Anchor3D lhs, Anchor3D rhs)
    {
        return lhs.Equals(rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(Anchor3D other)
    {
        return m_x.Equals(other.m_x) && m_y.Equals(other.m_y) && m_z.Equals(other.m_z);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        return obj is Anchor3D && Equals((Anchor3D)obj);
    }

    public override int GetHashCode()
    {
        return m_x.GetHashCode() ^ m_y.GetHashCode() ^ m_z.GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("{0}, {1}, {2}", X, Y, Z);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe selriren.Anchor3D* Marshal(selriren.Anchor3D* native)
    {
        *(Anchor3D*)native = this;
        return native;
    }

    public float X { get { return m_x; } set { m_x = value; } }

    public float Y { get { return m_y; } set { m_y = value; } }

    public float Z { get { return m_z; } set { m_z = value; } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(Anchor3D lhs, Anchor3D rhs)
    {
        return lhs.m_x == rhs.m_x && lhs.m_y == rhs.m_y && lhs.m_z == rhs.m_z;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(Anchor3D lhs, Anchor3D rhs)
    {
        return !(lhs == rhs);
    }

    float m_x;
    float m_y;
    float m_z;
}
}
