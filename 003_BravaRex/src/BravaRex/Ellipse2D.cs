namespace BravaRex
{
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// An ellipse with the given center, angle (degrees) and axes.
/// </summary>
[DebuggerDisplay("Center={Center}, Angle={Angle}, Width={Width}, Height={Height}")]
public struct Ellipse2D
{
    public Ellipse2D(Point2D center, float angle, float width, float height)
    {
        m_center = center;
        m_angle = angle;
        m_width = width;
        m_height = height;
    }

    /// <summary>
    /// The native value has the layout of this struct.
    /// </summary>
    internal unsafe Ellipse2D(selriren.Ellipse2D* native)
    {
        this = *(Ellipse2D*)native;
    }

    public static Ellipse2D Default { get { return new Ellipse2D(); } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(Ellipse2D lhs, Ellipse2D rhs)
    {
        return lhs.Equals(rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(Ellipse2D other)
    {
        return m_center.Equals(other.m_center) && m_angle.Equals(other.m_angle) && m_width.Equals(other.m_width) && m_height.Equals(other.m_height);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        return obj is Ellipse2D && Equals((Ellipse2D)obj);
    }

    public override int GetHashCode()
    {
        return m_center.GetHashCode() ^ m_angle.GetHashCode() ^ m_width.GetHashCode() ^ m_height.GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("{0}, {1}, {2}, {3}", Center, Angle, Width, Height);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe selriren.Ellipse2D* Marshal(selriren.Ellipse2D* native)
    {
        *(Ellipse2D*)native = this;
        return native;
    }

    public Point2D Center { get { return m_center; } set { m_center = value; } }

    public float Angle { get { return m_angle; } set { m_angle = value; } }

    public float Width { get { return m_width; } set { m_width = value; } }

    public float Height { get { return m_height; } set { m_height = value; } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(Ellipse2D lhs, Ellipse2D rhs)
    {
        return lhs.m_center == rhs.m_center && lhs.m_angle == rhs.m_angle && lhs.m_width == rhs.m_width && lhs.m_height == rhs.m_height;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(Ellipse2D lhs, Ellipse2D rhs)
    {
        return !(lhs == rhs);
    }

    Point2D m_center;
    float m_angle;
    float m_width;
    float m_height;
}
}
