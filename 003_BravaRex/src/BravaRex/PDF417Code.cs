namespace BravaRex
{
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

/// <summary>
/// A decoded PDF417 code and where it lies.
/// </summary>
public struct PDF417Code
{
    public PDF417Code(string text, Rectangle2D position)
    {
        m_text = text;
        m_position = position;
    }

    internal unsafe PDF417Code(selriren.PDF417Code* native)
    {
        this = Module1.LoadValue<PDF417Code>(native);
    }

    public static PDF417Code Default { get { return new PDF417Code(); } }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(PDF417Code other)
    {
        return Equals(m_text, other.m_text) && Equals(m_position, other.m_position);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        return obj is PDF417Code && Equals((PDF417Code)obj);
    }

    public override int GetHashCode()
    {
        return (m_text?.GetHashCode() ?? 0) ^ m_position.GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("{0}, {1}", Text, Position);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe selriren.PDF417Code* Marshal(selriren.PDF417Code* native)
    {
        Module1.StoreValue(native, this);
        return native;
    }

    public string Text { get { return m_text; } set { m_text = value; } }

    public Rectangle2D Position { get { return m_position; } set { m_position = value; } }

    string m_text;
    Rectangle2D m_position;
}
}
