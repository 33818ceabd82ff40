/*
 * Ties a native handle, held through NativeHandleOwnerBase, to a FittingMap field. Dispose(true)
 * releases the base's pointer first and then disposes the FittingMap; the finally blocks make the
 * second step run even if the first throws. The finalizer path releases only the base.
 */
namespace BravaRex
{
using System.Runtime.ExceptionServices;  // HandleProcessCorruptedStateExceptions
using System.Runtime.InteropServices;   // Marshal

public partial class CircleFittingMap : NativeHandleOwnerBase
{
    public void Reset() { }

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
                    m_fittingMap?.Dispose();
                }
            }
        }
        else
        {
            base.Dispose(false);
        }
    }

    readonly FittingMap m_fittingMap;
}
}
