namespace BravaRex
{
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

/// <summary>
/// Parameters of thresholding to a range of values.
/// </summary>
public struct RangeThresholdParams
{
    public RangeThresholdParams(float minimum, float maximum, float hysteresis)
    {
        m_minimum = minimum;
        m_maximum = maximum;
        m_hysteresis = hysteresis;
    }

    internal unsafe RangeThresholdParams(selriren.RangeThresholdParams* native)
    {
        this = Module1.LoadValue<RangeThresholdParams>(native);
    }

    public static RangeThresholdParams Default { get { return new RangeThresholdParams(); } }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(RangeThresholdParams other)
    {
        return Equals(m_minimum, other.m_minimum) && Equals(m_maximum, other.m_maximum) && Equals(m_hysteresis, other.m_hysteresis);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        return obj is RangeThresholdParams && Equals((RangeThresholdParams)obj);
    }

    public override int GetHashCode()
    {
        return m_minimum.GetHashCode() ^ m_maximum.GetHashCode() ^ m_hysteresis.GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("{0}, {1}, {2}", Minimum, Maximum, Hysteresis);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe selriren.RangeThresholdParams* Marshal(selriren.RangeThresholdParams* native)
    {
        Module1.StoreValue(native, this);
        return native;
    }

    public float Minimum { get { return m_minimum; } set { m_minimum = value; } }

    public float Maximum { get { return m_maximum; } set { m_maximum = value; } }

    public float Hysteresis { get { return m_hysteresis; } set { m_hysteresis = value; } }

    float m_minimum;
    float m_maximum;
    float m_hysteresis;
}
}
