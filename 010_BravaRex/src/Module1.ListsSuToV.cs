/*
 * Reads and writes count-prefixed lists, with one reader and one writer for each element type.
 * Each writer emits a 32-bit count, then passes every element in index order to Serializer.Write
 * through the writer's native pointer. Each reader takes the count from the stream and trims the
 * caller's list from the end down to that count. It then refills the remaining slots in place
 * through Serializer.Read and appends any further elements built by a per-type Module1 helper that
 * reads from the same reader. The stream holds only the count and the element data, so a reader
 * recovers the list only if its writer wrote the same element type in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BravaRex;
using BravaRex.Amr;
using BravaRex.Serialization;

internal partial class Module1
{
/// <summary>
/// Loads a count-prefixed list of ValueLimits into collection, reusing its existing slots. Example:
/// a list of 5 with a stored count of 3 loses its last two entries and has slots 0 to 2
/// overwritten; a list of 1 with a count of 3 has slot 0 overwritten and two new entries appended.
/// </summary>
internal static unsafe void auu(BinaryReader reader, IList<ValueLimits> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
// The count comes before any element, so the list can be resized before its elements are read.
var c = reader.ReadI32();
// Trimming removes from the tail only, so the entries kept are the ones at the lowest indices.
if ( collection.Count > c )
{
// A negative count never meets the break condition, so this loop empties the whole list and the
// for loop below reads nothing.
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
// The loop stops as soon as Count reaches c, so with a list of 5 and c of 3 it runs exactly twice.
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
// Slots that survived the trim are overwritten in order, so the first c stream elements land at
// indices 0 to c-1.
if ( i < collection.Count )
{
var value = collection[i];
// Because the argument is out, the old element is never consulted; Read supplies a whole new
// value, and storing it back is what updates the list.
Serializer.Read( reader.NativeReader.ToPointer(), out value );
collection[i] = value;
}
else
{
// Past the old length, bou reads the next element from the same reader, and appending it keeps
// index i equal to the new Count - 1.
var value = Module1.bou( reader );
collection.Add( value );
}
}
}

/// <summary>
/// Writes Count as a 32-bit integer, then each ValueLimits in index order: the layout auu reads
/// back.
/// </summary>
internal static unsafe void auv(BinaryWriter writer, IList<ValueLimits> collection)
{
// The count goes first so the reader can trim before it reads any element.
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Uses the same count, trim and fill steps as auu for TranslationLimits3D. Existing entries are
/// passed by ref, so their current contents are handed to Read.
/// </summary>
internal static unsafe void auw(BinaryReader reader, IList<TranslationLimits3D> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
// The variable is shared across iterations; each in-place slot reassigns it before the read, so no
// value carries over from one slot to the next.
TranslationLimits3D value = null;
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var existing = collection[i];
// A null slot gets a fresh instance, so Serializer.Read always receives an object rather than
// null.
value = existing ?? new TranslationLimits3D();
// Passed by ref, Read may fill the object or replace it, and whichever object results is stored
// back into the slot.
Serializer.Read( reader.NativeReader.ToPointer(), ref value );
collection[i] = value;
}
else
{
// New elements come from bot, which reads them from the same stream position.
var appended = Module1.bot( reader );
collection.Add( appended );
}
}
}

/// <summary>
/// Writes the count and then every TranslationLimits3D in order, for auw to read.
/// </summary>
internal static unsafe void aux(BinaryWriter writer, IList<TranslationLimits3D> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like auw but for TransformLimits3D, appending through bos.
/// </summary>
internal static unsafe void auy(BinaryReader reader, IList<TransformLimits3D> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
TransformLimits3D value = null;
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var existing = collection[i];
// Null slots are replaced by a new instance before the ref read.
value = existing ?? new TransformLimits3D();
Serializer.Read( reader.NativeReader.ToPointer(), ref value );
collection[i] = value;
}
else
{
var appended = Module1.bos( reader );
collection.Add( appended );
}
}
}

/// <summary>
/// Writer paired with auy, using the same count-then-elements layout.
/// </summary>
internal static unsafe void auz(BinaryWriter writer, IList<TransformLimits3D> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like auw but for ThresholdParams, appending through bor.
/// </summary>
internal static unsafe void ava(BinaryReader reader, IList<ThresholdParams> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
ThresholdParams value = null;
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var existing = collection[i];
// A missing entry is created here so the ref read has an instance to fill.
value = existing ?? new ThresholdParams();
Serializer.Read( reader.NativeReader.ToPointer(), ref value );
collection[i] = value;
}
else
{
var appended = Module1.bor( reader );
collection.Add( appended );
}
}
}

/// <summary>
/// Writer paired with ava.
/// </summary>
internal static unsafe void avb(BinaryWriter writer, IList<ThresholdParams> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Reads a TextThresholdingMethod list. Existing elements are passed by value, so Read can only
/// update the object it is given, not replace it.
/// </summary>
internal static unsafe void avc(BinaryReader reader, IList<TextThresholdingMethod> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
// A null slot is given a new object first, because Read here has no way to hand back a different
// instance.
var value = collection[i] ?? new TextThresholdingMethod();
Serializer.Read( reader.NativeReader.ToPointer(), value );
collection[i] = value;
}
else
{
// Elements beyond the old length come from boq.
var value = Module1.boq( reader );
collection.Add( value );
}
}
}

/// <summary>
/// Writer paired with avc.
/// </summary>
internal static unsafe void avd(BinaryWriter writer, IList<TextThresholdingMethod> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like avc for TextSegmentationMethod: it updates objects in place and appends through bop.
/// </summary>
internal static unsafe void ave(BinaryReader reader, IList<TextSegmentationMethod> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
// Null entries become new instances so the in-place read has a target.
var value = collection[i] ?? new TextSegmentationMethod();
Serializer.Read( reader.NativeReader.ToPointer(), value );
collection[i] = value;
}
else
{
var value = Module1.bop( reader );
collection.Add( value );
}
}
}

/// <summary>
/// Writer paired with ave.
/// </summary>
internal static unsafe void avf(BinaryWriter writer, IList<TextSegmentationMethod> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like avc for TextSegmentation: it updates objects in place and appends through boo.
/// </summary>
internal static unsafe void avg(BinaryReader reader, IList<TextSegmentation> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var value = collection[i] ?? new TextSegmentation();
Serializer.Read( reader.NativeReader.ToPointer(), value );
collection[i] = value;
}
else
{
var value = Module1.boo( reader );
collection.Add( value );
}
}
}

/// <summary>
/// Writer paired with avg.
/// </summary>
internal static unsafe void avh(BinaryWriter writer, IList<TextSegmentation> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like avc for TexemModel: it updates objects in place and appends through bon.
/// </summary>
internal static unsafe void avi(BinaryReader reader, IList<TexemModel> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var value = collection[i] ?? new TexemModel();
Serializer.Read( reader.NativeReader.ToPointer(), value );
collection[i] = value;
}
else
{
var value = Module1.bon( reader );
collection.Add( value );
}
}
}

/// <summary>
/// Writer paired with avi.
/// </summary>
internal static unsafe void avj(BinaryWriter writer, IList<TexemModel> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like avc for TensorFormat: it updates objects in place and appends through bom.
/// </summary>
internal static unsafe void avk(BinaryReader reader, IList<TensorFormat> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var value = collection[i] ?? new TensorFormat();
Serializer.Read( reader.NativeReader.ToPointer(), value );
collection[i] = value;
}
else
{
var value = Module1.bom( reader );
collection.Add( value );
}
}
}

/// <summary>
/// Writer paired with avk, using the same count-then-elements layout as the other writers.
/// </summary>
internal static unsafe void selriren(BinaryWriter writer, IList<TensorFormat> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like avc for Tensor: it updates objects in place and appends through bol.
/// </summary>
internal static unsafe void avm(BinaryReader reader, IList<Tensor> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var value = collection[i] ?? new Tensor();
Serializer.Read( reader.NativeReader.ToPointer(), value );
collection[i] = value;
}
else
{
var value = Module1.bol( reader );
collection.Add( value );
}
}
}

/// <summary>
/// Writer paired with avm.
/// </summary>
internal static unsafe void avn(BinaryWriter writer, IList<Tensor> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like avc for TelecentricCameraModel: it updates objects in place and appends through bok.
/// </summary>
internal static unsafe void avo(BinaryReader reader, IList<TelecentricCameraModel> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var value = collection[i] ?? new TelecentricCameraModel();
Serializer.Read( reader.NativeReader.ToPointer(), value );
collection[i] = value;
}
else
{
var value = Module1.bok( reader );
collection.Add( value );
}
}
}

/// <summary>
/// Writer paired with avo.
/// </summary>
internal static unsafe void avp(BinaryWriter writer, IList<TelecentricCameraModel> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like auw for TelecentricCameraBasicParams: a ref read on existing or fresh instances,
/// appending through boj.
/// </summary>
internal static unsafe void avq(BinaryReader reader, IList<TelecentricCameraBasicParams> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
TelecentricCameraBasicParams value = null;
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var existing = collection[i];
value = existing ?? new TelecentricCameraBasicParams();
Serializer.Read( reader.NativeReader.ToPointer(), ref value );
collection[i] = value;
}
else
{
var appended = Module1.boj( reader );
collection.Add( appended );
}
}
}

/// <summary>
/// Writer paired with avq.
/// </summary>
internal static unsafe void avr(BinaryWriter writer, IList<TelecentricCameraBasicParams> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like avc for SvmModel: it updates objects in place and appends through boi.
/// </summary>
internal static unsafe void avs(BinaryReader reader, IList<SvmModel> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }

var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var value = collection[i] ?? new SvmModel();
Serializer.Read( reader.NativeReader.ToPointer(), value );
collection[i] = value;
}
else
{
var value = Module1.boi( reader );
collection.Add( value );
}
}
}

/// <summary>
/// Writer paired with avs.
/// </summary>
internal static unsafe void avt(BinaryWriter writer, IList<SvmModel> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like auw for SurfaceStripe1D: a ref read on existing or fresh instances, appending through
/// boh.
/// </summary>
internal static unsafe void avu(BinaryReader reader, IList<SurfaceStripe1D> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
SurfaceStripe1D value = null;
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var existing = collection[i];
value = existing ?? new SurfaceStripe1D();
Serializer.Read( reader.NativeReader.ToPointer(), ref value );
collection[i] = value;
}
else
{
var appended = Module1.boh( reader );
collection.Add( appended );
}
}
}

/// <summary>
/// Writer paired with avu.
/// </summary>
internal static unsafe void avv(BinaryWriter writer, IList<SurfaceStripe1D> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Reads a SurfaceRidge1D list. There is no null fallback here; the current element is handed
/// straight to a ref read and the result is stored back.
/// </summary>
internal static unsafe void avw(BinaryReader reader, IList<SurfaceRidge1D> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var value = collection[i];
Serializer.Read( reader.NativeReader.ToPointer(), ref value );
collection[i] = value;
}
else
{
// Elements beyond the old length come from bog.
var value = Module1.bog( reader );
collection.Add( value );
}
}
}

/// <summary>
/// Writer paired with avw.
/// </summary>
internal static unsafe void avx(BinaryWriter writer, IList<SurfaceRidge1D> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like avw for SurfaceLocalExtremaVerification: a ref read of the current element without a
/// fallback, appending through bof.
/// </summary>
internal static unsafe void avy(BinaryReader reader, IList<SurfaceLocalExtremaVerification> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var value = collection[i];
Serializer.Read( reader.NativeReader.ToPointer(), ref value );
collection[i] = value;
}
else
{
var value = Module1.bof( reader );
collection.Add( value );
}
}
}

/// <summary>
/// Writer paired with avy.
/// </summary>
internal static unsafe void avz(BinaryWriter writer, IList<SurfaceLocalExtremaVerification> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like auw for SurfaceFormat: a ref read on existing or fresh instances, appending through
/// boe.
/// </summary>
internal static unsafe void awa(BinaryReader reader, IList<SurfaceFormat> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
SurfaceFormat value = null;
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var existing = collection[i];
value = existing ?? new SurfaceFormat();
Serializer.Read( reader.NativeReader.ToPointer(), ref value );
collection[i] = value;
}
else
{
var appended = Module1.boe( reader );
collection.Add( appended );
}
}
}

/// <summary>
/// Writer paired with awa.
/// </summary>
internal static unsafe void awb(BinaryWriter writer, IList<SurfaceFormat> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like avw for SurfaceExtremum: a ref read of the current element, appending through bod.
/// </summary>
internal static unsafe void awc(BinaryReader reader, IList<SurfaceExtremum> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var value = collection[i];
Serializer.Read( reader.NativeReader.ToPointer(), ref value );
collection[i] = value;
}
else
{
var value = Module1.bod( reader );
collection.Add( value );
}
}
}

/// <summary>
/// Writer paired with awc.
/// </summary>
internal static unsafe void awd(BinaryWriter writer, IList<SurfaceExtremum> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like avw for SurfaceEdge1D: a ref read of the current element, appending through boc.
/// </summary>
internal static unsafe void awe(BinaryReader reader, IList<SurfaceEdge1D> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var value = collection[i];
Serializer.Read( reader.NativeReader.ToPointer(), ref value );
collection[i] = value;
}
else
{
var value = Module1.boc( reader );
collection.Add( value );
}
}
}

/// <summary>
/// Writer paired with awe.
/// </summary>
internal static unsafe void awf(BinaryWriter writer, IList<SurfaceEdge1D> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}

/// <summary>
/// Works like auw for SurfaceCoordinatesFormat: a ref read on existing or fresh instances,
/// appending through bob.
/// </summary>
internal static unsafe void awg(BinaryReader reader, IList<SurfaceCoordinatesFormat> collection)
{
if ( collection == null ) { throw new ArgumentNullException("collection"); }
SurfaceCoordinatesFormat value = null;
var c = reader.ReadI32();
if ( collection.Count > c )
{
while ( collection.Count > 0 )
{
collection.RemoveAt( collection.Count - 1 );
if ( collection.Count <= c ) { break; }
}
}
for ( var i = 0; i < c; i++ )
{
if ( i < collection.Count )
{
var existing = collection[i];
// A null slot is replaced before reading, so the stored element is never left null after the read.
value = existing ?? new SurfaceCoordinatesFormat();
Serializer.Read( reader.NativeReader.ToPointer(), ref value );
collection[i] = value;
}
else
{
var appended = Module1.bob( reader );
collection.Add( appended );
}
}
}

/// <summary>
/// Writer paired with awg; it writes the count, then every element in index order.
/// </summary>
internal static unsafe void awh(BinaryWriter writer, IList<SurfaceCoordinatesFormat> collection)
{
writer.WriteI32( collection.Count );
for ( var i = 0; i < collection.Count; i++ )
{
var value = collection[i];
Serializer.Write( writer.NativeWriter.ToPointer(), value );
}
}
}
