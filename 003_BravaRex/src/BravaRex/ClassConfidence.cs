/*
 * A mutable value pairing a class name with a float confidence, with field-wise equality, hashing
 * and formatting.
 */
namespace BravaRex
{
using System;
using System.Diagnostics;   // DebuggerDisplay
using System.Runtime.InteropServices;   // Marshal

[DebuggerDisplay("ClassName={ClassName}, Confidence={Confidence}, IsDefault={IsDefault}")]
public partial struct ClassConfidence
{
    public ClassConfidence(string className, float confidence)
    {
        m_className = className;
        m_confidence = confidence;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(ClassConfidence lhs, ClassConfidence rhs)
    {
        return lhs.Equals(rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(ClassConfidence other)
    {
        // Calls Equals on this instance's name, so this name must be non-null; a null name in
        // other just gives false. The confidence uses float.Equals, so NaN matches NaN.
        return (m_className.Equals(other.m_className) && m_confidence.Equals(other.m_confidence));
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

        return Equals((ClassConfidence) obj);
    }

    public override int GetHashCode()
    {
        // Also needs a non-null name, since it hashes the string.
        return (m_className.GetHashCode() ^ m_confidence.GetHashCode());
    }

    public override string ToString()
    {
        // For example, name "cat" with confidence 0.9 prints as "cat, 0.9", with the number in the
        // current culture.
        return string.Format("{0}, {1}", ClassName, Confidence);
    }

    public string ClassName { get { return m_className; } set { m_className = value; } }

    public float Confidence { get { return m_confidence; } set { m_confidence = value; } }

    public bool IsDefault
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get { return Equals(Default); }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(ClassConfidence lhs, ClassConfidence rhs)
    {
        // String == accepts a null name on either side and compares ordinally, like string.Equals.
        // The confidence uses float ==, under which NaN never matches.
        return (((lhs.m_className == rhs.m_className) && (lhs.m_confidence == rhs.m_confidence)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(ClassConfidence lhs, ClassConfidence rhs)
    {
        return (!(lhs == rhs));
    }

    string m_className;
    float m_confidence;
}
}
