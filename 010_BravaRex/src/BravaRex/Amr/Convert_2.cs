using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaRex.Amr
{
    public partial class Convert
    {
        /// <summary>
        /// Converts a line as found in native BravaRex routines to the managed Line2D datatype.
        /// </summary>
        ///
        /// <param name="data">The line in two-dimensional space.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <returns>The converted data.</returns>
        public static Line2D ToLine2D(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The reader reads the memory at data for the whole call, so the pointer must stay
            // valid until this method returns. The using block disposes the reader even when the
            // conversion throws. deepCopy true selects BinaryMode.DeepCopy and false selects
            // BinaryMode.ReadOnly; no other mode can be reached from here. No block size is known
            // on this side, so int.MaxValue, the largest int, is passed instead of a size taken
            // from the data.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                return global::NativeConversion.ConvertToLine2D(reader);
        }

        /// <summary>
        /// Converts a line as found in native BravaRex routines to the managed Line2D datatype.
        /// </summary>
        ///
        /// <param name="data">The line in two-dimensional space.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static Line2D ToLine2D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // No reader is built for a byte array. The array and the flag go on to
            // NativeConversion unchanged, so the choice between copying and using the data in
            // place is made there. deepCopy is marshalled as a single byte (UnmanagedType.U1).
            return global::NativeConversion.ConvertToLine2D(data, deepCopy);
        }

        /// <summary>
        /// Converts a line as found in native BravaRex routines to the managed Line2D datatype.
        /// </summary>
        ///
        /// <param name="data">The line in two-dimensional space.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static Line2D ToLine2D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // A native data block needs no reader on this side either. The deepCopy flag is handed
            // on as given, and the conversion decides from it whether the block is copied or used
            // in place.
            return global::NativeConversion.ConvertToLine2D(data, deepCopy);
        }

        /// <summary>
        /// Converts a line as found in native BravaRex routines to the managed Line2D datatype.
        /// </summary>
        ///
        /// <param name="data">The line in two-dimensional space.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLine2DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Line2D> collection)
        {
            // collection is passed on as given. This method does not create or clear it; the
            // converted lines are put into it by the call below. The flag still has to be passed
            // because no reader carries it here.
            global::NativeConversion.ConvertToLine2DList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a line as found in native BravaRex routines to the managed Line2D datatype.
        /// </summary>
        ///
        /// <param name="data">The line in two-dimensional space.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLine2DList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Line2D> collection)
        {
            // The reader form of the list conversion takes no deepCopy argument, because the
            // choice already sits in the reader's mode, DeepCopy or ReadOnly. The reader is
            // disposed after the list conversion returns or throws, so data must stay valid until
            // then.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                global::NativeConversion.ConvertToLine2DList(reader, collection);
        }

        /// <summary>
        /// Converts a line as found in native BravaRex routines to the managed Line2D datatype.
        /// </summary>
        ///
        /// <param name="data">The line in two-dimensional space.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLine2DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Line2D> collection)
        {
            // The byte-array list form passes the flag and the target collection straight through.
            // A null collection is not checked here.
            global::NativeConversion.ConvertToLine2DList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a line as found in native BravaRex routines to the managed Line3D datatype.
        /// </summary>
        ///
        /// <param name="data">The line in three-dimensional space.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <returns>The converted data.</returns>
        public static Line3D ToLine3D(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Same pattern as the two-dimensional line: the mode comes from deepCopy, int.MaxValue
            // stands in for an unknown block size, and the pointer must stay valid until the
            // reader is disposed.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                return global::NativeConversion.ConvertToLine3D(reader);
        }

        /// <summary>
        /// Converts a line as found in native BravaRex routines to the managed Line3D datatype.
        /// </summary>
        ///
        /// <param name="data">The line in three-dimensional space.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static Line3D ToLine3D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The byte array and the flag are handed on unchanged. Any copying happens inside
            // NativeConversion, not in this method.
            return global::NativeConversion.ConvertToLine3D(data, deepCopy);
        }

        /// <summary>
        /// Converts a line as found in native BravaRex routines to the managed Line3D datatype.
        /// </summary>
        ///
        /// <param name="data">The line in three-dimensional space.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static Line3D ToLine3D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The native data block is passed through with the flag, and no reader is created on
            // the managed side.
            return global::NativeConversion.ConvertToLine3D(data, deepCopy);
        }

        /// <summary>
        /// Converts a line as found in native BravaRex routines to the managed Line3D datatype.
        /// </summary>
        ///
        /// <param name="data">The line in three-dimensional space.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLine3DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Line3D> collection)
        {
            // The converted three-dimensional lines are put into collection by this call. Whatever
            // the collection already holds is not touched by this method.
            global::NativeConversion.ConvertToLine3DList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a line as found in native BravaRex routines to the managed Line3D datatype.
        /// </summary>
        ///
        /// <param name="data">The line in three-dimensional space.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLine3DList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Line3D> collection)
        {
            // The mode chosen here replaces the deepCopy argument that the Data and byte[] list
            // forms pass explicitly. The reader is disposed once the list conversion returns or
            // throws.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                global::NativeConversion.ConvertToLine3DList(reader, collection);
        }

        /// <summary>
        /// Converts a line as found in native BravaRex routines to the managed Line3D datatype.
        /// </summary>
        ///
        /// <param name="data">The line in three-dimensional space.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLine3DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Line3D> collection)
        {
            // Only the byte array, the flag and the target collection are passed on. No validation
            // happens at this level.
            global::NativeConversion.ConvertToLine3DList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a linear function as found in native BravaRex routines to the managed LinearFunction datatype.
        /// </summary>
        ///
        /// <param name="data">The linear function.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <returns>The converted data.</returns>
        public static LinearFunction ToLinearFunction(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // deepCopy picks DeepCopy or ReadOnly for the reader. With ReadOnly the memory at data
            // is read as it stands, so it must stay valid until the using block ends.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                return global::NativeConversion.ConvertToLinearFunction(reader);
        }

        /// <summary>
        /// Converts a linear function as found in native BravaRex routines to the managed LinearFunction datatype.
        /// </summary>
        ///
        /// <param name="data">The linear function.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LinearFunction ToLinearFunction(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The flag travels with the byte array, so copy or in-place use is decided by the
            // conversion routine.
            return global::NativeConversion.ConvertToLinearFunction(data, deepCopy);
        }

        /// <summary>
        /// Converts a linear function as found in native BravaRex routines to the managed LinearFunction datatype.
        /// </summary>
        ///
        /// <param name="data">The linear function.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LinearFunction ToLinearFunction(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The data block is forwarded together with the flag. This method does no conversion
            // of its own.
            return global::NativeConversion.ConvertToLinearFunction(data, deepCopy);
        }

        /// <summary>
        /// Converts a linear function as found in native BravaRex routines to the managed LinearFunction datatype.
        /// </summary>
        ///
        /// <param name="data">The linear function.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLinearFunctionList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LinearFunction> collection)
        {
            // collection receives the converted linear functions. This method neither allocates
            // nor empties it.
            global::NativeConversion.ConvertToLinearFunctionList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a linear function as found in native BravaRex routines to the managed LinearFunction datatype.
        /// </summary>
        ///
        /// <param name="data">The linear function.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLinearFunctionList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LinearFunction> collection)
        {
            // The list conversion reads from the reader alone. Its mode carries the deepCopy
            // choice, and disposal follows when the call returns or throws.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                global::NativeConversion.ConvertToLinearFunctionList(reader, collection);
        }

        /// <summary>
        /// Converts a linear function as found in native BravaRex routines to the managed LinearFunction datatype.
        /// </summary>
        ///
        /// <param name="data">The linear function.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLinearFunctionList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LinearFunction> collection)
        {
            // The byte array, the flag and the collection are forwarded as they are.
            global::NativeConversion.ConvertToLinearFunctionList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a LineScanCameraBasicParams as found in native BravaRex routines to the managed
        /// LineScanCameraBasicParams datatype.
        /// </summary>
        ///
        /// <param name="data">The line scan camera basic parameters.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <returns>The converted data.</returns>
        public static LineScanCameraBasicParams ToLineScanCameraBasicParams(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The reader mode follows deepCopy. The block size is not known here, so int.MaxValue
            // is given instead of a value read from the data. The pointer must remain valid until
            // the reader is disposed.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                return global::NativeConversion.ConvertToLineScanCameraBasicParams(reader);
        }

        /// <summary>
        /// Converts a LineScanCameraBasicParams as found in native BravaRex routines to the managed
        /// LineScanCameraBasicParams datatype.
        /// </summary>
        ///
        /// <param name="data">The line scan camera basic parameters.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LineScanCameraBasicParams ToLineScanCameraBasicParams(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The byte array and the flag are passed unchanged, and the copying decision lies with
            // the conversion routine.
            return global::NativeConversion.ConvertToLineScanCameraBasicParams(data, deepCopy);
        }

        /// <summary>
        /// Converts a LineScanCameraBasicParams as found in native BravaRex routines to the managed
        /// LineScanCameraBasicParams datatype.
        /// </summary>
        ///
        /// <param name="data">The line scan camera basic parameters.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LineScanCameraBasicParams ToLineScanCameraBasicParams(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The native data block is handed on with the flag. No reader is involved for this
            // overload.
            return global::NativeConversion.ConvertToLineScanCameraBasicParams(data, deepCopy);
        }

        /// <summary>
        /// Converts a LineScanCameraBasicParams as found in native BravaRex routines to the managed
        /// LineScanCameraBasicParams datatype.
        /// </summary>
        ///
        /// <param name="data">The line scan camera basic parameters.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLineScanCameraBasicParamsList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LineScanCameraBasicParams> collection)
        {
            // The converted basic parameter sets are put into collection. This method does not
            // create or clear it.
            global::NativeConversion.ConvertToLineScanCameraBasicParamsList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a LineScanCameraBasicParams as found in native BravaRex routines to the managed
        /// LineScanCameraBasicParams datatype.
        /// </summary>
        ///
        /// <param name="data">The line scan camera basic parameters.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLineScanCameraBasicParamsList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LineScanCameraBasicParams> collection)
        {
            // No separate deepCopy argument reaches the list conversion; the reader's mode holds
            // it. The reader is disposed after every call path, including an exception.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                global::NativeConversion.ConvertToLineScanCameraBasicParamsList(reader, collection);
        }

        /// <summary>
        /// Converts a LineScanCameraBasicParams as found in native BravaRex routines to the managed
        /// LineScanCameraBasicParams datatype.
        /// </summary>
        ///
        /// <param name="data">The line scan camera basic parameters.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLineScanCameraBasicParamsList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LineScanCameraBasicParams> collection)
        {
            // Forwards the array, the flag and the target collection without checks.
            global::NativeConversion.ConvertToLineScanCameraBasicParamsList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a LineScanCameraModel as found in native BravaRex routines to the managed LineScanCameraModel datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <returns>The converted data.</returns>
        public static LineScanCameraModel ToLineScanCameraModel(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // DeepCopy or ReadOnly is chosen from the flag. The using block ends the reader's life
            // when the conversion returns or throws, so data must stay valid until then.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                return global::NativeConversion.ConvertToLineScanCameraModel(reader);
        }

        /// <summary>
        /// Converts a LineScanCameraModel as found in native BravaRex routines to the managed LineScanCameraModel datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LineScanCameraModel ToLineScanCameraModel(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The array and the flag go on unchanged, and copying is left to the conversion
            // routine.
            return global::NativeConversion.ConvertToLineScanCameraModel(data, deepCopy);
        }

        /// <summary>
        /// Converts a LineScanCameraModel as found in native BravaRex routines to the managed LineScanCameraModel datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LineScanCameraModel ToLineScanCameraModel(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The data block is forwarded with the flag, and no reader is built on this side.
            return global::NativeConversion.ConvertToLineScanCameraModel(data, deepCopy);
        }

        /// <summary>
        /// Converts a LineScanCameraModel as found in native BravaRex routines to the managed LineScanCameraModel datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLineScanCameraModelList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LineScanCameraModel> collection)
        {
            // The converted camera models are put into collection. This method does not allocate
            // or empty it.
            global::NativeConversion.ConvertToLineScanCameraModelList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a LineScanCameraModel as found in native BravaRex routines to the managed LineScanCameraModel datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLineScanCameraModelList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LineScanCameraModel> collection)
        {
            // The mode set here stands in for the deepCopy argument that the other list overloads
            // pass. The reader is disposed when the call ends.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                global::NativeConversion.ConvertToLineScanCameraModelList(reader, collection);
        }

        /// <summary>
        /// Converts a LineScanCameraModel as found in native BravaRex routines to the managed LineScanCameraModel datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLineScanCameraModelList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LineScanCameraModel> collection)
        {
            // The byte array, the flag and the collection are passed straight through.
            global::NativeConversion.ConvertToLineScanCameraModelList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a local blindness as found in native BravaRex routines to the managed LocalBlindness datatype.
        /// </summary>
        ///
        /// <param name="data">The position and size of the local blindness.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <returns>The converted data.</returns>
        public static LocalBlindness ToLocalBlindness(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The reader mode follows deepCopy, and int.MaxValue stands in for the unknown block
            // size. The memory at data must stay valid until the using block ends.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                return global::NativeConversion.ConvertToLocalBlindness(reader);
        }

        /// <summary>
        /// Converts a local blindness as found in native BravaRex routines to the managed LocalBlindness datatype.
        /// </summary>
        ///
        /// <param name="data">The position and size of the local blindness.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LocalBlindness ToLocalBlindness(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The byte array and the flag are handed on unchanged. Copy or in-place use is decided
            // by the conversion routine.
            return global::NativeConversion.ConvertToLocalBlindness(data, deepCopy);
        }

        /// <summary>
        /// Converts a local blindness as found in native BravaRex routines to the managed LocalBlindness datatype.
        /// </summary>
        ///
        /// <param name="data">The position and size of the local blindness.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LocalBlindness ToLocalBlindness(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The native data block goes on with the flag, and this overload builds no reader.
            return global::NativeConversion.ConvertToLocalBlindness(data, deepCopy);
        }

        /// <summary>
        /// Converts a local blindness as found in native BravaRex routines to the managed LocalBlindness datatype.
        /// </summary>
        ///
        /// <param name="data">The position and size of the local blindness.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocalBlindnessList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocalBlindness> collection)
        {
            // The converted local blindness values are put into collection. This method neither
            // creates nor clears it.
            global::NativeConversion.ConvertToLocalBlindnessList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a local blindness as found in native BravaRex routines to the managed LocalBlindness datatype.
        /// </summary>
        ///
        /// <param name="data">The position and size of the local blindness.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocalBlindnessList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocalBlindness> collection)
        {
            // The reader carries the deepCopy choice in its mode, so only the reader and the
            // collection are passed on. The reader is disposed afterwards, even on an exception.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                global::NativeConversion.ConvertToLocalBlindnessList(reader, collection);
        }

        /// <summary>
        /// Converts a local blindness as found in native BravaRex routines to the managed LocalBlindness datatype.
        /// </summary>
        ///
        /// <param name="data">The position and size of the local blindness.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocalBlindnessList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocalBlindness> collection)
        {
            // Forwards the array, the flag and the collection without checks.
            global::NativeConversion.ConvertToLocalBlindnessList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a LocateObjectsModelId as found in native BravaRex routines to the managed LocateObjectsModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <returns>The converted data.</returns>
        public static LocateObjectsModelId ToLocateObjectsModelId(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The flag selects DeepCopy or ReadOnly. With ReadOnly the native memory is read in
            // place, so data must stay valid for the whole call.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                return global::NativeConversion.ConvertToLocateObjectsModelId(reader);
        }

        /// <summary>
        /// Converts a LocateObjectsModelId as found in native BravaRex routines to the managed LocateObjectsModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LocateObjectsModelId ToLocateObjectsModelId(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The array and the flag are passed on unchanged.
            return global::NativeConversion.ConvertToLocateObjectsModelId(data, deepCopy);
        }

        /// <summary>
        /// Converts a LocateObjectsModelId as found in native BravaRex routines to the managed LocateObjectsModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LocateObjectsModelId ToLocateObjectsModelId(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The data block and the flag are forwarded, and no reader is created on this side.
            return global::NativeConversion.ConvertToLocateObjectsModelId(data, deepCopy);
        }

        /// <summary>
        /// Converts a LocateObjectsModelId as found in native BravaRex routines to the managed LocateObjectsModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocateObjectsModelIdList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocateObjectsModelId> collection)
        {
            // The converted model ids are put into collection. This method does not allocate or
            // empty it.
            global::NativeConversion.ConvertToLocateObjectsModelIdList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a LocateObjectsModelId as found in native BravaRex routines to the managed LocateObjectsModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocateObjectsModelIdList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocateObjectsModelId> collection)
        {
            // The list conversion gets the deepCopy choice only through the reader's mode.
            // Disposal follows when the call returns or throws.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                global::NativeConversion.ConvertToLocateObjectsModelIdList(reader, collection);
        }

        /// <summary>
        /// Converts a LocateObjectsModelId as found in native BravaRex routines to the managed LocateObjectsModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocateObjectsModelIdList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocateObjectsModelId> collection)
        {
            // Passes the array, the flag and the collection straight through.
            global::NativeConversion.ConvertToLocateObjectsModelIdList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a LocatePointsModelId as found in native BravaRex routines to the managed LocatePointsModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <returns>The converted data.</returns>
        public static LocatePointsModelId ToLocatePointsModelId(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The reader mode comes from deepCopy, and int.MaxValue replaces a size that is not
            // known here. The pointer must stay valid until the reader is disposed.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                return global::NativeConversion.ConvertToLocatePointsModelId(reader);
        }

        /// <summary>
        /// Converts a LocatePointsModelId as found in native BravaRex routines to the managed LocatePointsModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LocatePointsModelId ToLocatePointsModelId(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The byte array and the flag go on unchanged, and copying is left to the conversion
            // routine.
            return global::NativeConversion.ConvertToLocatePointsModelId(data, deepCopy);
        }

        /// <summary>
        /// Converts a LocatePointsModelId as found in native BravaRex routines to the managed LocatePointsModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LocatePointsModelId ToLocatePointsModelId(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // Forwards the native data block with the flag. No reader is involved.
            return global::NativeConversion.ConvertToLocatePointsModelId(data, deepCopy);
        }

        /// <summary>
        /// Converts a LocatePointsModelId as found in native BravaRex routines to the managed LocatePointsModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocatePointsModelIdList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocatePointsModelId> collection)
        {
            // The converted point-model ids are put into collection. This method neither creates
            // nor clears it.
            global::NativeConversion.ConvertToLocatePointsModelIdList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a LocatePointsModelId as found in native BravaRex routines to the managed LocatePointsModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocatePointsModelIdList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocatePointsModelId> collection)
        {
            // The mode chosen here takes the place of an explicit deepCopy argument. The reader is
            // disposed when the list conversion ends.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                global::NativeConversion.ConvertToLocatePointsModelIdList(reader, collection);
        }

        /// <summary>
        /// Converts a LocatePointsModelId as found in native BravaRex routines to the managed LocatePointsModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocatePointsModelIdList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocatePointsModelId> collection)
        {
            // The array, the flag and the collection are passed through as given.
            global::NativeConversion.ConvertToLocatePointsModelIdList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a LocateTextDeployHint as found in native BravaRex routines to the managed LocateTextDeployHint datatype.
        /// </summary>
        ///
        /// <param name="data">The source data.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <returns>The converted data.</returns>
        public static LocateTextDeployHint ToLocateTextDeployHint(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // DeepCopy or ReadOnly follows the flag. The reader is disposed by the using block on
            // every path, so data must stay valid until then.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                return global::NativeConversion.ConvertToLocateTextDeployHint(reader);
        }

        /// <summary>
        /// Converts a LocateTextDeployHint as found in native BravaRex routines to the managed LocateTextDeployHint datatype.
        /// </summary>
        ///
        /// <param name="data">The source data.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LocateTextDeployHint ToLocateTextDeployHint(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The array and the flag are handed on unchanged.
            return global::NativeConversion.ConvertToLocateTextDeployHint(data, deepCopy);
        }

        /// <summary>
        /// Converts a LocateTextDeployHint as found in native BravaRex routines to the managed LocateTextDeployHint datatype.
        /// </summary>
        ///
        /// <param name="data">The source data.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LocateTextDeployHint ToLocateTextDeployHint(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The data block is forwarded with the flag, and no reader is built.
            return global::NativeConversion.ConvertToLocateTextDeployHint(data, deepCopy);
        }

        /// <summary>
        /// Converts a LocateTextDeployHint as found in native BravaRex routines to the managed LocateTextDeployHint datatype.
        /// </summary>
        ///
        /// <param name="data">The source data.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocateTextDeployHintList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocateTextDeployHint> collection)
        {
            // The converted deploy hints are put into collection. This method does not create or
            // empty it.
            global::NativeConversion.ConvertToLocateTextDeployHintList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a LocateTextDeployHint as found in native BravaRex routines to the managed LocateTextDeployHint datatype.
        /// </summary>
        ///
        /// <param name="data">The source data.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocateTextDeployHintList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocateTextDeployHint> collection)
        {
            // Only the reader and the collection reach the list conversion, because the reader's
            // mode carries the deepCopy choice.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                global::NativeConversion.ConvertToLocateTextDeployHintList(reader, collection);
        }

        /// <summary>
        /// Converts a LocateTextDeployHint as found in native BravaRex routines to the managed LocateTextDeployHint datatype.
        /// </summary>
        ///
        /// <param name="data">The source data.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocateTextDeployHintList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocateTextDeployHint> collection)
        {
            // Forwards the array, the flag and the collection without checks.
            global::NativeConversion.ConvertToLocateTextDeployHintList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a LocateTextModelId as found in native BravaRex routines to the managed LocateTextModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <returns>The converted data.</returns>
        public static LocateTextModelId ToLocateTextModelId(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The reader mode follows deepCopy, and int.MaxValue stands in for the unknown block
            // size. The memory at data must remain valid until the using block ends.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                return global::NativeConversion.ConvertToLocateTextModelId(reader);
        }

        /// <summary>
        /// Converts a LocateTextModelId as found in native BravaRex routines to the managed LocateTextModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LocateTextModelId ToLocateTextModelId(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The byte array and the flag are passed on unchanged.
            return global::NativeConversion.ConvertToLocateTextModelId(data, deepCopy);
        }

        /// <summary>
        /// Converts a LocateTextModelId as found in native BravaRex routines to the managed LocateTextModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LocateTextModelId ToLocateTextModelId(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The native data block goes on with the flag, and this overload creates no reader.
            return global::NativeConversion.ConvertToLocateTextModelId(data, deepCopy);
        }

        /// <summary>
        /// Converts a LocateTextModelId as found in native BravaRex routines to the managed LocateTextModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocateTextModelIdList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocateTextModelId> collection)
        {
            // The converted text-model ids are put into collection. This method neither allocates
            // nor clears it.
            global::NativeConversion.ConvertToLocateTextModelIdList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a LocateTextModelId as found in native BravaRex routines to the managed LocateTextModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocateTextModelIdList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocateTextModelId> collection)
        {
            // The deepCopy choice reaches the list conversion only through the reader's mode. The
            // reader is disposed after the call, even on an exception.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                global::NativeConversion.ConvertToLocateTextModelIdList(reader, collection);
        }

        /// <summary>
        /// Converts a LocateTextModelId as found in native BravaRex routines to the managed LocateTextModelId datatype.
        /// </summary>
        ///
        /// <param name="data">The model.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocateTextModelIdList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocateTextModelId> collection)
        {
            // Passes the array, the flag and the collection straight through.
            global::NativeConversion.ConvertToLocateTextModelIdList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a LocateTextResult as found in native BravaRex routines to the managed LocateTextResult datatype.
        /// </summary>
        ///
        /// <param name="data">The result.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <returns>The converted data.</returns>
        public static LocateTextResult ToLocateTextResult(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // DeepCopy or ReadOnly is chosen from the flag. In ReadOnly mode the memory at data is
            // read in place for the whole call.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                return global::NativeConversion.ConvertToLocateTextResult(reader);
        }

        /// <summary>
        /// Converts a LocateTextResult as found in native BravaRex routines to the managed LocateTextResult datatype.
        /// </summary>
        ///
        /// <param name="data">The result.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LocateTextResult ToLocateTextResult(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The array and the flag go on unchanged, and copying is decided by the conversion
            // routine.
            return global::NativeConversion.ConvertToLocateTextResult(data, deepCopy);
        }

        /// <summary>
        /// Converts a LocateTextResult as found in native BravaRex routines to the managed LocateTextResult datatype.
        /// </summary>
        ///
        /// <param name="data">The result.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static LocateTextResult ToLocateTextResult(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The data block is forwarded with the flag. No reader is used on this side.
            return global::NativeConversion.ConvertToLocateTextResult(data, deepCopy);
        }

        /// <summary>
        /// Converts a LocateTextResult as found in native BravaRex routines to the managed LocateTextResult datatype.
        /// </summary>
        ///
        /// <param name="data">The result.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocateTextResultList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocateTextResult> collection)
        {
            // The converted text results are put into collection. This method does not create or
            // empty it.
            global::NativeConversion.ConvertToLocateTextResultList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a LocateTextResult as found in native BravaRex routines to the managed LocateTextResult datatype.
        /// </summary>
        ///
        /// <param name="data">The result.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocateTextResultList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocateTextResult> collection)
        {
            // The mode set here replaces the deepCopy argument of the other list overloads.
            // Disposal follows when the call ends, on any path.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                global::NativeConversion.ConvertToLocateTextResultList(reader, collection);
        }

        /// <summary>
        /// Converts a LocateTextResult as found in native BravaRex routines to the managed LocateTextResult datatype.
        /// </summary>
        ///
        /// <param name="data">The result.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocateTextResultList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LocateTextResult> collection)
        {
            // The byte array, the flag and the collection are passed through as given.
            global::NativeConversion.ConvertToLocateTextResultList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a Location as found in native BravaRex routines to the managed Location datatype.
        /// </summary>
        ///
        /// <param name="data">The location.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <returns>The converted data.</returns>
        public static Location ToLocation(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The reader mode follows deepCopy, and int.MaxValue stands in for the block size. The
            // pointer must stay valid until the using block disposes the reader.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                return global::NativeConversion.ConvertToLocation(reader);
        }

        /// <summary>
        /// Converts a Location as found in native BravaRex routines to the managed Location datatype.
        /// </summary>
        ///
        /// <param name="data">The location.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static Location ToLocation(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The byte array and the flag are handed on unchanged.
            return global::NativeConversion.ConvertToLocation(data, deepCopy);
        }

        /// <summary>
        /// Converts a Location as found in native BravaRex routines to the managed Location datatype.
        /// </summary>
        ///
        /// <param name="data">The location.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <returns>The converted data.</returns>
        public static Location ToLocation(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The native data block is forwarded with the flag, and no reader is created.
            return global::NativeConversion.ConvertToLocation(data, deepCopy);
        }

        /// <summary>
        /// Converts a Location as found in native BravaRex routines to the managed Location datatype.
        /// </summary>
        ///
        /// <param name="data">The location.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocationList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Location> collection)
        {
            // The converted locations are put into collection. This method neither creates nor
            // clears it.
            global::NativeConversion.ConvertToLocationList(data, deepCopy, collection);
        }

        /// <summary>
        /// Converts a Location as found in native BravaRex routines to the managed Location datatype.
        /// </summary>
        ///
        /// <param name="data">The location.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created, if false the native data is used 'as is'.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocationList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Location> collection)
        {
            // Only the reader and the collection are passed on, because the reader's mode holds
            // the deepCopy choice. The reader is disposed when the call returns or throws.
            using (BinaryReader reader = new BinaryReader(data, (deepCopy) ? (BinaryMode.DeepCopy) : (BinaryMode.ReadOnly), int.MaxValue))
                global::NativeConversion.ConvertToLocationList(reader, collection);
        }

        /// <summary>
        /// Converts a Location as found in native BravaRex routines to the managed Location datatype.
        /// </summary>
        ///
        /// <param name="data">The location.</param>
        /// <param name="deepCopy">If true a deep copy of the native data is created.</param>
        /// <param name="collection">A collection where converted source data is being put in.</param>
        public static void ToLocationList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Location> collection)
        {
            // Forwards the array, the flag and the collection without checks.
            global::NativeConversion.ConvertToLocationList(data, deepCopy, collection);
        }
    }
}
