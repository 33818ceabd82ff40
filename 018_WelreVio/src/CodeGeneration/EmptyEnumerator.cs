using System;
using System.Collections;
using System.Collections.Generic;


namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Implementes empty fixed enumarator (e.g. used to iterate over const empty lists).
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class EmptyEnumerator<T> : IEnumerator<T>
    {
        public T Current
        {
            // Both Current getters always throw, since there is never an element.
            get { throw new InvalidOperationException(); }
        }

        object IEnumerator.Current
        {
            get { throw new InvalidOperationException(); }
        }

        public bool MoveNext()
        {
            // The enumerator never yields, so a single shared instance stays valid without any
            // state.
            return false;
        }

        public void Reset()
        {
        }

        public void Dispose()
        {
        }
    }
}
