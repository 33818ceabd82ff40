namespace BravaRex
{
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// A horizontal run of Length region pixels starting at (X, Y).
/// </summary>
[DebuggerDisplay("X={X}, Y={Y}, Length={Length}")]
public struct PointRun
{
    public PointRun(int x, int y, int length)
    {
        m_x = x;
        m_y = y;
        m_length = length;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(PointRun other)
    {
        return m_x == other.m_x && m_y == other.m_y && m_length == other.m_length;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        return obj is PointRun && Equals((PointRun)obj);
    }

    public override int GetHashCode()
    {
        return m_x ^ (m_y << 16) ^ (m_length << 8);
    }

    public override string ToString()
    {
        return string.Format("{0}, {1}, {2}", X, Y, Length);
    }

    public int X { get { return m_x; } set { m_x = value; } }

    public int Y { get { return m_y; } set { m_y = value; } }

    public int Length { get { return m_length; } set { m_length = value; } }

    int m_x;
    int m_y;
    int m_length;
}
}
