/*
 * Wraps a native object reached through the base class's pointer. Equality and assignment are
 * passed to Module1 helpers, and each of these methods first calls AssertDisposed, so use after
 * Dispose throws. Dispose(true) releases the base before the held Region, and nested finally
 * blocks make sure the Region is disposed even if the base throws.
 */
namespace BravaRex
{
using System;
using System.Diagnostics;   // DebuggerDisplay
using System.Runtime.CompilerServices;   // SpecialName
using System.Runtime.ExceptionServices;  // HandleProcessCorruptedStateExceptions
using System.Runtime.InteropServices;   // Marshal

[DebuggerDisplay("Character={Character}, Valid={Valid}")]
public partial class CharacterSample : SampleBase
{
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(CharacterSample lhs, CharacterSample rhs)
    {
        // Two nulls compare equal, and a null left side against a non-null right side gives false;
        // otherwise the instance Equals decides.
        return ((lhs == null) ? (rhs == null) : lhs.Equals(rhs));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(CharacterSample other)
    {
        AssertDisposed();
        if (other == null)
            return false;

        unsafe
        {
            // The native helper compares the two pointed-to objects. The KeepAlive calls keep both
            // wrappers reachable until it returns, so neither finalizer can free a pointer
            // mid-call.
            bool __result0 = Module1.adg(GetNativeRef(), other.GetNativeRef());
            GC.KeepAlive(this);
            GC.KeepAlive(other);
    
            GC.KeepAlive(this);
            return __result0;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        AssertDisposed();
        if (obj == null)
            return false;

        Type t = obj.GetType();
        if (GetType() != t)
        {
            GC.KeepAlive(this);
            return false;
        }

        return Equals((CharacterSample) obj);
    }

    [SpecialName]
    public void op_Assign(CharacterSample rhs)
    {
        AssertDisposed();
        unsafe
        {
            // An owning source has its native contents copied into this object's native object; a
            // non-owning source's pointer is shared instead, and this wrapper is marked as not
            // owning it.
            if (rhs.IsDataOwner)
            {
                Module1.acz(GetNativeRef(), rhs.GetNativeRef());
            }
            else
            {
                SetPtr(rhs.GetNativePtr(), false);
            }
            GC.KeepAlive(this);
        }
    }

    public void Refresh()
    {
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            try
            {
    
            }
            finally
            {
                try
                {
                    base.Dispose(true);
                }
                finally
                {
                    m_sample?.Dispose();
                }
            }
        }
        else
        {
            base.Dispose(false);
        }
    }

    readonly Region m_sample;
}
}
