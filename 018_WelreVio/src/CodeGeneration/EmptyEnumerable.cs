/*
 * Provides a shared empty sequence of T whose single enumerator always reports no elements.
 */
using System.Collections;
using System.Collections.Generic;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Implementes immutable empty enumarable collection (e.g. empty list).
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class EmptyEnumerable<T> : IEnumerable<T>
    {
        private readonly EmptyEnumerator<T> enumerator = new EmptyEnumerator<T>();
        private EmptyEnumerable() { }
        /// <summary>
        /// The constructor is private, so Instance is the only object per T; sharing one enumerator
        /// works because it keeps no position.
        /// </summary>
        public static readonly EmptyEnumerable<T> Instance = new EmptyEnumerable<T>();

        public IEnumerator<T> GetEnumerator()
        {
            return enumerator;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return enumerator;
        }
    }
}
