/*
 * A sphere made of a Point3D centre and a float radius. X, Y and Z are read-only shortcuts to the
 * centre's coordinates. Equality comes in two forms that agree except on float edge cases.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    [DebuggerDisplay("Radius={Radius}, X={X}, Y={Y}, Z={Z}")]
    public struct Sphere3D
    {
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator ==(Sphere3D lhs, Sphere3D rhs)
        {
            // Uses Point3D's == and float ==. Equals uses Equals on both fields instead. For
            // floats these differ on NaN: a NaN radius makes == false but Equals true.
            return lhs.m_center == rhs.m_center && lhs.m_radius == rhs.m_radius;
        }
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator !=(Sphere3D lhs, Sphere3D rhs)
        {
            return !(lhs == rhs);
        }

        private Point3D m_center;
        private float m_radius;

        public Sphere3D(Point3D center, float radius)
        {
            m_center = center;
            m_radius = radius;
        }

        public static bool Equals(Sphere3D lhs, Sphere3D rhs)
        {
            return lhs.Equals(rhs);
        }

        public bool Equals(Sphere3D other)
        {
            return m_center.Equals(other.m_center) && m_radius.Equals(other.m_radius);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            var lhsType = GetType();
            var rhsType = obj.GetType();
            // The boxed object must be exactly a Sphere3D before it is unboxed and compared.
            if (lhsType != rhsType) { return false; }
            return Equals((Sphere3D)obj);
        }

        public override int GetHashCode()
        {
            // XOR of the centre hash and the radius hash, matching the two fields that Equals
            // compares.
            return m_center.GetHashCode() ^ m_radius.GetHashCode();
        }

        public override string ToString()
        {
            // The centre is printed through its own ToString and then again as separate X, Y and Z
            // values after the radius.
            return string.Format("{0}, {1}, {2}, {3}, {4}", Center, Radius, m_center.X, m_center.Y, m_center.Z);
        }

        public Point3D Center
        {
            get { return m_center; }
            set { m_center = value; }
        }

        public float Radius
        {
            get { return m_radius; }
            set { m_radius = value; }
        }

        public float X
        {
            get { return m_center.X; }
        }

        public float Y
        {
            get { return m_center.Y; }
        }

        public float Z
        {
            get { return m_center.Z; }
        }
    }
}
