using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

#pragma warning disable 1591
namespace BravaRex.Serialization
{
    public partial class Serializer
    {
        /// <summary>
        /// This method builds a readable name for a type. Primitives map to fixed names,
        /// collections append "Array" and optionals append "*". For example, int[] gives
        /// "IntegerArray", List&lt;float&gt; gives "RealArray", a nullable double gives "Double*"
        /// and IList&lt;int[]&gt; gives "IntegerArrayArray".
        /// </summary>
        internal static string GetDataTypeName(Type type)
        {
            if (typeof(int).Equals(type)) return "Integer";
            if (typeof(float).Equals(type)) return "Real";
            if (typeof(long).Equals(type)) return "Long";
            if (typeof(double).Equals(type)) return "Double";
            if (typeof(bool).Equals(type)) return "Bool";

            var kind = GetTypeKind(type);
            switch (kind)
            {
                case TypeKind.Array:
                    var t = "Array";
                    // Arrays take their element type and generic lists take their first type
                    // argument. Nesting recurses, so names stack from the inside out.
                    var nt = type.IsArray ? GetDataTypeName(type.GetElementType()) : GetDataTypeName(type.GetGenericArguments()[0]);
                    return nt + t;
                case TypeKind.Optional:
                    var o = "*";
                    return GetDataTypeName(type.GetGenericArguments()[0]) + o;
                default:
                    // Other types fall back to the plain CLR name, without namespace or generic
                    // arguments.
                    return type.Name;
            }
        }

        /// <summary>
        /// This method reads one value of the given type from the native reader and recurses into
        /// optionals and collections. When value is non-null it is updated in place where possible,
        /// so existing objects and collections are reused.
        /// </summary>
        private unsafe static void ReadInternal(MethodInfo readMethod, NativeInterop.BinaryReader* reader, Type type, ref object value)
        {
            // reads the datatype from the reader ...
            object elementValue = null;
            object item = null;
            // The kind decides the record layout. Simple values are read by readMethod, optionals
            // start with a flag, and collections start with a count.
            TypeKind kind = GetTypeKind(type);

            switch (kind)
            {
                case TypeKind.Simple:
                    {
                        var args = new object[2];
                        args[0] = new IntPtr(reader);
                        // An enum is seeded with a boxed 0 instead of a created instance, and the
                        // read method supplies the actual value.
                        if (type.IsEnum) args[1] = 0;
                        else args[1] = value ?? CreateInstance(type);
                        // Reflection writes ref and out results back into the argument array, so
                        // the loaded value is taken from args[1] after the call, not from the
                        // original local.
                        readMethod.Invoke(null, args);
                        value = args[1];
                        break;
                    }
                case TypeKind.Optional:
                    {
                        // An optional record starts with a 32-bit flag. Any nonzero value means a
                        // value follows, and zero means the record ends here.
                        bool hasValue = Module1.ReadInt32((NativeInterop.NativeRecord16K*)reader) != 0;
                        if (hasValue)
                        {
                            item = null;
                            // Value-type optionals cannot be changed in place, so the loaded item
                            // is wrapped in a new instance that replaces the old value.
                            if (type.IsValueType)
                            {
                                // item is null before this read, so a reference-type payload is
                                // always created fresh, not read into an existing object.
                                ReadInternal(readMethod, reader, type.GetGenericArguments()[0], ref item);
                                value = CreateInstance(type, item);
                            }
                            else
                            {
                                ReadInternal(readMethod, reader, type.GetGenericArguments()[0], ref item);
                                if (value != null)
                                {
                                    // An existing reference optional is refilled through
                                    // Reset(item) so callers holding that object see the loaded
                                    // value. The lookup matches the single parameter of the
                                    // element type.
                                    var resetMethod = type.GetMethod("Reset", BindingFlags.Public | BindingFlags.Instance, null, new[] { type.GetGenericArguments()[0] }, null);
                                    resetMethod.Invoke(value, new[] { item });
                                }
                                else
                                    value = CreateInstance(type, item);
                            }
                        }
                        else
                        {
                            // When no value is stored, an existing reference optional is cleared
                            // with Reset() so its identity is kept. In every other case a fresh
                            // empty instance is created. For Nullable<T>, Activator yields a boxed
                            // empty nullable, which is null.
                            if (!type.IsValueType && value != null)
                            {
                                var resetMethod = type.GetMethod("Reset", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
                                resetMethod.Invoke(value, null);
                            }
                            else
                                value = CreateInstance(type);
                        }

                    }
                    break;
                case TypeKind.Array:
                    {
                        // prepare array ...
                        var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                        var prop = Module1.GetCollectionCountProperty(type);

                        // Only collections with a count property can be resized and filled, so
                        // anything else is rejected before any data is read.
                        if (prop == null) throw new NotSupportedException();

                        // A null target counts as empty, so every loaded element goes through
                        // allocation or the append branch.
                        int curCount = value == null ? 0 : (int)prop.GetValue(value, null);
                        // The element count is read from the stream only after the current count
                        // is taken. It is the first value of an array record, so it must be read
                        // before any element.
                        int count = Module1.ReadInt32((NativeInterop.NativeRecord16K*)reader);
                        object[] args = new object[1];

                        // allocate if necessary
                        if (value == null)
                        {
                            if (type.IsArray)
                            {
                                value = CreateInstance(type, count);
                                // With curCount equal to count, the read loop fills every slot of
                                // the new array and the append branch below never runs.
                                curCount = count;
                                // A freshly created array already has exactly the loaded length,
                                // so the fixed-length check and the removal step are skipped and
                                // reading starts at once.
                                goto READ_SEQUENCE;
                            }
                            else value = CreateInstance(type);
                        }


                        // check count of fixed size data ...
                        if (curCount != count && ((value != null && value.GetType().IsArray) || type.IsArray))
                            throw new ArgumentException("The passed array has fixed length and the length is different than loaded element count.");

                        // peform resize preprocessing
                        if (curCount > count)
                        {
                            // either we need to remove ...
                            var rMethod = type.GetMethod("RemoveAt", BindingFlags.Public | BindingFlags.Instance, null, new[] { typeof(int) }, null);
                            // Elements are removed from the end so the remaining indices never
                            // shift while removing. For example, curCount 5 and count 3 removes
                            // index 4, then index 3.
                            for (int i = curCount; i > count; i--)
                            {
                                args[0] = i - 1;
                                rMethod.Invoke(value, args);
                            }

                            // From here on, curCount is the number of existing slots to overwrite.
                            // Any surplus in the stream is added by the append branch.
                            curCount = count;
                        }


                    READ_SEQUENCE:

                        // get indexer ...
                        var indexer = (type.IsInterface ? type : type.GetInterface("IList`1")).GetProperty("Item", BindingFlags.Public | BindingFlags.Instance, null, elementType, new[] { typeof(int) }, null);

                        // read changable elements ...
                        if (elementType.IsValueType)
                        {
                            // One boxed value-type instance serves as the read target for every
                            // element. The indexer setter copies it into each slot, so reusing it
                            // does not alias the elements.
                            elementValue = CreateInstance(elementType);

                            for (int i = 0; i < curCount; i++)
                            {
                                args[0] = i;
                                ReadInternal(readMethod, reader, elementType, ref elementValue);
                                indexer.SetValue(value, elementValue, args);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < curCount; i++)
                            {
                                args[0] = i;
                                // A reference-type element is read into the object already in the
                                // slot, so an existing instance keeps its identity.
                                elementValue = indexer.GetValue(value, args); // either array (fixed size) or list
                                bool isNull = elementValue == null;

                                ReadInternal(readMethod, reader, elementType, ref elementValue);

                                // The result is stored back only when the slot was null, because
                                // only then did the read create a new instance that the collection
                                // does not yet hold.
                                if (isNull)
                                    indexer.SetValue(value, elementValue, args);
                            }
                        }
                        // append new elements
                        if (curCount < count)
                        {

                            // Add is looked up on the runtime type, because the declared type may
                            // be an interface and the concrete collection can be a list created by
                            // CreateInstance.
                            var addMethod = value.GetType().GetMethod("Add", BindingFlags.Public | BindingFlags.Instance, null, new[] { elementType }, null);
                            args = new object[1];


                            // Each appended element starts from null, so the recursive read
                            // creates its own instance. For example, curCount 2 and count 5 reads
                            // and adds three elements in stream order.
                            for (int i = count - curCount; i > 0; i--)
                            {
                                // Resetting to null matters here. If the previous element were
                                // left in place, a reference-type read would fill that same object
                                // again and the same object would be added repeatedly.
                                elementValue = null;
                                ReadInternal(readMethod, reader, elementType, ref elementValue);
                                args[0] = elementValue;
                                addMethod.Invoke(value, args);
                            }
                        }

                        break;
                    }
                // TypeKind has no other members produced by GetTypeKind, so reaching this case
                // means an unexpected kind.
                default: throw new NotSupportedException();
            }
        }

        /// <summary>
        /// This method strips arrays and generic wrappers down to the innermost type, following
        /// only the first generic argument. For example, List&lt;int[]&gt; gives int. A null type
        /// throws.
        /// </summary>
        private static Type GetRootType(Type type)
        {
            if (type == null) throw new ArgumentNullException("type");
            if (type.IsArray) return GetRootType(type.GetElementType());
            if (type.IsGenericType) return GetRootType(type.GetGenericArguments()[0]);
            return type;
        }

        /// <summary>
        /// This method classifies a type as a collection, an optional or a simple value. The
        /// collection test comes first, so a generic type that matches both is treated as a
        /// collection.
        /// </summary>
        private static TypeKind GetTypeKind(Type type)
        {
            if (type.IsGenericType)
            {
                // A type counts as a collection when it is IList<T> itself or implements it.
                // Matching is by name, so any interface named IList`1 qualifies.
                if (type.IsInterface && type.Name.Equals("IList`1") || type.GetInterface("IList`1") != null) return TypeKind.Array;
                // Nullable<T> is included by name so value-type optionals follow the same
                // flag-then-value layout as INullable<T> implementations.
                if (type.IsInterface && type.Name.Equals("INullable`1") || type.GetInterface("INullable`1") != null || type.Name.Equals("Nullable`1")) return TypeKind.Optional;
            }

            // Non-generic types are simple unless they are arrays. A generic type that matches
            // neither rule is also simple.
            return type.IsArray ? TypeKind.Array : TypeKind.Simple;
        }

        /// <summary>
        /// This method creates an instance for reading. It handles sized arrays, maps the list and
        /// optional interfaces to concrete types, and passes any other type and arguments to
        /// Activator.
        /// </summary>
        private static object CreateInstance(Type type, params object[] args)
        {
            // handle array creation ...
            if (type.IsArray)
            {
                // A single int argument is taken as the array length. For example, (int[], 4)
                // creates a zero-filled array of 4 elements.
                if (args.Length == 1 && args[0].GetType().Equals(typeof(int))) return Array.CreateInstance(type.GetElementType(), (int)args[0]);

                return Activator.CreateInstance(type, args);
            }

            // handle list/optional instantiation ...
            if (type.IsInterface && type.IsGenericType)
            {
                // can be IList<> or INullable<>
                var elementType = type.GetGenericArguments()[0];
                // The element type decides the concrete type. Elements that implement IDisposable
                // get the Safe variants, while others get plain List<T> or NullableRef<T>.
                bool disposable = elementType.GetInterface("IDisposable") != null;

                // Interface names are compared through the open generic name, so IList<T> with any
                // T matches.
                if (type.Name.Equals(typeof(IList<int>).Name))
                {
                    if (disposable)
                    {
                        var safeGenericType = typeof(SafeList<IDisposable>).GetGenericTypeDefinition();
                        return Activator.CreateInstance(safeGenericType.MakeGenericType(elementType), args);
                    }
                    else
                    {
                        var genericType = typeof(List<int>).GetGenericTypeDefinition();
                        return Activator.CreateInstance(genericType.MakeGenericType(elementType), args);
                    }
                }

                // The args are forwarded unchanged, so a single item argument constructs an
                // optional that already holds the value.
                if (type.Name.Equals(typeof(INullable<int>).Name))
                {
                    if (disposable)
                    {
                        var safeGenericType = typeof(SafeNullableRef<IDisposable>).GetGenericTypeDefinition();
                        return Activator.CreateInstance(safeGenericType.MakeGenericType(elementType), args);
                    }
                    else
                    {
                        var genericType = typeof(NullableRef<object>).GetGenericTypeDefinition();
                        return Activator.CreateInstance(genericType.MakeGenericType(elementType), args);
                    }
                }
            }

            // Classes, structs and Nullable<T> are created by Activator with the given constructor
            // arguments. With no arguments, a nullable type yields null.
            return Activator.CreateInstance(type, args);
        }

        /// <summary>
        /// Save serializable object of specified type to file.
        /// </summary>
        /// <typeparam name="T">Type of value to be saved. Must be supported.</typeparam>
        /// <param name="filePath">Path to file where the value shall be written.</param>
        /// <param name="value">Value that will be written to file.</param>
        public static void Save<T>(string filePath, T value)
        {
            // The shorter overload forwards to the three-argument Save with the fixed value 2u.
            Save<T>(filePath, value, 2u);
        }
        /// <summary>
        /// Load serializable object of specified type from file.
        /// </summary>
        /// <typeparam name="T">Type of value to be loaded. Must be supported.</typeparam>
        /// <param name="filePath">Path to the file containing the value to be loaded.</param>
        /// <returns>Object loaded from specified file.</returns>
        public static T Load<T>(string filePath)
        {
            // A null path is reported separately from a blank one, so callers get
            // ArgumentNullException instead of ArgumentException.
            if (filePath == null) throw new ArgumentNullException("filePath");
            if (string.IsNullOrWhiteSpace(filePath)) throw new ArgumentException("filePath cannot be an empty string.");
            // The read starts from default(T), so a reference-type result is created by the reader
            // rather than filled in place.
            T result = default(T);

            // The file is checked before reading, so a missing file is reported as
            // FileNotFoundException naming the requested type.
            if (!File.Exists(filePath)) throw new FileNotFoundException("Cannot load a " + typeof(T).Name, filePath);

            ReadInternal(filePath, ref result);
            return result;
        }

        /// <summary>
        /// This overload loads into an existing list. The list is resized to the stored count and
        /// existing elements are reused where possible.
        /// </summary>
        public static void Load<T>(string filePath, IList<T> value)
        {
            if (filePath == null) throw new ArgumentNullException("filePath");
            if (string.IsNullOrWhiteSpace(filePath)) throw new ArgumentException("filePath cannot be an empty string.");
            if (!File.Exists(filePath)) throw new FileNotFoundException("Cannot load a " + typeof(T).Name, filePath);
            // The target is checked after the file checks, so a missing file is reported even when
            // value is also null.
            if (value == null) throw new ArgumentNullException("value");

            ReadInternal(filePath, ref value);
        }

        /// <summary>
        /// This overload loads into an existing optional. It is refilled through its Reset methods,
        /// so the caller's reference stays valid.
        /// </summary>
        public static void Load<T>(string filePath, INullable<T> value)
        {
            if (filePath == null) throw new ArgumentNullException("filePath");
            if (string.IsNullOrWhiteSpace(filePath)) throw new ArgumentException("filePath cannot be an empty string.");
            if (!File.Exists(filePath)) throw new FileNotFoundException("Cannot load a " + typeof(T).Name, filePath);
            if (value == null) throw new ArgumentNullException("value");

            ReadInternal(filePath, ref value);
        }

        /// <summary>
        /// This overload fills an existing disposable object in place. It cannot be used to create
        /// a new one, so null is rejected.
        /// </summary>
        public static void Load<T>(string filePath, T value) where T : class, IDisposable
        {
            if (filePath == null) throw new ArgumentNullException("filePath");
            if (string.IsNullOrWhiteSpace(filePath)) throw new ArgumentException("filePath cannot be an empty string.");
            if (!File.Exists(filePath)) throw new FileNotFoundException("Cannot load a " + typeof(T).Name, filePath);
            if (value == null) throw new ArgumentNullException("value");

            ReadInternal(filePath, ref value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, WeaverModelId value)
        {
            // The two-argument stream overloads always request a deep copy.
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, WeaverModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteWeaverModelId(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, WeaverModelId value)
        {
            // The raw writer pointer must refer to a native binary writer, because it is cast
            // without any check.
            Module1.WriteWeaverModelId((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, Vector3D value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, Vector3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteVector3D(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Vector3D value)
        {
            Module1.WriteVector3D((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, Vector2D value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, Vector2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteVector2D(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Vector2D value)
        {
            Module1.WriteVector2D((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, ValueLimits_f64 value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, ValueLimits_f64 value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteValueLimitsF64(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ValueLimits_f64 value)
        {
            Module1.WriteValueLimitsF64((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, ValueLimits value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, ValueLimits value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteValueLimits(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ValueLimits value)
        {
            Module1.WriteValueLimits((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, TranslationLimits3D value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, TranslationLimits3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteTranslationLimits3D(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, TranslationLimits3D value)
        {
            Module1.WriteTranslationLimits3D((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, TransformLimits3D value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, TransformLimits3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteTransformLimits3D(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, TransformLimits3D value)
        {
            Module1.WriteTransformLimits3D((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, ThresholdParams value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, ThresholdParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteThresholdParams(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, ThresholdParams value)
        {
            Module1.WriteThresholdParams((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, TextThresholdingMethod value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, TextThresholdingMethod value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteTextThresholdingMethod(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, TextThresholdingMethod value)
        {
            Module1.WriteTextThresholdingMethod((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, TextSegmentationMethod value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, TextSegmentationMethod value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteTextSegmentationMethod(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, TextSegmentationMethod value)
        {
            Module1.WriteTextSegmentationMethod((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, TextSegmentation value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, TextSegmentation value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteTextSegmentation(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, TextSegmentation value)
        {
            Module1.WriteTextSegmentation((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, TexemModel value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, TexemModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteTexemModel(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, TexemModel value)
        {
            Module1.WriteTexemModel((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, TensorFormat value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, TensorFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteTensorFormat(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, TensorFormat value)
        {
            Module1.WriteTensorFormat((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, Tensor value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, Tensor value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteTensor(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Tensor value)
        {
            Module1.WriteTensor((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, TelecentricCameraModel value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, TelecentricCameraModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteTelecentricCameraModel(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, TelecentricCameraModel value)
        {
            Module1.WriteTelecentricCameraModel((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, TelecentricCameraBasicParams value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, TelecentricCameraBasicParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteTelecentricCameraBasicParams(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, TelecentricCameraBasicParams value)
        {
            Module1.WriteTelecentricCameraBasicParams((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, SvmModel value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, SvmModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteSvmModel(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SvmModel value)
        {
            Module1.WriteSvmModel((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, SurfaceStripe1D value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, SurfaceStripe1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteSurfaceStripe1D(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SurfaceStripe1D value)
        {
            Module1.WriteSurfaceStripe1D((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, SurfaceRidge1D value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, SurfaceRidge1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteSurfaceRidge1D(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SurfaceRidge1D value)
        {
            Module1.WriteSurfaceRidge1D((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, SurfaceLocalExtremaVerification value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, SurfaceLocalExtremaVerification value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteSurfaceLocalExtremaVerification(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SurfaceLocalExtremaVerification value)
        {
            Module1.WriteSurfaceLocalExtremaVerification((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, SurfaceFormat value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, SurfaceFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteSurfaceFormat(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SurfaceFormat value)
        {
            Module1.WriteSurfaceFormat((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, SurfaceExtremum value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, SurfaceExtremum value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteSurfaceExtremum(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SurfaceExtremum value)
        {
            Module1.WriteSurfaceExtremum((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, SurfaceEdge1D value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, SurfaceEdge1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteSurfaceEdge1D(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SurfaceEdge1D value)
        {
            Module1.WriteSurfaceEdge1D((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, SurfaceCoordinatesFormat value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, SurfaceCoordinatesFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteSurfaceCoordinatesFormat(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, SurfaceCoordinatesFormat value)
        {
            Module1.WriteSurfaceCoordinatesFormat((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, Surface value)
        {
            Write(stream, value, true);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(Stream stream, Surface value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            Module1.WriteSurface(stream, value, deepCopy);
        }/// <summary>
         /// Write serializable object to specified stream.
         /// </summary>
         /// <param name="writer">Target writer.</param>
         /// <param name="value">Value to be written.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static unsafe void Write(void* writer, Surface value)
        {
            Module1.WriteSurface((NativeInterop.BinaryWriter*)writer, value);
        }

        /// <summary>
        /// Write serializable object to specified stream.
        /// </summary>
        /// <param name="stream">Target stream.</param>
        /// <param name="value">Value to be written.</param>
        public static void Write(Stream stream, StripeScanParams3D value)
        {
            Write(stream, value, true);
        }
    }
}
#pragma warning restore 1591
