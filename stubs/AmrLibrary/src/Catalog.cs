// Stand-in for the maker's typed data library AmrLibrary.dll (see README): the system types the
// callers name, and types described as data. A definition reads "Name = T;" where T is a type
// name, "{Field: T, ...}" a struct, "<Alt: T, ...>" a union (a bare "Alt" stands for "Alt: Alt")
// or "enum(A, B, ...)". Names inside definitions are looked up when used, so they may recurse.
// The system types below are the plainest form of what the callers read and write by name: the
// fields they name, in the order they read them by position; their binary layout follows Binary.cs.
// Models and maps that the callers only pass on are opaque: their bytes in one blob.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Amr
{
    internal static class Catalog
    {
        internal const string Definitions = @"
TypeDescription = <NamedType: String, BoolType: Null, IntegerType: Null, LongType: Null, RealType: Null,
    DoubleType: Null, StringType: Null, BlobType: Null, StructType: TypeFieldArray, UnionType: TypeFieldArray,
    EnumType: EnumItemArray, ListType: TypeDescription, OptionalType: TypeDescription, ConditionalType: TypeDescription>;
TypeField = {Name: String, Type: TypeDescription};
EnumItem = {Name: String, Value: Integer};
TypeDef = {Name: String, BaseType: TypeDescription};
FileList = {Files: StringArray};
DetectFeaturesModelDirectory = String;
DetectAnomalies1ModelDirectory = String;
DetectAnomalies2ModelDirectory = String;
ClassifyObjectModelDirectory = String;
SegmentInstancesModelDirectory = String;
LocatePointsModelDirectory = String;
LocateObjectsModelDirectory = String;
RValue = {Type: String, Literal: RValueLiteral};
RValueLiteral = <Null, Bool, Integer, Long, Real, Double, String, Identifier: String, ExternalData,
    Array: RValueArray, Structure: RValueArray>;
ExternalData = {Hash: String, Content: Blob};

InstanceStats = {Name: String, Count: Integer, First: Real, Last: Real, Min: Real, Max: Real, Avg: Real, Std: Real, Disabled: Bool};
FiltersInfo = FilterInfoArray;
FilterInfo = {Name: String};

Program = {Modules: ModuleArray};
Module = {Name: String, Types: TypeDefArray, Macrofilters: MacrofilterArray, GlobalParameters: GlobalParameterArray, Queues: QueueArray};
Macrofilter = {Name: String, Access: String, Structure: <TaskStructure: Null, StepStructure: String, ForkStructure: String>,
    Inputs: PortArray, Outputs: PortArray, Registers: PortArray, InputProperties: InputPropertyArray, InitializeSection: Section,
    Variants: MacrofilterVariantArray, Attributes: AttributeArray};
MacrofilterVariant = {Structure: <VariantBasicStructure: Null, VariantErrorHandlerStructure: Null>, Label: RValue,
    AcquireSection: Section, ProcessSection: Section, FinalizeSection: Section, Mapping: AssignmentArray,
    OutputProperties: InputArgArray, Attributes: AttributeArray};
Section = {Instances: InstanceArray};
Instance = {Kind: <BasicFilter, Expression, CommentBlock: Null, GlobalParameterAccess, QueueAccess, ChannelAccess>,
    Comment: String, Disabled: Bool, Diagnostic: Bool, Inputs: InputArgArray, Outputs: OutputArgArray, Attributes: AttributeArray};
BasicFilter = {Name: String, TypeParam: String};
Expression = {Inputs: ExpressionInputDefinitionArray, Outputs: ExpressionOutputDefinitionArray};
ExpressionInputDefinition = {Name: String, Alias: String, Type: String};
ExpressionOutputDefinition = {Name: String, Alias: String, Formula: String, Type: String, HasExplicitType: Bool};
GlobalParameterAccess = {Kind: String, Parameters: StringArray};
QueueAccess = {Kind: String, Queue: String};
ChannelAccess = {Channel: {ChannelName: String, Type: String}};
InputArg = {Name: String, Property: String, RValue: RValue};
InputProperty = {Name: String, Property: String};
OutputArg = {Name: String, Property: String, LValue: String};
Assignment = {LValue: String, RValue: RValue};
Attribute = {Name: String, Parameter: String, Value: String};
Port = {Name: String, Type: String, Default: RValue};
GlobalParameter = {Access: String, Port: Port, MaxQueueSize: Integer};
Queue = GlobalParameter;

Point2D = {X: Real, Y: Real};
Location = {X: Integer, Y: Integer};
Box = {X: Integer, Y: Integer, Width: Integer, Height: Integer};
Circle2D = {Center: Point2D, Radius: Real};
Ellipse2D = {Center: Point2D, Angle: Real, Width: Real, Height: Real};
Ring2D = {Center: Point2D, InnerRadius: Real, OuterRadius: Real};
Arc2D = {Center: Point2D, Radius: Real, StartAngle: Real, SweepAngle: Real};
Rectangle2D = {Origin: Point2D, Angle: Real, Width: Real, Height: Real};
CoordinateSystem2D = {Origin: Point2D, Angle: Real, Scale: Real};
Segment2D = {Point1: Point2D, Point2: Point2D};
Line2D = {A: Real, B: Real, C: Real};
Stripe1D = {Point1: Point2D, Point2: Point2D, Width: Real};
Gap1D = {Point1: Point2D, Point2: Point2D, Width: Real};
Edge1D = {Point: Point2D, Magnitude: Real};
Ridge1D = {Point: Point2D, Magnitude: Real};
Path = {Points: Blob, Closed: Bool};
PathFittingField = {Axis: Path, Width: Real};
ArcFittingField = {Axis: Arc2D, Width: Real};
CircleFittingField = {Axis: Circle2D, Width: Real};
SegmentFittingField = {Axis: Segment2D, Width: Real};
SegmentScanField = {Axis: Segment2D, Width: Real};
Region = {FrameWidth: Integer, FrameHeight: Integer, Data: Blob};
ShapeRegionType = enum(Region, Rectangle, Circle, Polygon, Ring, Ellipse);
ShapeRegionDeprecated = {Frame: Rectangle2D, Mask: ShapeRegionType};
ShapeRegion = {Frame: Rectangle2D, Mask: ShapeRegionType, Region: Region};
PlainType = enum(Int8, UInt8, Int16, UInt16, Int32, Real);
Image = {Width: Integer, Height: Integer, Pitch: Integer, Type: PlainType, Depth: Integer, Data: Blob};
Heatmap = {Image: Image, LowerThreshold: Integer, MiddleThreshold: Integer, UpperThreshold: Integer};
Matrix = {RowCount: Integer, ColCount: Integer, Data: Blob};
StringLabel = {Text: String, Position: Point2D};
OcrResult = {Box: Rectangle2D, Value: String};
ClassifiedRectangle = {Rectangle: Rectangle2D, ClassName: String, Score: Real};
Object2D = {Match: Rectangle2D, Score: Real};
AngleDifferenceTolerance = enum(Low, Standard, High);
Pixel = {X: Real, Y: Real, Z: Real, W: Real};

EdgeModel = {Data: Blob};
EdgeModel2 = {Data: Blob};
EdgeModel_Elastic = {Data: Blob};
GrayModel = {Data: Blob};
GrayModel2 = {Data: Blob};
EdgeGoldenTemplate = {Data: Blob};
GrayGoldenTemplate = {Data: Blob};
GoldenTemplate2Model = {Data: Blob};
OcrModel = {Data: Blob};
TextSegmentation = {Data: Blob};
RectificationMap = {Data: Blob};

GevAddress = String;
GevPixelFormat = String;
GevParameterName = String;
GenPixelFormat = String;
GenParameterName = String;
GenAddress = {VendorName: String, TLType: String, DeviceID: String};
";

        internal static IEnumerable<TypeDef> Parse(string text)
        {
            var tokens = new Queue<string>(Regex.Matches(text, @"[A-Za-z_][A-Za-z0-9_]*[*?]*|[{}<>():,;=]").Cast<Match>().Select(m => m.Value));
            while (tokens.Count > 0)
            {
                string name = tokens.Dequeue();
                Expect(tokens, "=");
                var type = ParseType(tokens);
                Expect(tokens, ";");
                yield return new TypeDef(name, type);
            }
        }

        static Type ParseType(Queue<string> tokens)
        {
            string token = tokens.Dequeue();
            switch (token)
            {
                case "{": return new StructType(ParseFields(tokens, "}"));
                case "<": return new UnionType(ParseFields(tokens, ">"));
                case "enum":
                    Expect(tokens, "(");
                    var type = new EnumType();
                    foreach (var item in ParseFields(tokens, ")"))
                        type.AddItem(item.Name);
                    return type;
                default: return new TypeRef(token);
            }
        }

        static List<FieldType> ParseFields(Queue<string> tokens, string end)
        {
            var fields = new List<FieldType>();
            while (tokens.Peek() != end)
            {
                string name = tokens.Dequeue();
                Type type = new TypeRef(name);
                if (tokens.Peek() == ":")
                {
                    tokens.Dequeue();
                    type = ParseType(tokens);
                }
                fields.Add(new FieldType(name, type));
                if (tokens.Peek() == ",")
                    tokens.Dequeue();
            }
            tokens.Dequeue();
            return fields;
        }

        static void Expect(Queue<string> tokens, string token)
        {
            if (tokens.Dequeue() != token)
                throw new FormatException("Amr catalog: '" + token + "' expected.");
        }
    }

    /// <summary>Types written as data of the type "TypeDescription" and read back.</summary>
    internal static class TypeData
    {
        static readonly string[] PrimitiveAlternatives = { "BoolType", "IntegerType", "LongType", "RealType", "DoubleType", "StringType", "BlobType" };
        static readonly string[] PrimitiveNames = { "Bool", "Integer", "Long", "Real", "Double", "String", "Blob" };

        internal static Type DescriptionType => Type.Env.GetType("TypeDescription");

        internal static TypeKind ReadKind(string alternative)
        {
            switch (alternative)
            {
                case "NamedType": return TypeKind.Named;
                case "StructType": return TypeKind.Struct;
                case "UnionType": return TypeKind.Union;
                case "EnumType": return TypeKind.Enum;
                case "ListType": return TypeKind.List;
                case "OptionalType": return TypeKind.Optional;
                case "ConditionalType": return TypeKind.Conditional;
            }
            int index = Array.IndexOf(PrimitiveAlternatives, alternative);
            return index < 0 ? TypeKind.Invalid : Type.Env.GetType(PrimitiveNames[index]).Kind;
        }

        internal static Type Read(Data data)
        {
            var union = data.asUnion();
            var value = union.Value;
            switch (union.TypeName)
            {
                case "NamedType": return new TypeRef(value.asString().Value);
                case "StructType": return new StructType(ReadFields(value));
                case "UnionType": return new UnionType(ReadFields(value));
                case "EnumType":
                    var type = new EnumType();
                    foreach (Struct item in value.asList())
                        type.AddItem(item["Name"].asString().Value, item["Value"].asInt().Value);
                    return type;
                case "ListType": return new ListType(Read(value));
                case "OptionalType": return new OptionalType(Read(value));
                case "ConditionalType": return new ConditionalType(Read(value));
            }
            return Type.Env.GetType(PrimitiveNames[Array.IndexOf(PrimitiveAlternatives, union.TypeName)]);
        }

        static IEnumerable<FieldType> ReadFields(Data list) =>
            list.asList().Select(f => new FieldType(f.asStruct()["Name"].asString().Value, Read(f.asStruct()["Type"])));

        /// <summary>Describes a type. Inside it, a type that Type.Env finds by its name ("Integer",
        /// "Point2DArray", "Real*") is written as that name; at the top a named type is expanded.</summary>
        internal static Union Write(Type type, bool top)
        {
            var union = DescriptionType.NewData().asUnion();
            if (type is TypeDef def && top)
                return Write(def.GetBaseType(), false);
            if (!top && HasName(type))
            {
                union.Set("NamedType", new String(type.Name));
                return union;
            }
            switch (type)
            {
                case TypeDef _:
                case TypeRef _:
                    union.Set("NamedType", new String(type.Name));
                    break;
                case StructType s:
                    WriteFields(union.Set("StructType").asList(), s.Fields);
                    break;
                case UnionType u:
                    WriteFields(union.Set("UnionType").asList(), u.Alternatives);
                    break;
                case EnumType e:
                    var items = union.Set("EnumType").asList();
                    foreach (var item in e.Items)
                    {
                        var entry = items.AddNew().asStruct();
                        entry["Name"] = new String(item.Key);
                        entry["Value"] = new Int(item.Value);
                    }
                    break;
                case WrapperType w:
                    union.Set(w.Kind == TypeKind.List ? "ListType" : w.Kind == TypeKind.Optional ? "OptionalType" : "ConditionalType", Write(w.ItemType, false));
                    break;
                default:
                    int index = Array.IndexOf(PrimitiveNames, type.Name);
                    if (index < 0)
                        throw new ArgumentException($"Type '{type.Name}' cannot be described.");
                    union.Set(PrimitiveAlternatives[index], new Null());
                    break;
            }
            return union;
        }

        static bool HasName(Type type) =>
            type is TypeDef || type is TypeRef || type is WrapperType w && HasName(w.ItemType)
            || type is PrimitiveType && Type.Env.HasType(type.Name);

        static void WriteFields(List list, IEnumerable<FieldType> fields)
        {
            foreach (var field in fields)
            {
                var item = list.AddNew().asStruct();
                item["Name"] = new String(field.Name);
                item["Type"] = Write(field.Type, false);
            }
        }
    }
}
