/*
 * Static factories for NullableRef<T> and, for IDisposable types, SafeNullableRef<T>; each
 * overload calls the matching constructor.
 */
using System;

namespace BravaRex
{
    public class Nullable
    {
        public static NullableRef<T> Create<T>()
            where T : class
        {
            return new NullableRef<T>();
        }

        /// <summary>
        /// The argument lets the compiler infer T, while the parameterless overload needs T written
        /// out.
        /// </summary>
        public static NullableRef<T> Create<T>(T t)
            where T : class
        {
            return new NullableRef<T>(t);
        }

        public static SafeNullableRef<T> CreateSafe<T>()
            where T : class, IDisposable
        {
            return new SafeNullableRef<T>();
        }

        public static SafeNullableRef<T> CreateSafe<T>(T t)
            where T : class, IDisposable
        {
            return new SafeNullableRef<T>(t);
        }
    }
}
