/*
 * Holds a 3D circle as a center point, a plane and a radius, with equality and hashing over all
 * three fields. From outside, the fields can only be set, except that X, Y and Z read the center's
 * coordinates. op_Assign copies all three fields from another instance.
 */
namespace BravaRex
{
using System;
using System.Diagnostics;   // DebuggerDisplay
using System.Runtime.CompilerServices;   // SpecialName
using System.Runtime.InteropServices;   // Marshal

[DebuggerDisplay("Radius={Radius}, X={X}, Y={Y}, Z={Z}")]
public partial class Circle3D
{
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(Circle3D lhs, Circle3D rhs)
    {
        return ((lhs == null) ? (rhs == null) : lhs.Equals(rhs));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(Circle3D other)
    {
        if (other == null)
            return false;

        // Each field uses its own Equals, so a NaN radius matches a NaN radius, which float ==
        // would reject.
        bool __result0 = ((m_center.Equals(other.m_center) && m_plane.Equals(other.m_plane)) && m_radius.Equals(other.m_radius));
        GC.KeepAlive(this);
    
        return __result0;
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

        return Equals((Circle3D) obj);
    }

    public override int GetHashCode()
    {
        int __hashResult0 = (m_center.GetHashCode() ^ m_plane.GetHashCode());
        int __result0 = (m_radius.GetHashCode() ^ __hashResult0);
        GC.KeepAlive(this);
    
        return __result0;
    }

    public Point3D Center { set { m_center = value; } }

    public Plane3D Plane { set { m_plane = value; } }

    public float Radius { set { m_radius = value; } }

    /// <summary>
    /// Reads through the center, so X reflects the last Center that was set.
    /// </summary>
    public float X
    {
        get
        {
            float __result0 = m_center.X;
            GC.KeepAlive(this);
            return __result0;
        }
    }

    public float Y
    {
        get
        {
            float __result0 = m_center.Y;
            GC.KeepAlive(this);
            return __result0;
        }
    }

    public float Z
    {
        get
        {
            float __result0 = m_center.Z;
            GC.KeepAlive(this);
            return __result0;
        }
    }

    [SpecialName]
    public void op_Assign(Circle3D rhs)
    {
        // Point3D and Plane3D are structs, so the center and plane are copied by value, and later
        // changes to rhs do not reach this instance; a null rhs throws NullReferenceException.
        m_center = rhs.m_center;
        m_plane = rhs.m_plane;
        m_radius = rhs.m_radius;
    }

    Point3D m_center;
    Plane3D m_plane;
    float m_radius;
}
}
