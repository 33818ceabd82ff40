namespace BravaRex
{
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

/// <summary>
/// Parameters of decoding PDF417 codes.
/// </summary>
public struct PDF417CodeParams
{
    public PDF417CodeParams(int minRowCount, int maxRowCount, int minColumnCount, int maxColumnCount)
    {
        m_minRowCount = minRowCount;
        m_maxRowCount = maxRowCount;
        m_minColumnCount = minColumnCount;
        m_maxColumnCount = maxColumnCount;
    }

    internal unsafe PDF417CodeParams(selriren.PDF417CodeParams* native)
    {
        this = Module1.LoadValue<PDF417CodeParams>(native);
    }

    public static PDF417CodeParams Default { get { return new PDF417CodeParams(); } }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(PDF417CodeParams other)
    {
        return Equals(m_minRowCount, other.m_minRowCount) && Equals(m_maxRowCount, other.m_maxRowCount) && Equals(m_minColumnCount, other.m_minColumnCount) && Equals(m_maxColumnCount, other.m_maxColumnCount);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        return obj is PDF417CodeParams && Equals((PDF417CodeParams)obj);
    }

    public override int GetHashCode()
    {
        return m_minRowCount.GetHashCode() ^ m_maxRowCount.GetHashCode() ^ m_minColumnCount.GetHashCode() ^ m_maxColumnCount.GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("{0}, {1}, {2}, {3}", MinRowCount, MaxRowCount, MinColumnCount, MaxColumnCount);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe selriren.PDF417CodeParams* Marshal(selriren.PDF417CodeParams* native)
    {
        Module1.StoreValue(native, this);
        return native;
    }

    public int MinRowCount { get { return m_minRowCount; } set { m_minRowCount = value; } }

    public int MaxRowCount { get { return m_maxRowCount; } set { m_maxRowCount = value; } }

    public int MinColumnCount { get { return m_minColumnCount; } set { m_minColumnCount = value; } }

    public int MaxColumnCount { get { return m_maxColumnCount; } set { m_maxColumnCount = value; } }

    int m_minRowCount;
    int m_maxRowCount;
    int m_minColumnCount;
    int m_maxColumnCount;
}
}
