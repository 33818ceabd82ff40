using System.Collections.Generic;
using Amr;
using Xunit;

namespace ProgramTests
{
    public class AmrTests
    {
        static unsafe T Read<T>(byte[] bytes, System.Func<Reader, T> read)
        {
            fixed (byte* p = bytes)
                return read(new Reader(p, bytes.Length));
        }

        [Fact]
        public void StructWithStringIntegerAndRealsRoundTripsThroughBinaryWithItsType()
        {
            var shape = new StructType();
            shape.AddField("Label", Type.Env.GetType("String"));
            shape.AddField("Count", Type.Env.GetType("Integer"));
            shape.AddField("Values", Type.Env.GetType("RealArray"));
            Type.Env.AddTypeDef("AmrTestSample", shape);

            var value = Type.Env.NewData("AmrTestSample").asStruct();
            value["Label"].asString().Value = "part";
            value["Count"] = new Int(3);
            value["Values"].asList().Add(new Float(1.5f));
            value["Values"].asList().Add(new Float(-2f));

            var writer = new Writer();
            Type.WriteTypeToBinary(writer, value.Type);
            value.Type.WriteDataToBinary(writer, value);
            Data back = Read(writer.ExportData(), r => Type.ReadTypeFromBinary(r).ReadDataFromBinary(r));

            Assert.True(value.Equals(back));
            Assert.Equal(-2f, back.asStruct()["Values"].asList()[1].asReal().Value);
            Assert.Equal("part", back.asStruct()["Label"].asString().Value);
        }

        [Fact]
        public void NilStaysApartFromAValueAndCopiesAreDeep()
        {
            var optional = Type.Env.NewData("Integer*").asOptional();
            Assert.True(optional.IsNil);
            optional.Value = new Int(0);
            Assert.False(optional.IsNil);
            var writer = new Writer();
            optional.Type.WriteDataToBinary(writer, optional);
            Assert.False(Read(writer.ExportData(), r => optional.Type.ReadDataFromBinary(r)).IsNil);

            var files = Type.Env.NewData("FileList").asStruct();
            files["Files"].asList().Add(new String("a"));
            var copy = files.CloneDepth().asStruct();
            copy["Files"].asList()[0].asString().Value = "b";
            copy["Files"].asList().Add(new String("c"));
            Assert.Equal("a", files["Files"].asList()[0].asString().Value);
            Assert.Equal(1, files["Files"].asList().Count);
            Assert.False(files.Equals(copy));
        }
    }
}
