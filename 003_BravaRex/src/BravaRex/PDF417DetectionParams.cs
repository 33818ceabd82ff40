namespace BravaRex
{
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

/// <summary>
/// Parameters of detecting PDF417 codes.
/// </summary>
public struct PDF417DetectionParams
{
    public PDF417DetectionParams(float minModuleSize, float maxModuleSize)
    {
        m_minModuleSize = minModuleSize;
        m_maxModuleSize = maxModuleSize;
    }

    internal unsafe PDF417DetectionParams(selriren.PDF417DetectionParams* native)
    {
        this = Module1.LoadValue<PDF417DetectionParams>(native);
    }

    public static PDF417DetectionParams Default { get { return new PDF417DetectionParams(); } }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(PDF417DetectionParams other)
    {
        return Equals(m_minModuleSize, other.m_minModuleSize) && Equals(m_maxModuleSize, other.m_maxModuleSize);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        return obj is PDF417DetectionParams && Equals((PDF417DetectionParams)obj);
    }

    public override int GetHashCode()
    {
        return m_minModuleSize.GetHashCode() ^ m_maxModuleSize.GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("{0}, {1}", MinModuleSize, MaxModuleSize);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe selriren.PDF417DetectionParams* Marshal(selriren.PDF417DetectionParams* native)
    {
        Module1.StoreValue(native, this);
        return native;
    }

    public float MinModuleSize { get { return m_minModuleSize; } set { m_minModuleSize = value; } }

    public float MaxModuleSize { get { return m_maxModuleSize; } set { m_maxModuleSize = value; } }

    float m_minModuleSize;
    float m_maxModuleSize;
}
}
