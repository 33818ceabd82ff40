/*
 * Identifies a model by a directory, an optional device kind and a device index, with equality and
 * hashing over all three. The fields are set through the constructor, the write-only properties,
 * or op_Assign. A null device type is accepted throughout.
 */
namespace BravaRex
{
using System;
using System.Diagnostics;   // DebuggerDisplay
using System.Runtime.CompilerServices;   // SpecialName
using System.Runtime.InteropServices;   // Marshal

[DebuggerDisplay("ModelDirectory={ModelDirectory}, DeviceType={DeviceType}, DeviceIndex={DeviceIndex}")]
public partial class ClassifyObjectModelId
{
    public ClassifyObjectModelId(string modelDirectory, DeviceKind? deviceType, int deviceIndex)
    {
        m_modelDirectory = modelDirectory;
        m_deviceType = deviceType;
        m_deviceIndex = deviceIndex;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(ClassifyObjectModelId lhs, ClassifyObjectModelId rhs)
    {
        return ((lhs == null) ? (rhs == null) : lhs.Equals(rhs));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(ClassifyObjectModelId other)
    {
        if (other == null)
            return false;

        // Uses nullable equality: two null device types match, and null never matches a value.
        // This instance's directory must be non-null, since its Equals is called.
        bool __result0 = ((m_modelDirectory.Equals(other.m_modelDirectory) && m_deviceType.Equals(other.m_deviceType)) && m_deviceIndex.Equals(other.m_deviceIndex));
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
            GC.KeepAlive(this);
            return false;
        }

        return Equals((ClassifyObjectModelId) obj);
    }

    public override int GetHashCode()
    {
        // A null device type hashes to 0, and XOR with 0 changes nothing, so the result then comes
        // from the directory and index alone.
        int __hashResult0 = (m_modelDirectory.GetHashCode() ^ m_deviceType.GetHashCode());
        int __result0 = (m_deviceIndex.GetHashCode() ^ __hashResult0);
        GC.KeepAlive(this);
    
        return __result0;
    }

    public int DeviceIndex { set { m_deviceIndex = value; } }

    public DeviceKind? DeviceType { set { m_deviceType = value; } }

    public string ModelDirectory { set { m_modelDirectory = value; } }

    [SpecialName]
    public void op_Assign(ClassifyObjectModelId rhs)
    {
        // Copies all three fields; the string and the nullable enum are immutable, so later
        // changes to rhs cannot reach this instance.
        m_modelDirectory = rhs.m_modelDirectory;
        m_deviceType = rhs.m_deviceType;
        m_deviceIndex = rhs.m_deviceIndex;
    }

    string m_modelDirectory;
    DeviceKind? m_deviceType;
    int m_deviceIndex;
}
}
