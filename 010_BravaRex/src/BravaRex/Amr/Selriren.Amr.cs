/*
 * Converts serialized data into Amr values such as CharacterSample, Circle2D, Codabar and Code128
 * parameters and COMModel, in single-value and list forms. The raw-pointer overloads do their own
 * setup. Each wraps the pointer in a BinaryReader whose BinaryMode comes from deepCopy, hands that
 * reader to a Module1 member that does the reading, and disposes the reader before returning or
 * rethrowing. The byte-array and Data overloads pass their input and deepCopy straight to Module1,
 * so all decoding for those inputs happens there. The methods here share no fields, and each
 * pointer call builds and releases its own reader.
 */
using Amr;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace BravaRex.Amr
{
    public partial class Convert
    {
        /// <summary>
        /// Decodes CharacterFeatures items from a native pointer for the caller's list. Every
        /// pointer overload in this class has this shape: choose a mode from deepCopy, build a
        /// reader over the pointer, let a Module1 member consume it, then dispose the reader
        /// exactly once. Only the Module1 member that is called differs from one overload to the
        /// next.
        /// </summary>
        public static void ToCharacterFeaturesList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<CharacterFeatures> collection)
        {
            // Declared before the try so the finally block can see it. It is assigned the reader
            // as the first statement inside the try.
            BinaryReader milBB = null;
            int modeNumber;
            // deepCopy picks the numeric mode. False gives 0 and true gives 1, and that number is
            // then cast to BinaryMode.
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            // For example, deepCopy = true leaves modeNumber at 1, so the reader is built with
            // (BinaryMode)1. With deepCopy = false it is built with (BinaryMode)0.
            BinaryMode mode = (BinaryMode)modeNumber;
            // Built before the try, so if construction throws there is no reader yet and nothing
            // to dispose. Every pointer overload here passes int.MaxValue as the third argument.
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            // Becomes true only after the Module1 call has returned normally. It stays false while
            // an exception is propagating out of the try.
            bool fail = false;
            try
            {
                milBB = withBlock;
                // The caller's collection is handed on as given. This method adds, removes and
                // checks nothing in it.
                global::Module1.bgy(withBlock, collection);
                // Reached only on the normal path. It tells the finally block to leave disposal to
                // the statement that follows the try.
                fail = true;
            }
            finally
            {
                // Disposes only when an exception escaped the try, so the reader is released
                // before that exception reaches the caller. On the normal path the statement after
                // the try disposes it instead, so each path disposes the reader once.
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
        }

        /// <summary>
        /// Byte-array input needs no reader setup here. The array and deepCopy go straight to
        /// Module1.iq.
        /// </summary>
        public static void ToCharacterFeaturesList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<CharacterFeatures> collection)
        {
            global::Module1.iq(data, deepCopy, collection);
        }

        /// <summary>
        /// Reads a single CharacterSample from a native pointer with the same reader, flag and
        /// disposal steps as the list overload above. The value itself comes from Module1.biu.
        /// </summary>
        public static CharacterSample ToCharacterSample(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            // Assigned only inside the try. The return after the try-finally is reachable only
            // when that assignment completed, which satisfies C# definite assignment without a
            // default value.
            CharacterSample functionReturnValue;
            bool fail = false;
            try
            {
                milBB = withBlock;
                functionReturnValue = global::Module1.biu(withBlock);
                // Set after the value is in hand. A throw from Module1.biu leaves the flag false,
                // and the finally block then releases the reader.
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
            // Returned after the reader has been disposed. The value was produced by Module1.biu
            // while the reader was still open.
            return functionReturnValue;
        }

        /// <summary>
        /// Forwards the byte array and deepCopy to Module1.iw. No BinaryReader is created in this
        /// method.
        /// </summary>
        public static CharacterSample ToCharacterSample(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.iw(data, deepCopy);
        }

        /// <summary>
        /// Calls the same member name, Module1.iw, as the byte-array overload. The static type of
        /// data picks which Module1 overload runs.
        /// </summary>
        public static CharacterSample ToCharacterSample(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.iw(data, deepCopy);
        }

        /// <summary>
        /// List form for Data input. The data, deepCopy and the caller's collection are passed
        /// unchanged to Module1.ix.
        /// </summary>
        public static void ToCharacterSampleList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<CharacterSample> collection)
        {
            global::Module1.ix(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list form for CharacterSample. Module1.bgw receives both the open reader and the
        /// caller's collection. This is a different member from the Module1.ix used by the
        /// byte-array and Data list overloads.
        /// </summary>
        public static void ToCharacterSampleList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<CharacterSample> collection)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            // Same mode-to-reader step as the other pointer overloads. For example, deepCopy =
            // false yields (BinaryMode)0.
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            bool fail = false;
            try
            {
                milBB = withBlock;
                global::Module1.bgw(withBlock, collection);
                fail = true;
            }
            finally
            {
                // Releases the reader only if Module1.bgw threw. Otherwise disposal happens right
                // after the try-finally.
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
        }

        /// <summary>
        /// Shares Module1.ix with the Data list overload. Only the argument type differs between
        /// the two calls.
        /// </summary>
        public static void ToCharacterSampleList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<CharacterSample> collection)
        {
            global::Module1.ix(data, deepCopy, collection);
        }

        /// <summary>
        /// Reads one Circle2D from a native pointer. Module1.biv does the decoding, and the reader
        /// is disposed on both the success and the exception path.
        /// </summary>
        public static Circle2D ToCircle2D(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            // Left unassigned until Module1.biv returns. No default Circle2D is ever returned from
            // this method.
            Circle2D functionReturnValue;
            bool fail = false;
            try
            {
                milBB = withBlock;
                functionReturnValue = global::Module1.biv(withBlock);
                fail = true;
            }
            finally
            {
                // Only an exception path reaches this disposal. A normal return disposes the
                // reader after the finally instead.
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
            return functionReturnValue;
        }

        /// <summary>
        /// Byte-array input goes directly to Module1.jc together with deepCopy.
        /// </summary>
        public static Circle2D ToCircle2D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.jc(data, deepCopy);
        }

        /// <summary>
        /// Same Module1.jc member name as the byte-array form. Overload resolution on the Data type
        /// selects the target.
        /// </summary>
        public static Circle2D ToCircle2D(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.jc(data, deepCopy);
        }

        /// <summary>
        /// Forwards to Module1.jd. The caller supplies and keeps ownership of the collection.
        /// </summary>
        public static void ToCircle2DList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Circle2D> collection)
        {
            global::Module1.jd(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list form for Circle2D, delegating the read to Module1.bgu. The reader is
        /// released even if that call throws.
        /// </summary>
        public static void ToCircle2DList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Circle2D> collection)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            bool fail = false;
            try
            {
                milBB = withBlock;
                global::Module1.bgu(withBlock, collection);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
        }

        /// <summary>
        /// Byte-array counterpart of the Data list form. Both call Module1.jd.
        /// </summary>
        public static void ToCircle2DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Circle2D> collection)
        {
            global::Module1.jd(data, deepCopy, collection);
        }

        /// <summary>
        /// Single Circle3D from a native pointer, read by Module1.biw with the usual mode selection
        /// and single disposal.
        /// </summary>
        public static Circle3D ToCircle3D(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            Circle3D functionReturnValue;
            bool fail = false;
            try
            {
                milBB = withBlock;
                // The flag is set only after this assignment succeeds. An exception from
                // Module1.biw therefore leaves the reader to the finally block.
                functionReturnValue = global::Module1.biw(withBlock);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
            return functionReturnValue;
        }

        /// <summary>
        /// Forwards to Module1.ji. deepCopy is passed through rather than turned into a BinaryMode
        /// here.
        /// </summary>
        public static Circle3D ToCircle3D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.ji(data, deepCopy);
        }

        /// <summary>
        /// Uses the same Module1.ji name as the byte-array overload. The Data argument selects the
        /// overload.
        /// </summary>
        public static Circle3D ToCircle3D(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.ji(data, deepCopy);
        }

        /// <summary>
        /// Data list input, forwarded with the collection to Module1.jj.
        /// </summary>
        public static void ToCircle3DList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Circle3D> collection)
        {
            global::Module1.jj(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list form for Circle3D. Module1.bgs gets the open reader and the caller's
        /// collection.
        /// </summary>
        public static void ToCircle3DList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Circle3D> collection)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            bool fail = false;
            try
            {
                milBB = withBlock;
                global::Module1.bgs(withBlock, collection);
                fail = true;
            }
            finally
            {
                // Disposes here only on failure. After a normal return the statement following the
                // try-finally disposes the reader once.
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
        }

        /// <summary>
        /// Byte-array list input shares Module1.jj with the Data list overload.
        /// </summary>
        public static void ToCircle3DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Circle3D> collection)
        {
            global::Module1.jj(data, deepCopy, collection);
        }

        /// <summary>
        /// Reads one CircleFittingField from a native pointer through Module1.bix. Mode 1 is used
        /// when deepCopy is true and mode 0 otherwise.
        /// </summary>
        public static CircleFittingField ToCircleFittingField(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            CircleFittingField functionReturnValue;
            bool fail = false;
            try
            {
                milBB = withBlock;
                functionReturnValue = global::Module1.bix(withBlock);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
            return functionReturnValue;
        }

        /// <summary>
        /// Byte-array input, forwarded with deepCopy to Module1.jo.
        /// </summary>
        public static CircleFittingField ToCircleFittingField(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.jo(data, deepCopy);
        }

        /// <summary>
        /// Data input, routed to the same Module1.jo member name as the byte-array overload.
        /// </summary>
        public static CircleFittingField ToCircleFittingField(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.jo(data, deepCopy);
        }

        /// <summary>
        /// Forwards the Data, deepCopy and the caller's collection to Module1.jp.
        /// </summary>
        public static void ToCircleFittingFieldList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<CircleFittingField> collection)
        {
            global::Module1.jp(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list form for CircleFittingField. Module1.bgq does the reading, and the reader
        /// is disposed on every exit path.
        /// </summary>
        public static void ToCircleFittingFieldList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<CircleFittingField> collection)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            bool fail = false;
            try
            {
                milBB = withBlock;
                global::Module1.bgq(withBlock, collection);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
        }

        /// <summary>
        /// Byte-array list input, sharing Module1.jp with the Data list form.
        /// </summary>
        public static void ToCircleFittingFieldList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<CircleFittingField> collection)
        {
            global::Module1.jp(data, deepCopy, collection);
        }

        /// <summary>
        /// Reads a single ClassConfidence from a native pointer. Decoding is in Module1.biy, and
        /// the reader is disposed before the value is returned.
        /// </summary>
        public static ClassConfidence ToClassConfidence(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            ClassConfidence functionReturnValue;
            bool fail = false;
            try
            {
                milBB = withBlock;
                functionReturnValue = global::Module1.biy(withBlock);
                fail = true;
            }
            finally
            {
                // Reached with the flag still false only when Module1.biy threw. The exception
                // then continues to the caller with the reader already released.
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
            return functionReturnValue;
        }

        /// <summary>
        /// Forwards to Module1.ju without building a reader.
        /// </summary>
        public static ClassConfidence ToClassConfidence(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.ju(data, deepCopy);
        }

        /// <summary>
        /// Same Module1.ju member name as the byte-array form. The argument type chooses the
        /// target.
        /// </summary>
        public static ClassConfidence ToClassConfidence(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.ju(data, deepCopy);
        }

        /// <summary>
        /// Data list input goes to Module1.jv along with the caller's collection.
        /// </summary>
        public static void ToClassConfidenceList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ClassConfidence> collection)
        {
            global::Module1.jv(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list form for ClassConfidence, handing the reader and the collection to
        /// Module1.bgo.
        /// </summary>
        public static void ToClassConfidenceList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ClassConfidence> collection)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            bool fail = false;
            try
            {
                milBB = withBlock;
                global::Module1.bgo(withBlock, collection);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
        }

        /// <summary>
        /// Shares Module1.jv with the Data list overload.
        /// </summary>
        public static void ToClassConfidenceList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ClassConfidence> collection)
        {
            global::Module1.jv(data, deepCopy, collection);
        }

        /// <summary>
        /// Reads one ClassifiedRectangle from a native pointer via Module1.biz. The steps match the
        /// other pointer overloads.
        /// </summary>
        public static ClassifiedRectangle ToClassifiedRectangle(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            ClassifiedRectangle functionReturnValue;
            bool fail = false;
            try
            {
                milBB = withBlock;
                functionReturnValue = global::Module1.biz(withBlock);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
            return functionReturnValue;
        }

        /// <summary>
        /// Byte-array input, forwarded with deepCopy to Module1.ka.
        /// </summary>
        public static ClassifiedRectangle ToClassifiedRectangle(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.ka(data, deepCopy);
        }

        /// <summary>
        /// Data input, calling the same Module1.ka name as the byte-array overload.
        /// </summary>
        public static ClassifiedRectangle ToClassifiedRectangle(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.ka(data, deepCopy);
        }

        /// <summary>
        /// Forwards Data list input to Module1.kb.
        /// </summary>
        public static void ToClassifiedRectangleList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ClassifiedRectangle> collection)
        {
            global::Module1.kb(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list form for ClassifiedRectangle. Module1.bgm consumes the reader, and disposal
        /// happens exactly once whether or not it throws.
        /// </summary>
        public static void ToClassifiedRectangleList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ClassifiedRectangle> collection)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            bool fail = false;
            try
            {
                milBB = withBlock;
                global::Module1.bgm(withBlock, collection);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
        }

        /// <summary>
        /// Byte-array list input, sharing Module1.kb with the Data list form.
        /// </summary>
        public static void ToClassifiedRectangleList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ClassifiedRectangle> collection)
        {
            global::Module1.kb(data, deepCopy, collection);
        }

        /// <summary>
        /// Single ClassifyObjectModelId from a native pointer, read by Module1.bja.
        /// </summary>
        public static ClassifyObjectModelId ToClassifyObjectModelId(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            ClassifyObjectModelId functionReturnValue;
            bool fail = false;
            try
            {
                milBB = withBlock;
                // Must complete before the flag is set. Otherwise the finally block treats the
                // call as failed and disposes the reader there.
                functionReturnValue = global::Module1.bja(withBlock);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
            return functionReturnValue;
        }

        /// <summary>
        /// Forwards to Module1.kg with deepCopy unchanged.
        /// </summary>
        public static ClassifyObjectModelId ToClassifyObjectModelId(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.kg(data, deepCopy);
        }

        /// <summary>
        /// Same Module1.kg name as the byte-array overload. The Data type picks the overload.
        /// </summary>
        public static ClassifyObjectModelId ToClassifyObjectModelId(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.kg(data, deepCopy);
        }

        /// <summary>
        /// Data list input, passed with the collection to Module1.kh.
        /// </summary>
        public static void ToClassifyObjectModelIdList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ClassifyObjectModelId> collection)
        {
            global::Module1.kh(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list form for ClassifyObjectModelId, delegating to Module1.bgk.
        /// </summary>
        public static void ToClassifyObjectModelIdList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ClassifyObjectModelId> collection)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            bool fail = false;
            try
            {
                milBB = withBlock;
                global::Module1.bgk(withBlock, collection);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
        }

        /// <summary>
        /// Byte-array list input, sharing Module1.kh with the Data list form.
        /// </summary>
        public static void ToClassifyObjectModelIdList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ClassifyObjectModelId> collection)
        {
            global::Module1.kh(data, deepCopy, collection);
        }

        /// <summary>
        /// Reads one CodabarParameters value from a native pointer through Module1.bjb. deepCopy
        /// true gives (BinaryMode)1 and false gives (BinaryMode)0.
        /// </summary>
        public static CodabarParameters ToCodabarParameters(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            CodabarParameters functionReturnValue;
            bool fail = false;
            try
            {
                milBB = withBlock;
                functionReturnValue = global::Module1.bjb(withBlock);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
            return functionReturnValue;
        }

        /// <summary>
        /// Byte-array input goes to Module1.km.
        /// </summary>
        public static CodabarParameters ToCodabarParameters(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.km(data, deepCopy);
        }

        /// <summary>
        /// Data input, sent to the same Module1.km member name.
        /// </summary>
        public static CodabarParameters ToCodabarParameters(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.km(data, deepCopy);
        }

        /// <summary>
        /// Forwards Data list input and the collection to Module1.kn.
        /// </summary>
        public static void ToCodabarParametersList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<CodabarParameters> collection)
        {
            global::Module1.kn(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list form for CodabarParameters, read by Module1.bgi with single disposal of the
        /// reader.
        /// </summary>
        public static void ToCodabarParametersList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<CodabarParameters> collection)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            bool fail = false;
            try
            {
                milBB = withBlock;
                global::Module1.bgi(withBlock, collection);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
        }

        /// <summary>
        /// Shares Module1.kn with the Data list overload.
        /// </summary>
        public static void ToCodabarParametersList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<CodabarParameters> collection)
        {
            global::Module1.kn(data, deepCopy, collection);
        }

        /// <summary>
        /// Single Code128Parameters from a native pointer, decoded by Module1.bjc.
        /// </summary>
        public static Code128Parameters ToCode128Parameters(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            Code128Parameters functionReturnValue;
            bool fail = false;
            try
            {
                milBB = withBlock;
                functionReturnValue = global::Module1.bjc(withBlock);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
            return functionReturnValue;
        }

        /// <summary>
        /// Byte-array input, forwarded to Module1.ks.
        /// </summary>
        public static Code128Parameters ToCode128Parameters(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.ks(data, deepCopy);
        }

        /// <summary>
        /// Data input, routed to the same Module1.ks member name.
        /// </summary>
        public static Code128Parameters ToCode128Parameters(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.ks(data, deepCopy);
        }

        /// <summary>
        /// Data list input goes to Module1.kt with the caller's collection.
        /// </summary>
        public static void ToCode128ParametersList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Code128Parameters> collection)
        {
            global::Module1.kt(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list form for Code128Parameters. Module1.bgg receives the reader and the
        /// collection.
        /// </summary>
        public static void ToCode128ParametersList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Code128Parameters> collection)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            bool fail = false;
            try
            {
                milBB = withBlock;
                global::Module1.bgg(withBlock, collection);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
        }

        /// <summary>
        /// Byte-array list input, sharing Module1.kt with the Data list form.
        /// </summary>
        public static void ToCode128ParametersList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Code128Parameters> collection)
        {
            global::Module1.kt(data, deepCopy, collection);
        }

        /// <summary>
        /// Reads one CodeDetectionParameters value from a native pointer via Module1.bjd.
        /// </summary>
        public static CodeDetectionParameters ToCodeDetectionParameters(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            CodeDetectionParameters functionReturnValue;
            bool fail = false;
            try
            {
                milBB = withBlock;
                functionReturnValue = global::Module1.bjd(withBlock);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
            return functionReturnValue;
        }

        /// <summary>
        /// Forwards to Module1.ky with deepCopy unchanged.
        /// </summary>
        public static CodeDetectionParameters ToCodeDetectionParameters(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.ky(data, deepCopy);
        }

        /// <summary>
        /// Same Module1.ky name as the byte-array overload. The argument type decides the target.
        /// </summary>
        public static CodeDetectionParameters ToCodeDetectionParameters(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.ky(data, deepCopy);
        }

        /// <summary>
        /// Data list input, passed to Module1.kz.
        /// </summary>
        public static void ToCodeDetectionParametersList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<CodeDetectionParameters> collection)
        {
            global::Module1.kz(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list form for CodeDetectionParameters, delegating to Module1.bge.
        /// </summary>
        public static void ToCodeDetectionParametersList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<CodeDetectionParameters> collection)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            bool fail = false;
            try
            {
                milBB = withBlock;
                global::Module1.bge(withBlock, collection);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
        }

        /// <summary>
        /// Shares Module1.kz with the Data list overload.
        /// </summary>
        public static void ToCodeDetectionParametersList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<CodeDetectionParameters> collection)
        {
            global::Module1.kz(data, deepCopy, collection);
        }

        /// <summary>
        /// Single ColorThresholdParams from a native pointer, read by Module1.bje under the usual
        /// mode selection.
        /// </summary>
        public static ColorThresholdParams ToColorThresholdParams(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            ColorThresholdParams functionReturnValue;
            bool fail = false;
            try
            {
                milBB = withBlock;
                functionReturnValue = global::Module1.bje(withBlock);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
            return functionReturnValue;
        }

        /// <summary>
        /// Byte-array input, forwarded to Module1.le.
        /// </summary>
        public static ColorThresholdParams ToColorThresholdParams(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.le(data, deepCopy);
        }

        /// <summary>
        /// Data input, sent to the same Module1.le member name.
        /// </summary>
        public static ColorThresholdParams ToColorThresholdParams(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.le(data, deepCopy);
        }

        /// <summary>
        /// Forwards Data list input and the collection to Module1.lf.
        /// </summary>
        public static void ToColorThresholdParamsList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ColorThresholdParams> collection)
        {
            global::Module1.lf(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list form for ColorThresholdParams. Module1.bgc consumes the reader, which is
        /// disposed once on either path.
        /// </summary>
        public static void ToColorThresholdParamsList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ColorThresholdParams> collection)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            bool fail = false;
            try
            {
                milBB = withBlock;
                global::Module1.bgc(withBlock, collection);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
        }

        /// <summary>
        /// Byte-array list input, sharing Module1.lf with the Data list form.
        /// </summary>
        public static void ToColorThresholdParamsList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ColorThresholdParams> collection)
        {
            global::Module1.lf(data, deepCopy, collection);
        }

        /// <summary>
        /// Reads one COMModel from a native pointer through Module1.bjf. The reader is released
        /// before the value is returned or an exception propagates.
        /// </summary>
        public static COMModel ToCOMModel(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            BinaryReader milBB = null;
            int modeNumber;
            if (!deepCopy)
            {
                modeNumber = 0;
            }
            else
            {
                modeNumber = 1;
            }

            BinaryMode mode = (BinaryMode)modeNumber;
            var withBlock = new BinaryReader(data, mode, int.MaxValue);
            COMModel functionReturnValue;
            bool fail = false;
            try
            {
                milBB = withBlock;
                functionReturnValue = global::Module1.bjf(withBlock);
                fail = true;
            }
            finally
            {
                if (!fail) ((IDisposable)milBB).Dispose();
            }

            ((IDisposable)milBB).Dispose();
            return functionReturnValue;
        }

        /// <summary>
        /// Byte-array input goes to Module1.lk with deepCopy.
        /// </summary>
        public static COMModel ToCOMModel(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.lk(data, deepCopy);
        }

        /// <summary>
        /// Data input, calling the same Module1.lk member name as the byte-array overload.
        /// </summary>
        public static COMModel ToCOMModel(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            return global::Module1.lk(data, deepCopy);
        }

        /// <summary>
        /// The only list converter for COMModel in this class, taking Data input and forwarding it
        /// with the caller's collection to Module1.ll.
        /// </summary>
        public static void ToCOMModelList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<COMModel> collection)
        {
            global::Module1.ll(data, deepCopy, collection);
        }
    }
}
