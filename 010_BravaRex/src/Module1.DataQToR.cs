/*
 * Converts QuadraticFunction, Range, RangeThresholdParams and ReadCharactersModelId values, singly
 * or as lists, to and from Amr.Data and byte arrays by passing them through an in-memory binary
 * buffer. Each FromData method has the data's own Amr type write it into a BinaryWriter, then
 * opens a BinaryReader over that writer's buffer and hands it to a per-type reading helper. Each
 * ToData method first writes the value into a writer, then asks the Amr type registered under
 * typeName to read an Amr.Data back from the same buffer. ToByteArray methods build that Amr.Data,
 * write it once more with the named type and export the writer's bytes. The deepCopy flag picks
 * DeepCopy or NoCopy, and the writers and readers in a call all use that same mode.
 */
using System;

using System.Collections.Generic;

internal partial class Module1 {
    
    /// <summary>
    /// Rebuilds one QuadraticFunction from an Amr.Data by serializing the data into a buffer and
    /// reading it back, with bmv producing the value that is returned from the reader.
    /// </summary>
    internal static BravaRex.QuadraticFunction QuadraticFunctionFromData(Amr.Data data, bool deepCopy) {
        // The check runs before any writer is created, so a null argument raises
        // ArgumentNullException and there is nothing yet to dispose.
        if (ReferenceEquals(data, null)) {
            throw new ArgumentNullException("data");
        }
        // The same ternary sets the mode for this writer and for the reader below: deepCopy true
        // gives DeepCopy for both, false gives NoCopy for both.
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            // The type carried by the data itself decides how it is laid out in the buffer, not a
            // caller-supplied name, so the reading helper has to accept that layout.
            data.Type.WriteDataToBinary(writer, data);
            // The reader is built over writer.Buffer and used inside the writer's using block, so
            // the writer is not disposed until reading has finished; moving the reader outside
            // this block would leave it reading from a disposed writer.
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                // Returning from inside both using blocks still disposes the reader and then the
                // writer, after bmv has produced its value.
                return bmv(reader);
            }
        }
    }
    
    /// <summary>
    /// Fills a caller-supplied list instead of returning a value; ayu receives both the reader and
    /// the list, and both data and value are checked for null before any buffer work.
    /// </summary>
    internal static void QuadraticFunctionsFromData(Amr.Data data, bool deepCopy, IList<BravaRex.QuadraticFunction> value) {
        if (ReferenceEquals(data, null)) {
            throw new ArgumentNullException("data");
        }
        // The list is compared with == while data uses ReferenceEquals, which ignores any ==
        // overload on Amr.Data.
        if (value == null) {
            throw new ArgumentNullException("value");
        }
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            data.Type.WriteDataToBinary(writer, data);
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                ayu(reader, value);
            }
        }
    }
    
    /// <summary>
    /// Runs the opposite way from QuadraticFunctionFromData: BravaRex's Serializer writes the value
    /// into the buffer, and the Amr type named by typeName reads it back as Amr.Data.
    /// </summary>
    internal static unsafe Amr.Data QuadraticFunctionToData(BravaRex.QuadraticFunction value, bool deepCopy, string typeName) {
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            // The serializer writes through a raw pointer taken from the writer, which is why the
            // method is declared unsafe; the pointer is only used while the writer is still inside
            // its using block.
            BravaRex.Serialization.Serializer.Write(writer.NativeWriter.ToPointer(), value);
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                // typeName is looked up in Amr.Type.Env on each call, and the named type decides
                // how the bytes are interpreted, so it has to match what Serializer.Write produced
                // for this value.
                return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
            }
        }
    }
    
    /// <summary>
    /// The whole list is written by ayv instead of Serializer.Write and comes back as one Amr.Data
    /// of the named type, not one per element.
    /// </summary>
    internal static Amr.Data QuadraticFunctionsToData(IList<BravaRex.QuadraticFunction> value, bool deepCopy, string typeName) {
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            ayv(writer, value);
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
            }
        }
    }
    
    /// <summary>
    /// Takes two passes: QuadraticFunctionToData turns the value into Amr.Data, then that data is
    /// written again under the same named type and the writer's contents are exported as the
    /// returned array.
    /// </summary>
    internal static byte[] QuadraticFunctionToByteArray(BravaRex.QuadraticFunction value, bool deepCopy, string typeName) {
        Amr.Data data = QuadraticFunctionToData(value, deepCopy, typeName);
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            // Writes with the type looked up from typeName rather than data.Type, so the bytes
            // follow the same named type that built the data.
            Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
            return writer.ExportData();
        }
    }
    
    /// <summary>
    /// Same two-pass path as the single-value version, with QuadraticFunctionsToData building the
    /// intermediate Amr.Data; deepCopy is passed to that call and also sets the mode of the second
    /// writer.
    /// </summary>
    internal static byte[] QuadraticFunctionsToByteArray(IList<BravaRex.QuadraticFunction> value, bool deepCopy, string typeName) {
        Amr.Data data = QuadraticFunctionsToData(value, deepCopy, typeName);
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
            return writer.ExportData();
        }
    }
    
    /// <summary>
    /// Range counterpart of QuadraticFunctionFromData, with the same null check and buffer round
    /// trip; bmw turns the reader into the returned Range.
    /// </summary>
    internal static BravaRex.Range RangeFromData(Amr.Data data, bool deepCopy) {
        if (ReferenceEquals(data, null)) {
            throw new ArgumentNullException("data");
        }
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            data.Type.WriteDataToBinary(writer, data);
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                return bmw(reader);
            }
        }
    }
    
    /// <summary>
    /// The caller supplies the target list, and ays receives it together with the reader; a null
    /// data or a null list throws before any buffer is created.
    /// </summary>
    internal static void RangesFromData(Amr.Data data, bool deepCopy, IList<BravaRex.Range> value) {
        if (ReferenceEquals(data, null)) {
            throw new ArgumentNullException("data");
        }
        if (value == null) {
            throw new ArgumentNullException("value");
        }
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            data.Type.WriteDataToBinary(writer, data);
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                ays(reader, value);
            }
        }
    }
    
    /// <summary>
    /// Serializes one Range with Serializer.Write and lets the type named by typeName read it back,
    /// so typeName must name a type whose binary reading matches a serialized Range.
    /// </summary>
    internal static unsafe Amr.Data RangeToData(BravaRex.Range value, bool deepCopy, string typeName) {
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            BravaRex.Serialization.Serializer.Write(writer.NativeWriter.ToPointer(), value);
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
            }
        }
    }
    
    /// <summary>
    /// ayt writes the whole list into the writer before the named type reads a single Amr.Data back
    /// from that buffer.
    /// </summary>
    internal static Amr.Data RangesToData(IList<BravaRex.Range> value, bool deepCopy, string typeName) {
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            ayt(writer, value);
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
            }
        }
    }
    
    /// <summary>
    /// Combines RangeToData with a second write under the same named type, and returns whatever the
    /// writer exports after that write.
    /// </summary>
    internal static byte[] RangeToByteArray(BravaRex.Range value, bool deepCopy, string typeName) {
        Amr.Data data = RangeToData(value, deepCopy, typeName);
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
            return writer.ExportData();
        }
    }
    
    /// <summary>
    /// Range-list variant of the two-pass path: RangesToData builds the data, which is then
    /// rewritten by the named type and exported.
    /// </summary>
    internal static byte[] RangesToByteArray(IList<BravaRex.Range> value, bool deepCopy, string typeName) {
        Amr.Data data = RangesToData(value, deepCopy, typeName);
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
            return writer.ExportData();
        }
    }
    
    /// <summary>
    /// Same round trip as the other FromData methods, with bmx reading the RangeThresholdParams
    /// that is returned.
    /// </summary>
    internal static BravaRex.RangeThresholdParams RangeThresholdParamsFromData(Amr.Data data, bool deepCopy) {
        if (ReferenceEquals(data, null)) {
            throw new ArgumentNullException("data");
        }
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            data.Type.WriteDataToBinary(writer, data);
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                return bmx(reader);
            }
        }
    }
    
    /// <summary>
    /// ayq receives the reader and the caller's list; both arguments are null-checked in turn, data
    /// first.
    /// </summary>
    internal static void RangeThresholdParamsListFromData(Amr.Data data, bool deepCopy, IList<BravaRex.RangeThresholdParams> value) {
        if (ReferenceEquals(data, null)) {
            throw new ArgumentNullException("data");
        }
        if (value == null) {
            throw new ArgumentNullException("value");
        }
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            data.Type.WriteDataToBinary(writer, data);
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                ayq(reader, value);
            }
        }
    }
    
    /// <summary>
    /// Serializer.Write handles the RangeThresholdParams through the writer's raw pointer, hence
    /// unsafe, and the type named by typeName reads the result back.
    /// </summary>
    internal static unsafe Amr.Data RangeThresholdParamsToData(BravaRex.RangeThresholdParams value, bool deepCopy, string typeName) {
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            BravaRex.Serialization.Serializer.Write(writer.NativeWriter.ToPointer(), value);
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
            }
        }
    }
    
    /// <summary>
    /// ayr writes the list, and the named type reads one Amr.Data from the buffer it filled.
    /// </summary>
    internal static Amr.Data RangeThresholdParamsListToData(IList<BravaRex.RangeThresholdParams> value, bool deepCopy, string typeName) {
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            ayr(writer, value);
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
            }
        }
    }
    
    /// <summary>
    /// The intermediate data comes from RangeThresholdParamsToData with the same deepCopy and
    /// typeName, so both passes use one mode and one named type.
    /// </summary>
    internal static byte[] RangeThresholdParamsToByteArray(BravaRex.RangeThresholdParams value, bool deepCopy, string typeName) {
        Amr.Data data = RangeThresholdParamsToData(value, deepCopy, typeName);
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
            return writer.ExportData();
        }
    }
    
    /// <summary>
    /// Builds the list's Amr.Data first, then writes it under the named type and exports the
    /// writer's bytes.
    /// </summary>
    internal static byte[] RangeThresholdParamsListToByteArray(IList<BravaRex.RangeThresholdParams> value, bool deepCopy, string typeName) {
        Amr.Data data = RangeThresholdParamsListToData(value, deepCopy, typeName);
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
            return writer.ExportData();
        }
    }
    
    /// <summary>
    /// bmy reads the ReadCharactersModelId from the buffer that the data's own type has just
    /// filled.
    /// </summary>
    internal static BravaRex.ReadCharactersModelId ReadCharactersModelIdFromData(Amr.Data data, bool deepCopy) {
        if (ReferenceEquals(data, null)) {
            throw new ArgumentNullException("data");
        }
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            data.Type.WriteDataToBinary(writer, data);
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                return bmy(reader);
            }
        }
    }
    
    /// <summary>
    /// ayo gets the reader and the caller's list, after null checks on data and then value.
    /// </summary>
    internal static void ReadCharactersModelIdsFromData(Amr.Data data, bool deepCopy, IList<BravaRex.ReadCharactersModelId> value) {
        if (ReferenceEquals(data, null)) {
            throw new ArgumentNullException("data");
        }
        if (value == null) {
            throw new ArgumentNullException("value");
        }
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            data.Type.WriteDataToBinary(writer, data);
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                ayo(reader, value);
            }
        }
    }
    
    /// <summary>
    /// Writes the identifier with Serializer.Write through the writer's native pointer, then reads
    /// it back as Amr.Data of the type named by typeName.
    /// </summary>
    internal static unsafe Amr.Data ReadCharactersModelIdToData(BravaRex.ReadCharactersModelId value, bool deepCopy, string typeName) {
        using (var writer = new BravaRex.Amr.BinaryWriter(deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
            BravaRex.Serialization.Serializer.Write(writer.NativeWriter.ToPointer(), value);
            using (var reader = new BravaRex.Amr.BinaryReader(writer.Buffer, deepCopy ? BravaRex.Amr.BinaryMode.DeepCopy : BravaRex.Amr.BinaryMode.NoCopy)) {
                return Amr.Type.Env.GetType(typeName).ReadDataFromBinary(reader);
            }
        }
    }
}
