/*
 * A mutable value pairing a Circle2D axis with a float width. Equals compares the fields with
 * their Equals methods, while == and != use the fields' == operators. For the width the two differ
 * on NaN: Equals counts NaN as equal to itself, and == does not.
 */
namespace BravaRex
{
using System;
using System.Diagnostics;   // DebuggerDisplay
using System.Runtime.InteropServices;   // Marshal

[DebuggerDisplay("Width={Width}, IsDefault={IsDefault}")]
public partial struct CircleFittingField
{
    public CircleFittingField(Circle2D axis, float width)
    {
    
        m_axis = axis;
        m_width = width;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(CircleFittingField lhs, CircleFittingField rhs)
    {
        return lhs.Equals(rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(CircleFittingField other)
    {
        return (m_axis.Equals(other.m_axis) && m_width.Equals(other.m_width));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        Type t = obj.GetType();
        // Any boxed value of another type, even one holding the same fields, gives false.
        if (GetType() != t)
        {
            return false;
        }

        return Equals((CircleFittingField) obj);
    }

    public override int GetHashCode()
    {
        return (m_axis.GetHashCode() ^ m_width.GetHashCode());
    }

    public override string ToString()
    {
        // Formats as the axis text followed by the width, for example ending in "2.5", with the
        // number in the current culture.
        return string.Format("{0}, {1}", Axis, Width);
    }

    public Circle2D Axis { get { return m_axis; } set { m_axis = value; } }

    /// <summary>
    /// True when this value equals Default under Equals, not under ==.
    /// </summary>
    public bool IsDefault
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get { return Equals(Default); }
    }

    public float Width { get { return m_width; } set { m_width = value; } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(CircleFittingField lhs, CircleFittingField rhs)
    {
        return (((lhs.m_axis == rhs.m_axis) && (lhs.m_width == rhs.m_width)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(CircleFittingField lhs, CircleFittingField rhs)
    {
        return (!(lhs == rhs));
    }

    Circle2D m_axis;
    float m_width;
}
}
