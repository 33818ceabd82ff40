/*
 * A mutable value of four float coefficients, A to D, with field-wise equality, XOR hashing and
 * comma-separated formatting.
 */
namespace BravaRex
{
using System;
using System.Diagnostics;   // DebuggerDisplay
using System.Runtime.InteropServices;   // Marshal

[DebuggerDisplay("A={A}, B={B}, C={C}, D={D}")]
public struct Plane3D
{
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(Plane3D lhs, Plane3D rhs)
    {
        return lhs.Equals(rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(Plane3D other)
    {
        // float.Equals counts NaN as equal to NaN, while == below does not, so Equals and ==
        // disagree only for NaN coefficients.
        return (m_a.Equals(other.m_a) && m_b.Equals(other.m_b) && m_c.Equals(other.m_c) && m_d.Equals(other.m_d));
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

        return Equals((Plane3D) obj);
    }

    public override int GetHashCode()
    {
        // XOR ignores order, so coefficients (1, 2, 0, 0) and (2, 1, 0, 0) share a hash, though
        // Equals tells them apart.
        int __hashResult0 = (m_c.GetHashCode() ^ m_d.GetHashCode());
        int __hashResult1 = (m_b.GetHashCode() ^ __hashResult0);
        int __result0 = (m_a.GetHashCode() ^ __hashResult1);
        return __result0;
    }

    public override string ToString()
    {
        // Numbers follow the current culture; for example, 0.5 prints as "0,5" under a culture
        // with a decimal comma.
        return string.Format("{0}, {1}, {2}, {3}", A, B, C, D);
    }

    public float A { get { return m_a; } set { m_a = value; } }

    public float B { get { return m_b; } set { m_b = value; } }

    public float C { get { return m_c; } set { m_c = value; } }

    public float D { get { return m_d; } set { m_d = value; } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(Plane3D lhs, Plane3D rhs)
    {
        // Uses float ==: NaN never matches, and 0 matches -0.
        return (((lhs.m_a == rhs.m_a) && (lhs.m_b == rhs.m_b) && (lhs.m_c == rhs.m_c) && (lhs.m_d == rhs.m_d)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(Plane3D lhs, Plane3D rhs)
    {
        return (!(lhs == rhs));
    }

    float m_a;
    float m_b;
    float m_c;
    float m_d;
}
}
