/*
 * Converts native memory (IntPtr), byte arrays and global::Amr.Data values into managed model
 * objects, either one object returned per call or several delivered into a caller-supplied IList.
 * Every IntPtr overload wraps the address in a BinaryReader whose mode comes from deepCopy, hands
 * that reader to a Module1 routine, and disposes it when the routine returns or throws. The byte[]
 * and Amr.Data overloads build no reader and forward their arguments straight to Module1, with
 * both input kinds using the same Module1 member name for a given target. All methods are static
 * and the class declares no fields, so calls share no state here and need no order.
 */
using System;
using System.Collections.Generic;

namespace BravaRex.Amr
{
    /// <summary>
    /// Represents a static class for converting unmanaged memory and data objects to managed objects.
    /// </summary>
    public partial class Convert
    {
        /// <inheritdoc cref = "ToCOMModelList(nint, bool, IList{COMModel})" />
        public static void ToCOMModelList(IntPtr data, bool deepCopy, IList<COMModel> collection){
            
            // The deepCopy flag picks the reader mode: true gives BinaryMode.DeepCopy, false gives
            // BinaryMode.Reference. The third argument is int.MaxValue, the largest int, so no
            // smaller value is supplied there. The using block disposes the reader whether the
            // call below returns normally or throws.
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // The open reader and the caller's collection go to Module1 together; this method
                // returns void, so the collection is the only way results reach the caller.
                Module1.bga(br, collection);
            }
        }

        /// <inheritdoc cref="ToCOMModelList(nint,bool,IList{COMModel})" />
        public static void ToCOMModelList(byte[] data, bool deepCopy, IList<COMModel> collection)
        {
            // No reader is built on the byte-array path; the array, the bool and the collection
            // are forwarded unchanged, so this class picks no BinaryMode here and deepCopy travels
            // on as a plain flag.
            Module1.ll(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToCOMModelFull(nint, bool)" />
        public static COMModelFull ToCOMModelFull(IntPtr data, bool deepCopy){
            
            // Declared outside the using block so the value read inside it stays in scope after
            // the reader has been disposed.
            COMModelFull result;
            // Trace: ToCOMModelFull(ptr, false) builds the reader in BinaryMode.Reference, while
            // ToCOMModelFull(ptr, true) builds it in BinaryMode.DeepCopy; nothing else about the
            // reader differs between the two calls.
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // The read has to sit inside the using block, because leaving the block disposes
                // the reader that bjg is given.
                result = Module1.bjg(br);
            }

            // Runs only after disposal. If bjg throws, the reader is still disposed and the
            // exception propagates without reaching this return.
            return result;
        }

        /// <inheritdoc cref="ToCOMModelFull(nint,bool)" />
        public static COMModelFull ToCOMModelFull(byte[] data, bool deepCopy)
        {
            // Calls Module1.lr, the same member name the Amr.Data overload below uses; the call
            // here is bound with a byte[] argument, the one below with an Amr.Data argument.
            return Module1.lr(data, deepCopy);
        }

        /// <inheritdoc cref="ToCOMModelFull(nint,bool)" />
        public static COMModelFull ToCOMModelFull(global::Amr.Data data, bool deepCopy)
        {
            // The global:: prefix makes Amr resolve from the root namespace; inside namespace
            // BravaRex.Amr a bare Amr would first bind to BravaRex.Amr, a different namespace.
            return Module1.lr(data, deepCopy);
        }
        /// <inheritdoc cref = "ToCOMModelFullList(global::Amr.Data, bool, IList{COMModelFull})" />
        public static void ToCOMModelFullList(global::Amr.Data data, bool deepCopy, IList<COMModelFull> collection){
            
            // List form for Amr.Data input: nothing is returned and no reader is created, and
            // Module1.ls is the same member the byte-array list overload calls.
            Module1.ls(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToCOMModelFullList(nint, bool, IList{COMModelFull})" />
        public static void ToCOMModelFullList(IntPtr data, bool deepCopy, IList<COMModelFull> collection){
            
            // Each IntPtr list overload builds its own reader, so a change to how deepCopy maps to
            // BinaryMode has to be repeated in every IntPtr overload in this class.
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // The reader-based list routine bfy differs from the ls used by the byte[] and
                // Amr.Data list forms; bfy works on the reader, ls on the raw input.
                Module1.bfy(br, collection);
            }
        }

        /// <inheritdoc cref="ToCOMModelFullList(nint,bool,IList{COMModelFull})" />
        public static void ToCOMModelFullList(byte[] data, bool deepCopy, IList<COMModelFull> collection)
        {
            // Shares Module1.ls with the Amr.Data list overload above; only the static type of
            // data differs between the two calls.
            Module1.ls(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToConfusionTable(nint, bool)" />
        public static ConfusionTable ToConfusionTable(IntPtr data, bool deepCopy){
            
            // Kept outside the using block so bjh's return value survives the reader's disposal
            // and can be returned afterwards.
            ConfusionTable result;
            // Same mode rule as every IntPtr overload here: deepCopy true selects DeepCopy, false
            // selects Reference.
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // The single ConfusionTable read goes through bjh, a different routine from bfw,
                // which the IntPtr list overload uses for the same element type.
                result = Module1.bjh(br);
            }

            // The reader is already disposed here; only the local result carries the value out of
            // the method.
            return result;
        }

        /// <inheritdoc cref="ToConfusionTable(nint,bool)" />
        public static ConfusionTable ToConfusionTable(byte[] data, bool deepCopy)
        {
            // Byte-array input goes to Module1.lx with no reader created in this class.
            return Module1.lx(data, deepCopy);
        }

        /// <inheritdoc cref="ToConfusionTable(nint,bool)" />
        public static ConfusionTable ToConfusionTable(global::Amr.Data data, bool deepCopy)
        {
            // Amr.Data input uses the same lx name as the byte-array overload above, so both
            // non-pointer inputs reach the same named entry in Module1.
            return Module1.lx(data, deepCopy);
        }
        /// <inheritdoc cref = "ToConfusionTableList(global::Amr.Data, bool, IList{ConfusionTable})" />
        public static void ToConfusionTableList(global::Amr.Data data, bool deepCopy, IList<ConfusionTable> collection){
            
            // The list is passed in rather than returned, so the caller chooses the
            // IList<ConfusionTable> implementation and owns its contents before and after the
            // call.
            Module1.ly(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToConfusionTableList(nint, bool, IList{ConfusionTable})" />
        public static void ToConfusionTableList(IntPtr data, bool deepCopy, IList<ConfusionTable> collection){
            
            // One reader per call, created from the raw address and released when the block ends.
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bfw receives the reader and the collection; any work done on the reader
                // completes before disposal because the call is inside the block.
                Module1.bfw(br, collection);
            }
        }

        /// <inheritdoc cref="ToConfusionTableList(nint,bool,IList{ConfusionTable})" />
        public static void ToConfusionTableList(byte[] data, bool deepCopy, IList<ConfusionTable> collection)
        {
            // Same ly target as the Amr.Data list overload; nothing is created or disposed here.
            Module1.ly(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToCoordinateSystem2D(nint, bool)" />
        public static CoordinateSystem2D ToCoordinateSystem2D(IntPtr data, bool deepCopy){
            
            // Holds bji's result across the end of the using block.
            CoordinateSystem2D result;
            // The ternary is evaluated once, before the reader exists; the mode cannot change
            // during the read.
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bji reads the single CoordinateSystem2D; its list counterpart on the IntPtr path
                // is bfu.
                result = Module1.bji(br);
            }

            // Returned after the reader has been disposed.
            return result;
        }

        /// <inheritdoc cref="ToCoordinateSystem2D(nint,bool)" />
        public static CoordinateSystem2D ToCoordinateSystem2D(byte[] data, bool deepCopy)
        {
            // Byte-array path for CoordinateSystem2D: forwards to md, which the Amr.Data overload
            // also calls.
            return Module1.md(data, deepCopy);
        }

        /// <inheritdoc cref="ToCoordinateSystem2D(nint,bool)" />
        public static CoordinateSystem2D ToCoordinateSystem2D(global::Amr.Data data, bool deepCopy)
        {
            // Amr.Data path, bound to md with an Amr.Data argument rather than a byte array.
            return Module1.md(data, deepCopy);
        }
        /// <inheritdoc cref = "ToCoordinateSystem2DList(global::Amr.Data, bool, IList{CoordinateSystem2D})" />
        public static void ToCoordinateSystem2DList(global::Amr.Data data, bool deepCopy, IList<CoordinateSystem2D> collection){
            
            // Forwards to me; the matching byte-array list overload calls the same name.
            Module1.me(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToCoordinateSystem2DList(nint, bool, IList{CoordinateSystem2D})" />
        public static void ToCoordinateSystem2DList(IntPtr data, bool deepCopy, IList<CoordinateSystem2D> collection){
            
            // Reader created here and disposed at the end of the block, even if bfu throws.
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // The collection reaches bfu still attached to the open reader, so bfu has the
                // reader available for as long as it runs.
                Module1.bfu(br, collection);
            }
        }

        /// <inheritdoc cref="ToCoordinateSystem2DList(nint,bool,IList{CoordinateSystem2D})" />
        public static void ToCoordinateSystem2DList(byte[] data, bool deepCopy, IList<CoordinateSystem2D> collection)
        {
            // Byte-array list input reaches me directly, with no reader.
            Module1.me(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToCudaDevice(nint, bool)" />
        public static CudaDevice ToCudaDevice(IntPtr data, bool deepCopy){
            
            // Result local for the single CudaDevice read.
            CudaDevice result;
            // Reader mode follows deepCopy exactly as in the other IntPtr overloads.
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bjj performs the single-object read; the IntPtr list overload uses bfs.
                result = Module1.bjj(br);
            }

            // Only the local carries bjj's result past disposal.
            return result;
        }

        /// <inheritdoc cref="ToCudaDevice(nint,bool)" />
        public static CudaDevice ToCudaDevice(byte[] data, bool deepCopy)
        {
            // Byte-array input forwards to mj together with deepCopy.
            return Module1.mj(data, deepCopy);
        }

        /// <inheritdoc cref="ToCudaDevice(nint,bool)" />
        public static CudaDevice ToCudaDevice(global::Amr.Data data, bool deepCopy)
        {
            // The Amr.Data overload shares mj with the byte-array overload.
            return Module1.mj(data, deepCopy);
        }
        /// <inheritdoc cref = "ToCudaDeviceList(global::Amr.Data, bool, IList{CudaDevice})" />
        public static void ToCudaDeviceList(global::Amr.Data data, bool deepCopy, IList<CudaDevice> collection){
            
            // List results for Amr.Data input are delivered into the caller's collection by mk.
            Module1.mk(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToCudaDeviceList(nint, bool, IList{CudaDevice})" />
        public static void ToCudaDeviceList(IntPtr data, bool deepCopy, IList<CudaDevice> collection){
            
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bfs is the reader-based list routine for CudaDevice.
                Module1.bfs(br, collection);
            }
        }

        /// <inheritdoc cref="ToCudaDeviceList(nint,bool,IList{CudaDevice})" />
        public static void ToCudaDeviceList(byte[] data, bool deepCopy, IList<CudaDevice> collection)
        {
            // Same mk target as the Amr.Data list form.
            Module1.mk(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDataCode(nint, bool)" />
        public static DataCode ToDataCode(IntPtr data, bool deepCopy){
            
            DataCode result;
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bjk reads one DataCode; the reader is disposed right after.
                result = Module1.bjk(br);
            }

            return result;
        }

        /// <inheritdoc cref="ToDataCode(nint,bool)" />
        public static DataCode ToDataCode(byte[] data, bool deepCopy)
        {
            // Byte-array input goes to mp, the target the Amr.Data overload also uses.
            return Module1.mp(data, deepCopy);
        }

        /// <inheritdoc cref="ToDataCode(nint,bool)" />
        public static DataCode ToDataCode(global::Amr.Data data, bool deepCopy)
        {
            return Module1.mp(data, deepCopy);
        }
        /// <inheritdoc cref = "ToDataCodeList(global::Amr.Data, bool, IList{DataCode})" />
        public static void ToDataCodeList(global::Amr.Data data, bool deepCopy, IList<DataCode> collection){
            
            // mq serves both the Amr.Data and byte-array list forms for DataCode.
            Module1.mq(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDataCodeList(nint, bool, IList{DataCode})" />
        public static void ToDataCodeList(IntPtr data, bool deepCopy, IList<DataCode> collection){
            
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bfq receives the open reader and the collection together.
                Module1.bfq(br, collection);
            }
        }

        /// <inheritdoc cref="ToDataCodeList(nint,bool,IList{DataCode})" />
        public static void ToDataCodeList(byte[] data, bool deepCopy, IList<DataCode> collection)
        {
            Module1.mq(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDataMatrix(nint, bool)" />
        public static DataMatrix ToDataMatrix(IntPtr data, bool deepCopy){
            
            DataMatrix result;
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bjl performs the single DataMatrix read from the reader.
                result = Module1.bjl(br);
            }

            return result;
        }

        /// <inheritdoc cref="ToDataMatrix(nint,bool)" />
        public static DataMatrix ToDataMatrix(byte[] data, bool deepCopy)
        {
            // mv is shared by the byte-array and Amr.Data overloads for DataMatrix.
            return Module1.mv(data, deepCopy);
        }

        /// <inheritdoc cref="ToDataMatrix(nint,bool)" />
        public static DataMatrix ToDataMatrix(global::Amr.Data data, bool deepCopy)
        {
            return Module1.mv(data, deepCopy);
        }
        /// <inheritdoc cref = "ToDataMatrixList(global::Amr.Data, bool, IList{DataMatrix})" />
        public static void ToDataMatrixList(global::Amr.Data data, bool deepCopy, IList<DataMatrix> collection){
            
            // mw serves both non-pointer list forms for DataMatrix.
            Module1.mw(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDataMatrixList(nint, bool, IList{DataMatrix})" />
        public static void ToDataMatrixList(IntPtr data, bool deepCopy, IList<DataMatrix> collection){
            
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bfo is the reader-based list routine for DataMatrix.
                Module1.bfo(br, collection);
            }
        }

        /// <inheritdoc cref="ToDataMatrixList(nint,bool,IList{DataMatrix})" />
        public static void ToDataMatrixList(byte[] data, bool deepCopy, IList<DataMatrix> collection)
        {
            Module1.mw(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDataMatrixCodeParams(nint, bool)" />
        public static DataMatrixCodeParams ToDataMatrixCodeParams(IntPtr data, bool deepCopy){
            
            DataMatrixCodeParams result;
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bjm reads one DataMatrixCodeParams; the reader lives only for this call.
                result = Module1.bjm(br);
            }

            return result;
        }

        /// <inheritdoc cref="ToDataMatrixCodeParams(nint,bool)" />
        public static DataMatrixCodeParams ToDataMatrixCodeParams(byte[] data, bool deepCopy)
        {
            // nb is the shared byte-array and Amr.Data target for DataMatrixCodeParams.
            return Module1.nb(data, deepCopy);
        }

        /// <inheritdoc cref="ToDataMatrixCodeParams(nint,bool)" />
        public static DataMatrixCodeParams ToDataMatrixCodeParams(global::Amr.Data data, bool deepCopy)
        {
            return Module1.nb(data, deepCopy);
        }
        /// <inheritdoc cref = "ToDataMatrixCodeParamsList(global::Amr.Data, bool, IList{DataMatrixCodeParams})" />
        public static void ToDataMatrixCodeParamsList(global::Amr.Data data, bool deepCopy, IList<DataMatrixCodeParams> collection){
            
            // nc fills the caller's collection for Amr.Data input.
            Module1.nc(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDataMatrixCodeParamsList(nint, bool, IList{DataMatrixCodeParams})" />
        public static void ToDataMatrixCodeParamsList(IntPtr data, bool deepCopy, IList<DataMatrixCodeParams> collection){
            
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bfm receives the reader and collection; disposal follows once it returns.
                Module1.bfm(br, collection);
            }
        }

        /// <inheritdoc cref="ToDataMatrixCodeParamsList(nint,bool,IList{DataMatrixCodeParams})" />
        public static void ToDataMatrixCodeParamsList(byte[] data, bool deepCopy, IList<DataMatrixCodeParams> collection)
        {
            Module1.nc(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDataMatrixDetectionParams(nint, bool)" />
        public static DataMatrixDetectionParams ToDataMatrixDetectionParams(IntPtr data, bool deepCopy){
            
            DataMatrixDetectionParams result;
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bjn performs the single DataMatrixDetectionParams read.
                result = Module1.bjn(br);
            }

            return result;
        }

        /// <inheritdoc cref="ToDataMatrixDetectionParams(nint,bool)" />
        public static DataMatrixDetectionParams ToDataMatrixDetectionParams(byte[] data, bool deepCopy)
        {
            // nh is shared by both non-pointer single-object overloads.
            return Module1.nh(data, deepCopy);
        }

        /// <inheritdoc cref="ToDataMatrixDetectionParams(nint,bool)" />
        public static DataMatrixDetectionParams ToDataMatrixDetectionParams(global::Amr.Data data, bool deepCopy)
        {
            return Module1.nh(data, deepCopy);
        }
        /// <inheritdoc cref = "ToDataMatrixDetectionParamsList(global::Amr.Data, bool, IList{DataMatrixDetectionParams})" />
        public static void ToDataMatrixDetectionParamsList(global::Amr.Data data, bool deepCopy, IList<DataMatrixDetectionParams> collection){
            
            // ni serves the Amr.Data and byte-array list forms alike.
            Module1.ni(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDataMatrixDetectionParamsList(nint, bool, IList{DataMatrixDetectionParams})" />
        public static void ToDataMatrixDetectionParamsList(IntPtr data, bool deepCopy, IList<DataMatrixDetectionParams> collection){
            
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bfk is the reader-based list routine for this type.
                Module1.bfk(br, collection);
            }
        }

        /// <inheritdoc cref="ToDataMatrixDetectionParamsList(nint,bool,IList{DataMatrixDetectionParams})" />
        public static void ToDataMatrixDetectionParamsList(byte[] data, bool deepCopy, IList<DataMatrixDetectionParams> collection)
        {
            Module1.ni(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDatamatrixParameters(nint, bool)" />
        public static DatamatrixParameters ToDatamatrixParameters(IntPtr data, bool deepCopy){
            
            DatamatrixParameters result;
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bjo reads one DatamatrixParameters; note the lower-case m in this type name,
                // unlike DataMatrix above.
                result = Module1.bjo(br);
            }

            return result;
        }

        /// <inheritdoc cref="ToDatamatrixParameters(nint,bool)" />
        public static DatamatrixParameters ToDatamatrixParameters(byte[] data, bool deepCopy)
        {
            // nn is the shared non-pointer target for DatamatrixParameters.
            return Module1.nn(data, deepCopy);
        }

        /// <inheritdoc cref="ToDatamatrixParameters(nint,bool)" />
        public static DatamatrixParameters ToDatamatrixParameters(global::Amr.Data data, bool deepCopy)
        {
            return Module1.nn(data, deepCopy);
        }
        /// <inheritdoc cref = "ToDatamatrixParametersList(global::Amr.Data, bool, IList{DatamatrixParameters})" />
        public static void ToDatamatrixParametersList(global::Amr.Data data, bool deepCopy, IList<DatamatrixParameters> collection){
            
            // no fills the collection for Amr.Data input; the byte-array list form calls it too.
            Module1.no(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDatamatrixParametersList(nint, bool, IList{DatamatrixParameters})" />
        public static void ToDatamatrixParametersList(IntPtr data, bool deepCopy, IList<DatamatrixParameters> collection){
            
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bfi receives the open reader together with the collection.
                Module1.bfi(br, collection);
            }
        }

        /// <inheritdoc cref="ToDatamatrixParametersList(nint,bool,IList{DatamatrixParameters})" />
        public static void ToDatamatrixParametersList(byte[] data, bool deepCopy, IList<DatamatrixParameters> collection)
        {
            Module1.no(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDetectAnomalies1ModelId(nint, bool)" />
        public static DetectAnomalies1ModelId ToDetectAnomalies1ModelId(IntPtr data, bool deepCopy){
            
            DetectAnomalies1ModelId result;
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bjp performs the single DetectAnomalies1ModelId read.
                result = Module1.bjp(br);
            }

            return result;
        }

        /// <inheritdoc cref="ToDetectAnomalies1ModelId(nint,bool)" />
        public static DetectAnomalies1ModelId ToDetectAnomalies1ModelId(byte[] data, bool deepCopy)
        {
            // nt serves both the byte-array and Amr.Data overloads.
            return Module1.nt(data, deepCopy);
        }

        /// <inheritdoc cref="ToDetectAnomalies1ModelId(nint,bool)" />
        public static DetectAnomalies1ModelId ToDetectAnomalies1ModelId(global::Amr.Data data, bool deepCopy)
        {
            return Module1.nt(data, deepCopy);
        }
        /// <inheritdoc cref = "ToDetectAnomalies1ModelIdList(global::Amr.Data, bool, IList{DetectAnomalies1ModelId})" />
        public static void ToDetectAnomalies1ModelIdList(global::Amr.Data data, bool deepCopy, IList<DetectAnomalies1ModelId> collection){
            
            // nu is the shared list target for non-pointer input.
            Module1.nu(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDetectAnomalies1ModelIdList(nint, bool, IList{DetectAnomalies1ModelId})" />
        public static void ToDetectAnomalies1ModelIdList(IntPtr data, bool deepCopy, IList<DetectAnomalies1ModelId> collection){
            
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bfg is the reader-based list routine for DetectAnomalies1ModelId.
                Module1.bfg(br, collection);
            }
        }

        /// <inheritdoc cref="ToDetectAnomalies1ModelIdList(nint,bool,IList{DetectAnomalies1ModelId})" />
        public static void ToDetectAnomalies1ModelIdList(byte[] data, bool deepCopy, IList<DetectAnomalies1ModelId> collection)
        {
            Module1.nu(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDetectAnomalies2ModelId(nint, bool)" />
        public static DetectAnomalies2ModelId ToDetectAnomalies2ModelId(IntPtr data, bool deepCopy){
            
            DetectAnomalies2ModelId result;
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bjq reads one DetectAnomalies2ModelId from the reader before disposal.
                result = Module1.bjq(br);
            }

            return result;
        }

        /// <inheritdoc cref="ToDetectAnomalies2ModelId(nint,bool)" />
        public static DetectAnomalies2ModelId ToDetectAnomalies2ModelId(byte[] data, bool deepCopy)
        {
            // nz is shared by both non-pointer overloads for this type.
            return Module1.nz(data, deepCopy);
        }

        /// <inheritdoc cref="ToDetectAnomalies2ModelId(nint,bool)" />
        public static DetectAnomalies2ModelId ToDetectAnomalies2ModelId(global::Amr.Data data, bool deepCopy)
        {
            return Module1.nz(data, deepCopy);
        }
        /// <inheritdoc cref = "ToDetectAnomalies2ModelIdList(global::Amr.Data, bool, IList{DetectAnomalies2ModelId})" />
        public static void ToDetectAnomalies2ModelIdList(global::Amr.Data data, bool deepCopy, IList<DetectAnomalies2ModelId> collection){
            
            // oa fills the caller's list for Amr.Data input.
            Module1.oa(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDetectAnomalies2ModelIdList(nint, bool, IList{DetectAnomalies2ModelId})" />
        public static void ToDetectAnomalies2ModelIdList(IntPtr data, bool deepCopy, IList<DetectAnomalies2ModelId> collection){
            
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bfe receives the reader and collection inside the using block.
                Module1.bfe(br, collection);
            }
        }

        /// <inheritdoc cref="ToDetectAnomalies2ModelIdList(nint,bool,IList{DetectAnomalies2ModelId})" />
        public static void ToDetectAnomalies2ModelIdList(byte[] data, bool deepCopy, IList<DetectAnomalies2ModelId> collection)
        {
            Module1.oa(data, deepCopy, collection);
        }

        /// <inheritdoc cref = "ToDetectFeaturesModelId(nint, bool)" />
        public static DetectFeaturesModelId ToDetectFeaturesModelId(IntPtr data, bool deepCopy){
            
            DetectFeaturesModelId result;
            using (BinaryReader br = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.Reference, int.MaxValue))
            {
                // bjr reads one DetectFeaturesModelId; the result is held in the local until after
                // disposal.
                result = Module1.bjr(br);
            }

            return result;
        }

        /// <inheritdoc cref="ToDetectFeaturesModelId(nint,bool)" />
        public static DetectFeaturesModelId ToDetectFeaturesModelId(byte[] data, bool deepCopy)
        {
            // of is the byte-array target, which the Amr.Data overload below also calls.
            return Module1.of(data, deepCopy);
        }

        /// <inheritdoc cref="ToDetectFeaturesModelId(nint,bool)" />
        public static DetectFeaturesModelId ToDetectFeaturesModelId(global::Amr.Data data, bool deepCopy)
        {
            // Same of target as above, bound with an Amr.Data argument.
            return Module1.of(data, deepCopy);
        }
    }
}
