namespace BravaRex
{
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// A local extremum of a profile.
/// </summary>
[DebuggerDisplay("Point={Point}, Value={Value}, ExtremumType={ExtremumType}, Position={Position}")]
public struct Extremum1D
{
    public Extremum1D(Point2D point, float value, ExtremumType extremumType, float position)
    {
        m_point = point;
        m_value = value;
        m_extremumType = extremumType;
        m_position = position;
    }

    /// <summary>
    /// The native value has the layout of this struct.
    /// </summary>
    internal unsafe Extremum1D(selriren.Extremum1D* native)
    {
        this = *(Extremum1D*)native;
    }

    public static Extremum1D Default { get { return new Extremum1D(); } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(Extremum1D lhs, Extremum1D rhs)
    {
        return lhs.Equals(rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(Extremum1D other)
    {
        return m_point.Equals(other.m_point) && m_value.Equals(other.m_value) && m_extremumType.Equals(other.m_extremumType) && m_position.Equals(other.m_position);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        return obj is Extremum1D && Equals((Extremum1D)obj);
    }

    public override int GetHashCode()
    {
        return m_point.GetHashCode() ^ m_value.GetHashCode() ^ m_extremumType.GetHashCode() ^ m_position.GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("{0}, {1}, {2}, {3}", Point, Value, ExtremumType, Position);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe selriren.Extremum1D* Marshal(selriren.Extremum1D* native)
    {
        *(Extremum1D*)native = this;
        return native;
    }

    public Point2D Point { get { return m_point; } set { m_point = value; } }

    public float Value { get { return m_value; } set { m_value = value; } }

    public ExtremumType ExtremumType { get { return m_extremumType; } set { m_extremumType = value; } }

    public float Position { get { return m_position; } set { m_position = value; } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(Extremum1D lhs, Extremum1D rhs)
    {
        return lhs.m_point == rhs.m_point && lhs.m_value == rhs.m_value && lhs.m_extremumType == rhs.m_extremumType && lhs.m_position == rhs.m_position;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(Extremum1D lhs, Extremum1D rhs)
    {
        return !(lhs == rhs);
    }

    Point2D m_point;
    float m_value;
    ExtremumType m_extremumType;
    float m_position;
}
}
