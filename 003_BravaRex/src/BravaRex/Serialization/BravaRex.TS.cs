/*
 * Reads serialized values of many model and parameter types by forwarding each call to a matching
 * NativeSerializer method, so Serializer offers one overloaded Read name in which the static type
 * of value picks the target. Most types get five routes: a Stream, a byte array, an IntPtr that
 * fixes deepCopy to true, an IntPtr with an explicit deepCopy flag, and a raw void* reader cast to
 * NativeInterop.BinaryReader*. No method here holds state, checks arguments or catches exceptions,
 * so every result, failure and effect of deepCopy comes from NativeSerializer. Each type keeps one
 * passing mode across its routes: out, ref, or plain by value.
 */
namespace BravaRex.Serialization
{
	public partial class Serializer
	{
		/// <summary>
		/// CudaDevice is read from a raw IntPtr with an explicit deepCopy flag that is passed on
		/// unchanged. EditorBrowsable Never hides this overload from IntelliSense completion, as it
		/// does every IntPtr and void* overload in this class, but the method stays callable.
		/// Because value is ref, the caller must assign the variable before the call, and
		/// ReadCudaDevice works on the caller's own variable, so in-place changes and a full
		/// replacement both reach the caller.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref global::BravaRex.CudaDevice value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			// The U1 MarshalAs on deepCopy sets a one-byte boolean layout for marshaled calls; in
			// this direct managed call the bool is simply copied into ReadCudaDevice with no
			// default applied.
			global::NativeSerializer.ReadCudaDevice(data, ref value, deepCopy);
		}

		/// <summary>
		/// The pointer parameter makes this method unsafe, so any caller must itself be in an
		/// unsafe context to pass a void* here.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref global::BravaRex.CudaDevice value)
		{
			// The cast only reinterprets the address as NativeInterop.BinaryReader* and checks
			// nothing, not even null, so the pointer must address a live reader. Reader routes
			// whose value is ref or passed by value call a method with a FromReader suffix, while
			// out-typed reader routes call a plain-named overload that takes the reader pointer.
			global::NativeSerializer.ReadCudaDeviceFromReader((global::NativeInterop.BinaryReader*)reader, ref value);
		}

		/// <summary>
		/// Binds only when the caller writes out with a CoordinateSystem2D variable; ref or no
		/// modifier will not match, because each type's routes keep one passing mode. As value is
		/// out, ReadCoordinateSystem2D must assign it on every normal return, and whatever the
		/// variable held before is discarded.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, out CoordinateSystem2D value)
		{
			// Nothing here catches, so any exception from ReadCoordinateSystem2D reaches the
			// caller, and the out variable then counts as unassigned at the call site.
			global::NativeSerializer.ReadCoordinateSystem2D(stream, out value);
		}

		/// <summary>
		/// A null literal as data does not compile without a cast, because it converts equally well
		/// to Stream and to byte[] and the call is ambiguous; a typed null variable binds and is
		/// passed on as null.
		/// </summary>
		public static void Read(byte[] data, out CoordinateSystem2D value)
		{
			global::NativeSerializer.ReadCoordinateSystem2D(data, out value);
		}

		/// <summary>
		/// Supplies true as deepCopy. Worked example: Read(ptr, out CoordinateSystem2D cs) becomes
		/// ReadCoordinateSystem2D(ptr, out cs, true), which is the same as calling the overload
		/// below with true written out.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out CoordinateSystem2D value)
		{
			global::NativeSerializer.ReadCoordinateSystem2D(data, out value, true);
		}

		/// <summary>
		/// Forwards deepCopy as given, so Read(ptr, out cs, false) reaches
		/// ReadCoordinateSystem2D(ptr, out cs, false); among the IntPtr routes only this
		/// three-argument form can pass false.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out CoordinateSystem2D value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadCoordinateSystem2D(data, out value, deepCopy);
		}

		/// <summary>
		/// As with every out-typed value here, the reader route reuses the plain
		/// ReadCoordinateSystem2D name with a BinaryReader* argument rather than a FromReader
		/// method, and the cast carries the same unchecked-address requirement.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, out CoordinateSystem2D value)
		{
			global::NativeSerializer.ReadCoordinateSystem2D((global::NativeInterop.BinaryReader*)reader, out value);
		}

		/// <summary>
		/// ConfusionTable is taken by value, so the caller writes no modifier. The ref passed on
		/// points at this method's own parameter, not at the caller's variable. If
		/// ReadConfusionTable assigns a new value to it, that assignment stays local and is dropped
		/// on return, so results reach the caller only through changes made via what value refers
		/// to.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, ConfusionTable value)
		{
			global::NativeSerializer.ReadConfusionTable(stream, ref value);
		}

		/// <summary>
		/// Same parameter-local ref as the Stream form, with a byte array as the source; the
		/// caller's argument still names what it named before the call.
		/// </summary>
		public static void Read(byte[] data, ConfusionTable value)
		{
			global::NativeSerializer.ReadConfusionTable(data, ref value);
		}

		/// <summary>
		/// Example: Read(ptr, table) runs ReadConfusionTable(ptr, ref table, true), where table is
		/// this method's copy of the caller's argument. Every two-argument IntPtr route in this
		/// class supplies true in the same way.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, ConfusionTable value)
		{
			global::NativeSerializer.ReadConfusionTable(data, ref value, true);
		}

		/// <summary>
		/// Forwards the caller's deepCopy together with a ref to the local parameter; the flag's
		/// value does not change the rule that a replacement assigned to value is not seen by the
		/// caller.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, ConfusionTable value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadConfusionTable(data, ref value, deepCopy);
		}

		/// <summary>
		/// Here value goes to ReadConfusionTableFromReader without ref, unlike the other four
		/// ConfusionTable routes, so that method cannot reassign even this local parameter and can
		/// act only through what value refers to.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, ConfusionTable value)
		{
			global::NativeSerializer.ReadConfusionTableFromReader((global::NativeInterop.BinaryReader*)reader, value);
		}

		/// <summary>
		/// COMModelFull follows the ConfusionTable pattern: no modifier at the call site, a ref to
		/// the local parameter on the Stream, byte[] and IntPtr routes, and a plain argument on the
		/// reader route.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, COMModelFull value)
		{
			global::NativeSerializer.ReadCOMModelFull(stream, ref value);
		}

		public static void Read(byte[] data, COMModelFull value)
		{
			global::NativeSerializer.ReadCOMModelFull(data, ref value);
		}

		/// <summary>
		/// Defaults deepCopy to true: Read(ptr, model) becomes ReadCOMModelFull(ptr, ref model,
		/// true), with model being this method's parameter.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, COMModelFull value)
		{
			global::NativeSerializer.ReadCOMModelFull(data, ref value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, COMModelFull value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadCOMModelFull(data, ref value, deepCopy);
		}

		/// <summary>
		/// ReadCOMModelFullFromReader receives value without ref, so only changes made through the
		/// referenced data can come back to the caller.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, COMModelFull value)
		{
			global::NativeSerializer.ReadCOMModelFullFromReader((global::NativeInterop.BinaryReader*)reader, value);
		}

		/// <summary>
		/// The static type of value chooses between this COMModel set and the COMModelFull set, and
		/// an exact type match wins overload resolution. The same pattern applies here: no modifier
		/// at the call site and a ref to the local parameter.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, COMModel value)
		{
			global::NativeSerializer.ReadCOMModel(stream, ref value);
		}

		public static void Read(byte[] data, COMModel value)
		{
			global::NativeSerializer.ReadCOMModel(data, ref value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, COMModel value)
		{
			// Example: Read(ptr, model) calls ReadCOMModel(ptr, ref model, true).
			global::NativeSerializer.ReadCOMModel(data, ref value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, COMModel value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadCOMModel(data, ref value, deepCopy);
		}

		/// <summary>
		/// The reader route hands value to ReadCOMModelFromReader without ref, matching the other
		/// by-value reader routes.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, COMModel value)
		{
			global::NativeSerializer.ReadCOMModelFromReader((global::NativeInterop.BinaryReader*)reader, value);
		}

		/// <summary>
		/// ColorThresholdParams is passed ref with [In][Out]. C# requires the caller to assign the
		/// variable first, and ReadColorThresholdParams works on that same variable, so it can read
		/// the existing contents and any replacement is visible afterwards. The In and Out
		/// attributes guide interop marshaling only; in this managed call, plain ref semantics
		/// decide what happens.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ColorThresholdParams value)
		{
			global::NativeSerializer.ReadColorThresholdParams(stream, ref value);
		}

		public static void Read(byte[] data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ColorThresholdParams value)
		{
			global::NativeSerializer.ReadColorThresholdParams(data, ref value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ColorThresholdParams value)
		{
			// Example: Read(ptr, ref p) runs ReadColorThresholdParams(ptr, ref p, true), and the
			// caller's p is the storage that gets updated.
			global::NativeSerializer.ReadColorThresholdParams(data, ref value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ColorThresholdParams value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadColorThresholdParams(data, ref value, deepCopy);
		}

		/// <summary>
		/// Uses ReadColorThresholdParamsFromReader and still passes ref, as every ref-typed reader
		/// route here does, so the caller's variable is updated directly.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ColorThresholdParams value)
		{
			global::NativeSerializer.ReadColorThresholdParamsFromReader((global::NativeInterop.BinaryReader*)reader, ref value);
		}

		/// <summary>
		/// CodeDetectionParameters uses the same [In][Out] ref passing. Passing an unassigned local
		/// here does not compile, unlike the out-typed sets, where any variable can be passed.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CodeDetectionParameters value)
		{
			global::NativeSerializer.ReadCodeDetectionParameters(stream, ref value);
		}

		public static void Read(byte[] data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CodeDetectionParameters value)
		{
			global::NativeSerializer.ReadCodeDetectionParameters(data, ref value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CodeDetectionParameters value)
		{
			// Supplies true as deepCopy: Read(ptr, ref c) becomes ReadCodeDetectionParameters(ptr,
			// ref c, true).
			global::NativeSerializer.ReadCodeDetectionParameters(data, ref value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CodeDetectionParameters value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadCodeDetectionParameters(data, ref value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CodeDetectionParameters value)
		{
			// Reader pointer cast, then the FromReader variant with the caller's variable passed
			// by ref.
			global::NativeSerializer.ReadCodeDetectionParametersFromReader((global::NativeInterop.BinaryReader*)reader, ref value);
		}

		/// <summary>
		/// Code128Parameters is out-typed, so Read(stream, out var p) can declare the variable
		/// inline and needs no earlier value; ReadCode128Parameters must assign it before any
		/// normal return.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, out Code128Parameters value)
		{
			global::NativeSerializer.ReadCode128Parameters(stream, out value);
		}

		public static void Read(byte[] data, out Code128Parameters value)
		{
			global::NativeSerializer.ReadCode128Parameters(data, out value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out Code128Parameters value)
		{
			// Two-argument IntPtr form: Read(ptr, out p) becomes ReadCode128Parameters(ptr, out p,
			// true).
			global::NativeSerializer.ReadCode128Parameters(data, out value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out Code128Parameters value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadCode128Parameters(data, out value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, out Code128Parameters value)
		{
			// Out-typed reader naming: the plain ReadCode128Parameters overload takes the cast
			// reader pointer.
			global::NativeSerializer.ReadCode128Parameters((global::NativeInterop.BinaryReader*)reader, out value);
		}

		/// <summary>
		/// CodabarParameters is ref with [In][Out], so any change ReadCodabarParameters makes lands
		/// in the caller's own variable. A caller that needs the earlier contents must copy them
		/// before the call.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CodabarParameters value)
		{
			global::NativeSerializer.ReadCodabarParameters(stream, ref value);
		}

		public static void Read(byte[] data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CodabarParameters value)
		{
			global::NativeSerializer.ReadCodabarParameters(data, ref value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CodabarParameters value)
		{
			// Defaults deepCopy to true for ReadCodabarParameters.
			global::NativeSerializer.ReadCodabarParameters(data, ref value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CodabarParameters value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadCodabarParameters(data, ref value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CodabarParameters value)
		{
			global::NativeSerializer.ReadCodabarParametersFromReader((global::NativeInterop.BinaryReader*)reader, ref value);
		}

		/// <summary>
		/// ClassifyObjectModelId uses the same ref passing. On this Stream route the source is
		/// whatever stream the caller provides; this method does not open, seek or dispose it, so
		/// position and lifetime stay the caller's concern.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ClassifyObjectModelId value)
		{
			global::NativeSerializer.ReadClassifyObjectModelId(stream, ref value);
		}

		public static void Read(byte[] data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ClassifyObjectModelId value)
		{
			global::NativeSerializer.ReadClassifyObjectModelId(data, ref value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ClassifyObjectModelId value)
		{
			// Example: Read(ptr, ref id) reaches ReadClassifyObjectModelId(ptr, ref id, true).
			global::NativeSerializer.ReadClassifyObjectModelId(data, ref value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ClassifyObjectModelId value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadClassifyObjectModelId(data, ref value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ClassifyObjectModelId value)
		{
			global::NativeSerializer.ReadClassifyObjectModelIdFromReader((global::NativeInterop.BinaryReader*)reader, ref value);
		}

		/// <summary>
		/// ClassifiedRectangle is ref with [In][Out]. The byte[] form below takes no offset or
		/// length, so ReadClassifiedRectangle receives the whole array as given.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ClassifiedRectangle value)
		{
			global::NativeSerializer.ReadClassifiedRectangle(stream, ref value);
		}

		public static void Read(byte[] data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ClassifiedRectangle value)
		{
			global::NativeSerializer.ReadClassifiedRectangle(data, ref value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ClassifiedRectangle value)
		{
			// Defaults deepCopy to true; the caller's rectangle variable is updated through ref.
			global::NativeSerializer.ReadClassifiedRectangle(data, ref value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ClassifiedRectangle value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadClassifiedRectangle(data, ref value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref ClassifiedRectangle value)
		{
			global::NativeSerializer.ReadClassifiedRectangleFromReader((global::NativeInterop.BinaryReader*)reader, ref value);
		}

		/// <summary>
		/// ClassConfidence is out-typed. Inside ReadClassConfidence the parameter counts as
		/// unassigned under C# rules, so whatever the caller's variable held cannot be read there
		/// and is replaced.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, out ClassConfidence value)
		{
			global::NativeSerializer.ReadClassConfidence(stream, out value);
		}

		public static void Read(byte[] data, out ClassConfidence value)
		{
			global::NativeSerializer.ReadClassConfidence(data, out value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out ClassConfidence value)
		{
			// Example: Read(ptr, out c) becomes ReadClassConfidence(ptr, out c, true).
			global::NativeSerializer.ReadClassConfidence(data, out value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out ClassConfidence value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadClassConfidence(data, out value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, out ClassConfidence value)
		{
			// Out-typed reader route, so the plain ReadClassConfidence overload takes the cast
			// pointer.
			global::NativeSerializer.ReadClassConfidence((global::NativeInterop.BinaryReader*)reader, out value);
		}

		/// <summary>
		/// CircleFittingField is out-typed: the call site writes out, needs no prior value, and
		/// gets an assigned variable after a normal return.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, out CircleFittingField value)
		{
			global::NativeSerializer.ReadCircleFittingField(stream, out value);
		}

		public static void Read(byte[] data, out CircleFittingField value)
		{
			global::NativeSerializer.ReadCircleFittingField(data, out value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out CircleFittingField value)
		{
			// Defaults deepCopy to true for ReadCircleFittingField.
			global::NativeSerializer.ReadCircleFittingField(data, out value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out CircleFittingField value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadCircleFittingField(data, out value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, out CircleFittingField value)
		{
			global::NativeSerializer.ReadCircleFittingField((global::NativeInterop.BinaryReader*)reader, out value);
		}

		/// <summary>
		/// Circle3D and Circle2D use different passing modes. Circle3D is ref and needs an assigned
		/// variable, while Circle2D below is out, so writing the wrong modifier makes the call fail
		/// to bind.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref Circle3D value)
		{
			global::NativeSerializer.ReadCircle3D(stream, ref value);
		}

		public static void Read(byte[] data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref Circle3D value)
		{
			global::NativeSerializer.ReadCircle3D(data, ref value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref Circle3D value)
		{
			// Example: Read(ptr, ref circle) calls ReadCircle3D(ptr, ref circle, true).
			global::NativeSerializer.ReadCircle3D(data, ref value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref Circle3D value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadCircle3D(data, ref value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref Circle3D value)
		{
			// FromReader variant with ref, so ReadCircle3DFromReader updates the caller's variable
			// directly.
			global::NativeSerializer.ReadCircle3DFromReader((global::NativeInterop.BinaryReader*)reader, ref value);
		}

		/// <summary>
		/// Circle2D is out-typed, unlike Circle3D above: Read(stream, out var c) is the form that
		/// binds.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, out Circle2D value)
		{
			global::NativeSerializer.ReadCircle2D(stream, out value);
		}

		public static void Read(byte[] data, out Circle2D value)
		{
			global::NativeSerializer.ReadCircle2D(data, out value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out Circle2D value)
		{
			// Defaults deepCopy to true: Read(ptr, out c) becomes ReadCircle2D(ptr, out c, true).
			global::NativeSerializer.ReadCircle2D(data, out value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out Circle2D value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadCircle2D(data, out value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, out Circle2D value)
		{
			global::NativeSerializer.ReadCircle2D((global::NativeInterop.BinaryReader*)reader, out value);
		}

		/// <summary>
		/// CharacterSample uses the by-value pattern: Read(stream, sample) with no modifier, a ref
		/// to this method's parameter passed on, and results visible to the caller only through
		/// what sample refers to.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, CharacterSample value)
		{
			global::NativeSerializer.ReadCharacterSample(stream, ref value);
		}

		public static void Read(byte[] data, CharacterSample value)
		{
			global::NativeSerializer.ReadCharacterSample(data, ref value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, CharacterSample value)
		{
			// Example: Read(ptr, sample) runs ReadCharacterSample(ptr, ref sample, true), where
			// sample is the local parameter.
			global::NativeSerializer.ReadCharacterSample(data, ref value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, CharacterSample value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadCharacterSample(data, ref value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, CharacterSample value)
		{
			// Reader route passes sample to ReadCharacterSampleFromReader without ref.
			global::NativeSerializer.ReadCharacterSampleFromReader((global::NativeInterop.BinaryReader*)reader, value);
		}

		/// <summary>
		/// CharacterFeatures is ref with [In][Out]; the caller's assigned variable is the one
		/// ReadCharacterFeatures reads and writes.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CharacterFeatures value)
		{
			global::NativeSerializer.ReadCharacterFeatures(stream, ref value);
		}

		public static void Read(byte[] data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CharacterFeatures value)
		{
			global::NativeSerializer.ReadCharacterFeatures(data, ref value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CharacterFeatures value)
		{
			// Defaults deepCopy to true for ReadCharacterFeatures.
			global::NativeSerializer.ReadCharacterFeatures(data, ref value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CharacterFeatures value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadCharacterFeatures(data, ref value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref CharacterFeatures value)
		{
			global::NativeSerializer.ReadCharacterFeaturesFromReader((global::NativeInterop.BinaryReader*)reader, ref value);
		}

		/// <summary>
		/// ByteBuffer is read by the by-value pattern. A replacement buffer assigned by
		/// ReadByteBuffer would stay in this method's parameter and be dropped on return, so
		/// results can come back only through the object the caller passed.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, ByteBuffer value)
		{
			global::NativeSerializer.ReadByteBuffer(stream, ref value);
		}

		public static void Read(byte[] data, ByteBuffer value)
		{
			global::NativeSerializer.ReadByteBuffer(data, ref value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, ByteBuffer value)
		{
			// Example: Read(ptr, buffer) becomes ReadByteBuffer(ptr, ref buffer, true), with
			// buffer being the local copy of the argument.
			global::NativeSerializer.ReadByteBuffer(data, ref value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, ByteBuffer value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadByteBuffer(data, ref value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, ByteBuffer value)
		{
			// ReadByteBufferFromReader gets buffer without ref, consistent with the other by-value
			// reader routes.
			global::NativeSerializer.ReadByteBufferFromReader((global::NativeInterop.BinaryReader*)reader, value);
		}

		/// <summary>
		/// Box3D is ref with [In][Out], while Box below is out; the modifier the caller writes must
		/// match, or the call does not bind.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref Box3D value)
		{
			global::NativeSerializer.ReadBox3D(stream, ref value);
		}

		public static void Read(byte[] data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref Box3D value)
		{
			global::NativeSerializer.ReadBox3D(data, ref value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref Box3D value)
		{
			// Defaults deepCopy to true: Read(ptr, ref box) calls ReadBox3D(ptr, ref box, true).
			global::NativeSerializer.ReadBox3D(data, ref value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref Box3D value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadBox3D(data, ref value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref Box3D value)
		{
			global::NativeSerializer.ReadBox3DFromReader((global::NativeInterop.BinaryReader*)reader, ref value);
		}

		/// <summary>
		/// Box is out-typed, so ReadBox must assign it on every normal return and ignores any
		/// earlier contents.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, out Box value)
		{
			global::NativeSerializer.ReadBox(stream, out value);
		}

		public static void Read(byte[] data, out Box value)
		{
			global::NativeSerializer.ReadBox(data, out value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out Box value)
		{
			// Example: Read(ptr, out b) becomes ReadBox(ptr, out b, true).
			global::NativeSerializer.ReadBox(data, out value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out Box value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadBox(data, out value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, out Box value)
		{
			global::NativeSerializer.ReadBox((global::NativeInterop.BinaryReader*)reader, out value);
		}

		/// <summary>
		/// Reads a single bool into an out variable. Both the result and the deepCopy option are
		/// bool in the overloads below, but value is always out, so the modifier tells them apart.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, out bool value)
		{
			global::NativeSerializer.ReadBool(stream, out value);
		}

		public static void Read(byte[] data, out bool value)
		{
			global::NativeSerializer.ReadBool(data, out value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out bool value)
		{
			// Example: Read(ptr, out bool flag) calls ReadBool(ptr, out flag, true): flag receives
			// the decoded value, and true is only the deepCopy option.
			global::NativeSerializer.ReadBool(data, out value, true);
		}

		/// <summary>
		/// Read(ptr, out flag, false) binds here, as only this IntPtr overload takes a third
		/// argument; false goes to ReadBool as deepCopy, not as the result.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out bool value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadBool(data, out value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, out bool value)
		{
			global::NativeSerializer.ReadBool((global::NativeInterop.BinaryReader*)reader, out value);
		}

		/// <summary>
		/// BlobSplittingParams is out-typed; no prior value is needed, and the variable is assigned
		/// after a normal return.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, out BlobSplittingParams value)
		{
			global::NativeSerializer.ReadBlobSplittingParams(stream, out value);
		}

		public static void Read(byte[] data, out BlobSplittingParams value)
		{
			global::NativeSerializer.ReadBlobSplittingParams(data, out value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out BlobSplittingParams value)
		{
			// Defaults deepCopy to true for ReadBlobSplittingParams.
			global::NativeSerializer.ReadBlobSplittingParams(data, out value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out BlobSplittingParams value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadBlobSplittingParams(data, out value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, out BlobSplittingParams value)
		{
			global::NativeSerializer.ReadBlobSplittingParams((global::NativeInterop.BinaryReader*)reader, out value);
		}

		/// <summary>
		/// BarcodeParams is out-typed and follows the same five routes as the other out-typed
		/// values.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, out BarcodeParams value)
		{
			global::NativeSerializer.ReadBarcodeParams(stream, out value);
		}

		public static void Read(byte[] data, out BarcodeParams value)
		{
			global::NativeSerializer.ReadBarcodeParams(data, out value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out BarcodeParams value)
		{
			// Example: Read(ptr, out bp) becomes ReadBarcodeParams(ptr, out bp, true).
			global::NativeSerializer.ReadBarcodeParams(data, out value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out BarcodeParams value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadBarcodeParams(data, out value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, out BarcodeParams value)
		{
			global::NativeSerializer.ReadBarcodeParams((global::NativeInterop.BinaryReader*)reader, out value);
		}

		/// <summary>
		/// BarcodeLength is out-typed; the caller writes out, and ReadBarcodeLength supplies the
		/// value.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, out BarcodeLength value)
		{
			global::NativeSerializer.ReadBarcodeLength(stream, out value);
		}

		public static void Read(byte[] data, out BarcodeLength value)
		{
			global::NativeSerializer.ReadBarcodeLength(data, out value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out BarcodeLength value)
		{
			// Defaults deepCopy to true for ReadBarcodeLength.
			global::NativeSerializer.ReadBarcodeLength(data, out value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out BarcodeLength value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadBarcodeLength(data, out value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, out BarcodeLength value)
		{
			global::NativeSerializer.ReadBarcodeLength((global::NativeInterop.BinaryReader*)reader, out value);
		}

		/// <summary>
		/// BarcodeGradingDiagnostic is out-typed, so any earlier contents of the caller's variable
		/// are ignored and replaced.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, out BarcodeGradingDiagnostic value)
		{
			global::NativeSerializer.ReadBarcodeGradingDiagnostic(stream, out value);
		}

		public static void Read(byte[] data, out BarcodeGradingDiagnostic value)
		{
			global::NativeSerializer.ReadBarcodeGradingDiagnostic(data, out value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out BarcodeGradingDiagnostic value)
		{
			// Example: Read(ptr, out d) calls ReadBarcodeGradingDiagnostic(ptr, out d, true).
			global::NativeSerializer.ReadBarcodeGradingDiagnostic(data, out value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out BarcodeGradingDiagnostic value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadBarcodeGradingDiagnostic(data, out value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, out BarcodeGradingDiagnostic value)
		{
			global::NativeSerializer.ReadBarcodeGradingDiagnostic((global::NativeInterop.BinaryReader*)reader, out value);
		}

		/// <summary>
		/// BarcodeGrades uses the by-value pattern: no modifier at the call site, and a ref to this
		/// method's parameter for the Stream, byte[] and IntPtr routes, so a replacement assigned
		/// by ReadBarcodeGrades is not seen by the caller.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, BarcodeGrades value)
		{
			global::NativeSerializer.ReadBarcodeGrades(stream, ref value);
		}

		public static void Read(byte[] data, BarcodeGrades value)
		{
			global::NativeSerializer.ReadBarcodeGrades(data, ref value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, BarcodeGrades value)
		{
			// Example: Read(ptr, grades) becomes ReadBarcodeGrades(ptr, ref grades, true), with
			// grades being the local parameter.
			global::NativeSerializer.ReadBarcodeGrades(data, ref value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, BarcodeGrades value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadBarcodeGrades(data, ref value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, BarcodeGrades value)
		{
			// Reader route passes grades to ReadBarcodeGradesFromReader without ref.
			global::NativeSerializer.ReadBarcodeGradesFromReader((global::NativeInterop.BinaryReader*)reader, value);
		}

		/// <summary>
		/// BarcodeDetectionParams is out-typed; ReadBarcodeDetectionParams must assign it on every
		/// normal return.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, out BarcodeDetectionParams value)
		{
			global::NativeSerializer.ReadBarcodeDetectionParams(stream, out value);
		}

		public static void Read(byte[] data, out BarcodeDetectionParams value)
		{
			global::NativeSerializer.ReadBarcodeDetectionParams(data, out value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out BarcodeDetectionParams value)
		{
			// Defaults deepCopy to true: Read(ptr, out p) calls ReadBarcodeDetectionParams(ptr,
			// out p, true).
			global::NativeSerializer.ReadBarcodeDetectionParams(data, out value, true);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, out BarcodeDetectionParams value, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool deepCopy)
		{
			global::NativeSerializer.ReadBarcodeDetectionParams(data, out value, deepCopy);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static unsafe void Read(void* reader, out BarcodeDetectionParams value)
		{
			global::NativeSerializer.ReadBarcodeDetectionParams((global::NativeInterop.BinaryReader*)reader, out value);
		}

		/// <summary>
		/// Barcode is ref with [In][Out], so the caller must assign the variable first, and
		/// ReadBarcode updates that same variable.
		/// </summary>
		public static void Read(global::System.IO.Stream stream, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref Barcode value)
		{
			global::NativeSerializer.ReadBarcode(stream, ref value);
		}

		public static void Read(byte[] data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref Barcode value)
		{
			global::NativeSerializer.ReadBarcode(data, ref value);
		}

		/// <summary>
		/// Example: Read(ptr, ref bc) reaches ReadBarcode(ptr, ref bc, true), and any change lands
		/// in the caller's bc.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void Read(global::System.IntPtr data, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.Out] ref Barcode value)
		{
			global::NativeSerializer.ReadBarcode(data, ref value, true);
		}
	}
}
