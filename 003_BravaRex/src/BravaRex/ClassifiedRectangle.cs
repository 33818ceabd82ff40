/*
 * Holds a rectangle, a class name and a score as a mutable reference type, with equality and
 * hashing over all three. The fields are set through the constructor, the write-only properties,
 * or op_Assign, which copies all three from another instance.
 */
namespace BravaRex
{
using System;
using System.Diagnostics;   // DebuggerDisplay
using System.Runtime.CompilerServices;   // SpecialName
using System.Runtime.InteropServices;   // Marshal

[DebuggerDisplay("ClassName={ClassName}, Score={Score}")]
public partial class ClassifiedRectangle
{
    public ClassifiedRectangle(Rectangle2D rectangle, string className, float score)
    {
        m_rectangle = rectangle;
        m_className = className;
        m_score = score;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(ClassifiedRectangle lhs, ClassifiedRectangle rhs)
    {
        return ((lhs == null) ? (rhs == null) : lhs.Equals(rhs));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(ClassifiedRectangle other)
    {
        if (other == null)
            return false;

        // Calls Equals on this instance's rectangle and name, so a null name here throws. The
        // score uses float.Equals, so NaN matches NaN.
        bool __result0 = ((m_rectangle.Equals(other.m_rectangle) && m_className.Equals(other.m_className)) && m_score.Equals(other.m_score));
        GC.KeepAlive(this);
    
        return __result0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        Type t = obj.GetType();
        // Exact runtime type match, so a subclass instance never equals a ClassifiedRectangle.
        if (GetType() != t)
        {
            GC.KeepAlive(this);
            return false;
        }

        return Equals((ClassifiedRectangle) obj);
    }

    public override int GetHashCode()
    {
        int __hashResult0 = (m_className.GetHashCode() ^ m_rectangle.GetHashCode());
        int __result0 = (m_score.GetHashCode() ^ __hashResult0);
        GC.KeepAlive(this);
    
        return __result0;
    }

    public string ClassName { set { m_className = value; } }

    public Rectangle2D Rectangle { set { m_rectangle = value; } }

    public float Score { set { m_score = value; } }

    [SpecialName]
    public void op_Assign(ClassifiedRectangle rhs)
    {
        // Strings are immutable, so the shared name reference cannot change through rhs; a null
        // rhs throws NullReferenceException.
        m_rectangle = rhs.m_rectangle;
        m_className = rhs.m_className;
        m_score = rhs.m_score;
    }

    Rectangle2D m_rectangle;
    string m_className;
    float m_score;
}
}
