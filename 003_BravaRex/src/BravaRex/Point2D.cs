namespace BravaRex
{
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// A point on the plane.
/// </summary>
[DebuggerDisplay("X={X}, Y={Y}")]
public struct Point2D
{
    public Point2D(float x, float y)
    {
        m_x = x;
        m_y = y;
    }

    internal unsafe Point2D(selriren.Point2D* native)
    {
        // The native value holds the two floats in declaration order.
        m_x = ((float*)native)[0];
        m_y = ((float*)native)[1];
    }

    public static Point2D Default { get { return new Point2D(); } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(Point2D lhs, Point2D rhs)
    {
        return lhs.Equals(rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(Point2D other)
    {
        return m_x.Equals(other.m_x) && m_y.Equals(other.m_y);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        return obj is Point2D && Equals((Point2D)obj);
    }

    public override int GetHashCode()
    {
        return m_x.GetHashCode() ^ m_y.GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("{0}, {1}", X, Y);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe selriren.Point2D* Marshal(selriren.Point2D* native)
    {
        ((float*)native)[0] = m_x;
        ((float*)native)[1] = m_y;
        return native;
    }

    public System.Drawing.PointF ToPointF() { return new System.Drawing.PointF(m_x, m_y); }

    public float X { get { return m_x; } set { m_x = value; } }

    public float Y { get { return m_y; } set { m_y = value; } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(Point2D lhs, Point2D rhs)
    {
        return lhs.m_x == rhs.m_x && lhs.m_y == rhs.m_y;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(Point2D lhs, Point2D rhs)
    {
        return !(lhs == rhs);
    }

    float m_x;
    float m_y;
}
}
