using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
namespace BravaRex
{
    internal partial class NativeArrayEnumerator : IEnumerator<Point2D>, System.Collections.IEnumerator
    {
        /// <summary>
        /// Runs the same release as Dispose, since only unmanaged state is involved.
        /// </summary>
        ~NativeArrayEnumerator()
        {
            DisposeUnmanagedOnly();
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeUnmanagedOnly();
            }
            else
            {
                DisposeUnmanagedOnly();
            }
        }
        /// <summary>
        /// Suppressing finalization after release avoids a second pass.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
