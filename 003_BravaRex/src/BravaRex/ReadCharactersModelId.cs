namespace BravaRex
{
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

/// <summary>
/// Where the model that reads characters lies and the device that runs it.
/// </summary>
public struct ReadCharactersModelId
{
    public ReadCharactersModelId(string modelDirectory, DeviceKind? deviceType, int deviceIndex)
    {
        m_modelDirectory = modelDirectory;
        m_deviceType = deviceType;
        m_deviceIndex = deviceIndex;
    }

    internal unsafe ReadCharactersModelId(selriren.ReadCharactersModelId* native)
    {
        this = Module1.LoadValue<ReadCharactersModelId>(native);
    }

    public static ReadCharactersModelId Default { get { return new ReadCharactersModelId(); } }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(ReadCharactersModelId other)
    {
        return Equals(m_modelDirectory, other.m_modelDirectory) && Equals(m_deviceType, other.m_deviceType) && Equals(m_deviceIndex, other.m_deviceIndex);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        return obj is ReadCharactersModelId && Equals((ReadCharactersModelId)obj);
    }

    public override int GetHashCode()
    {
        return (m_modelDirectory?.GetHashCode() ?? 0) ^ (m_deviceType?.GetHashCode() ?? 0) ^ m_deviceIndex.GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("{0}, {1}, {2}", ModelDirectory, DeviceType, DeviceIndex);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe selriren.ReadCharactersModelId* Marshal(selriren.ReadCharactersModelId* native)
    {
        Module1.StoreValue(native, this);
        return native;
    }

    public string ModelDirectory { get { return m_modelDirectory; } set { m_modelDirectory = value; } }

    public DeviceKind? DeviceType { get { return m_deviceType; } set { m_deviceType = value; } }

    public int DeviceIndex { get { return m_deviceIndex; } set { m_deviceIndex = value; } }

    string m_modelDirectory;
    DeviceKind? m_deviceType;
    int m_deviceIndex;
}
}
