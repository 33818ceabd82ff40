namespace BravaRex
{
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// A vector on the plane.
/// </summary>
[DebuggerDisplay("DeltaX={DeltaX}, DeltaY={DeltaY}")]
public struct Vector2D
{
    public Vector2D(float deltaX, float deltaY)
    {
        m_deltaX = deltaX;
        m_deltaY = deltaY;
    }

    internal unsafe Vector2D(selriren.Vector2D* native)
    {
        // The native value holds the two floats in declaration order.
        m_deltaX = ((float*)native)[0];
        m_deltaY = ((float*)native)[1];
    }

    public static Vector2D Default { get { return new Vector2D(); } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(Vector2D lhs, Vector2D rhs)
    {
        return lhs.Equals(rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(Vector2D other)
    {
        return m_deltaX.Equals(other.m_deltaX) && m_deltaY.Equals(other.m_deltaY);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        return obj is Vector2D && Equals((Vector2D)obj);
    }

    public override int GetHashCode()
    {
        return m_deltaX.GetHashCode() ^ m_deltaY.GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("{0}, {1}", DeltaX, DeltaY);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe selriren.Vector2D* Marshal(selriren.Vector2D* native)
    {
        ((float*)native)[0] = m_deltaX;
        ((float*)native)[1] = m_deltaY;
        return native;
    }

    public float DeltaX { get { return m_deltaX; } set { m_deltaX = value; } }

    public float DeltaY { get { return m_deltaY; } set { m_deltaY = value; } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(Vector2D lhs, Vector2D rhs)
    {
        return lhs.m_deltaX == rhs.m_deltaX && lhs.m_deltaY == rhs.m_deltaY;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(Vector2D lhs, Vector2D rhs)
    {
        return !(lhs == rhs);
    }

    float m_deltaX;
    float m_deltaY;
}
}
