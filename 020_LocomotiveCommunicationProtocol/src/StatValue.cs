/*
 * Holds one statistics value as a protobuf message whose payload is exactly one of sixteen
 * alternatives: a bool, a 64-bit integer, a double, a string, or one of twelve nested message
 * types such as arrays, histograms, points, rectangles, regions and URIs. Every alternative shares
 * the single object slot statValueOneof_, and statValueOneofCase_ records which one is live, so
 * setting any member silently discards the previous one. Parsing enters through Parser or
 * MergeFrom(CodedInputStream) and reaches InternalMergeFrom, while serialization goes through
 * WriteTo into InternalWriteTo, with CalculateSize predicting the same byte count. Fields the
 * reader does not recognise are kept in _unknownFields and written back out with the known member.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Locomotive.CommunicationProtocol {

  #region Messages
  /// <summary>
  ///*
  ///Statistics value
  /// </summary>
  public sealed class StatValue : pb::IMessage<StatValue>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory gives each parse a fresh, empty StatValue, which the parse then
    /// fills field by field.
    /// </summary>
    private static readonly pb::MessageParser<StatValue> _parser = new pb::MessageParser<StatValue>(() => new StatValue());
    /// <summary>
    /// Stays null until a parse meets a tag that InternalMergeFrom does not handle, or until a
    /// merge or copy brings unknown fields in; the write, size, equality and hash code all treat
    /// null as having no unknown fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Parser builds a new StatValue from input; to combine input into an existing instance, call
    /// MergeFrom on that instance instead.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<StatValue> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Picks this message's descriptor by a fixed position in the message-type list of the
      // file-level reflection descriptor, so the index must match this message's place in that
      // list.
      get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[98]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface member so that code holding a plain IMessage reaches the same static
      // descriptor.
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves the oneof at None with a null slot and no unknown fields, so every getter returns its
    /// default.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public StatValue() {
    }

    /// <summary>
    /// Copies only the live member of other; message members go through their own Clone so the two
    /// instances do not share nested objects, while bool, long, double and string values are copied
    /// directly because they cannot be changed in place.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public StatValue(StatValue other) : this() {
      // A source at None matches no case, so the new instance also stays at None.
      switch (other.StatValueOneofCase) {
        case StatValueOneofOneofCase.StatBool:
          StatBool = other.StatBool;
          break;
        case StatValueOneofOneofCase.StatInt:
          StatInt = other.StatInt;
          break;
        case StatValueOneofOneofCase.StatDouble:
          StatDouble = other.StatDouble;
          break;
        case StatValueOneofOneofCase.StatString:
          StatString = other.StatString;
          break;
        case StatValueOneofOneofCase.StatIntArray:
          StatIntArray = other.StatIntArray.Clone();
          break;
        case StatValueOneofOneofCase.StatDoubleArray:
          StatDoubleArray = other.StatDoubleArray.Clone();
          break;
        case StatValueOneofOneofCase.StatHistogram:
          StatHistogram = other.StatHistogram.Clone();
          break;
        case StatValueOneofOneofCase.StatProfile:
          StatProfile = other.StatProfile.Clone();
          break;
        case StatValueOneofOneofCase.StatPoint2D:
          StatPoint2D = other.StatPoint2D.Clone();
          break;
        case StatValueOneofOneofCase.StatPointsArray:
          StatPointsArray = other.StatPointsArray.Clone();
          break;
        case StatValueOneofOneofCase.StatRectangle:
          StatRectangle = other.StatRectangle.Clone();
          break;
        case StatValueOneofOneofCase.StatRectangleArray:
          StatRectangleArray = other.StatRectangleArray.Clone();
          break;
        case StatValueOneofOneofCase.StatAnnotatedHist:
          StatAnnotatedHist = other.StatAnnotatedHist.Clone();
          break;
        case StatValueOneofOneofCase.StatUri:
          StatUri = other.StatUri.Clone();
          break;
        case StatValueOneofOneofCase.StatRegion:
          StatRegion = other.StatRegion.Clone();
          break;
        case StatValueOneofOneofCase.StatInt2DArray:
          StatInt2DArray = other.StatInt2DArray.Clone();
          break;
      }

      // Unknown fields are carried over through the library's clone, so the copy serializes the
      // same unrecognised fields as its source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public StatValue Clone() {
      // Delegates to the copy constructor and so inherits its per-member copying.
      return new StatValue(this);
    }

    /// <summary>Field number for the "stat_bool" field.</summary>
    public const int StatBoolFieldNumber = 10;
    /// <summary>
    /// The getter returns false whenever another member, or none, is live, so a false result does
    /// not show whether stat_bool is set; check StatValueOneofCase for that.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool StatBool {
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatBool ? (bool) statValueOneof_ : false; }
      set {
        // Assigning even false makes stat_bool the live member, so it is then written as tag 80
        // followed by a zero byte, unlike the None state, where nothing is written.
        statValueOneof_ = value;
        statValueOneofCase_ = StatValueOneofOneofCase.StatBool;
      }
    }

    /// <summary>Field number for the "stat_int" field.</summary>
    public const int StatIntFieldNumber = 11;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long StatInt {
      // The slot holds a boxed long here; the case check guards the cast, and any other state
      // yields 0.
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatInt ? (long) statValueOneof_ : 0L; }
      set {
        // Assigning any long, zero included, switches the oneof to stat_int and drops whatever
        // member was held before.
        statValueOneof_ = value;
        statValueOneofCase_ = StatValueOneofOneofCase.StatInt;
      }
    }

    /// <summary>Field number for the "stat_double" field.</summary>
    public const int StatDoubleFieldNumber = 12;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public double StatDouble {
      // Returns 0 unless stat_double is live; a stored NaN or negative zero comes back unchanged.
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatDouble ? (double) statValueOneof_ : 0D; }
      set {
        statValueOneof_ = value;
        statValueOneofCase_ = StatValueOneofOneofCase.StatDouble;
      }
    }

    /// <summary>Field number for the "stat_string" field.</summary>
    public const int StatStringFieldNumber = 13;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string StatString {
      // Returns the empty string, not null, when another member is live, so callers can use the
      // result without a null check.
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatString ? (string) statValueOneof_ : ""; }
      set {
        // The library precondition throws on null before anything is stored, so the previous
        // member stays in place; use ClearStatValueOneof to clear the oneof.
        statValueOneof_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        statValueOneofCase_ = StatValueOneofOneofCase.StatString;
      }
    }

    /// <summary>Field number for the "stat_int_array" field.</summary>
    public const int StatIntArrayFieldNumber = 14;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Locomotive.CommunicationProtocol.IntArray StatIntArray {
      // Returns the stored instance itself, so changes made through it alter this message; null
      // means another member, or none, is live.
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatIntArray ? (global::Locomotive.CommunicationProtocol.IntArray) statValueOneof_ : null; }
      set {
        statValueOneof_ = value;
        // Assigning null resets the whole oneof to None, whichever member was live, and leaves the
        // slot null; a non-null instance is stored by reference and becomes the only live member.
        statValueOneofCase_ = value == null ? StatValueOneofOneofCase.None : StatValueOneofOneofCase.StatIntArray;
      }
    }

    /// <summary>Field number for the "stat_double_array" field.</summary>
    public const int StatDoubleArrayFieldNumber = 15;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Locomotive.CommunicationProtocol.DoubleArray StatDoubleArray {
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatDoubleArray ? (global::Locomotive.CommunicationProtocol.DoubleArray) statValueOneof_ : null; }
      set {
        statValueOneof_ = value;
        // Follows the same rule as StatIntArray: null resets to None, anything else replaces the
        // previous member.
        statValueOneofCase_ = value == null ? StatValueOneofOneofCase.None : StatValueOneofOneofCase.StatDoubleArray;
      }
    }

    /// <summary>Field number for the "stat_histogram" field.</summary>
    public const int StatHistogramFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first member whose tag needs two bytes on the wire, because 16 &lt;&lt; 3 |
    /// 2 = 130 is above 127.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Locomotive.CommunicationProtocol.Histogram StatHistogram {
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatHistogram ? (global::Locomotive.CommunicationProtocol.Histogram) statValueOneof_ : null; }
      set {
        statValueOneof_ = value;
        statValueOneofCase_ = value == null ? StatValueOneofOneofCase.None : StatValueOneofOneofCase.StatHistogram;
      }
    }

    /// <summary>Field number for the "stat_profile" field.</summary>
    public const int StatProfileFieldNumber = 17;
    /// <summary>
    /// Like every message member, an assigned Profile is shared with the caller rather than copied,
    /// so later changes by the caller show up here unless it passes a Clone.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Locomotive.CommunicationProtocol.Profile StatProfile {
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatProfile ? (global::Locomotive.CommunicationProtocol.Profile) statValueOneof_ : null; }
      set {
        statValueOneof_ = value;
        statValueOneofCase_ = value == null ? StatValueOneofOneofCase.None : StatValueOneofOneofCase.StatProfile;
      }
    }

    /// <summary>Field number for the "stat_point_2D" field.</summary>
    public const int StatPoint2DFieldNumber = 18;
    /// <summary>
    /// Field 18 is written as tag bytes 146, 1: 18 &lt;&lt; 3 | 2 = 146, which as a varint is 0x92
    /// followed by 0x01.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Locomotive.CommunicationProtocol.Point2D StatPoint2D {
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatPoint2D ? (global::Locomotive.CommunicationProtocol.Point2D) statValueOneof_ : null; }
      set {
        statValueOneof_ = value;
        statValueOneofCase_ = value == null ? StatValueOneofOneofCase.None : StatValueOneofOneofCase.StatPoint2D;
      }
    }

    /// <summary>Field number for the "stat_points_array" field.</summary>
    public const int StatPointsArrayFieldNumber = 19;
    /// <summary>
    /// Holds a Point2DArray under field 19; the matching case is StatPointsArray.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Locomotive.CommunicationProtocol.Point2DArray StatPointsArray {
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatPointsArray ? (global::Locomotive.CommunicationProtocol.Point2DArray) statValueOneof_ : null; }
      set {
        statValueOneof_ = value;
        statValueOneofCase_ = value == null ? StatValueOneofOneofCase.None : StatValueOneofOneofCase.StatPointsArray;
      }
    }

    /// <summary>Field number for the "stat_rectangle" field.</summary>
    public const int StatRectangleFieldNumber = 20;
    /// <summary>
    /// The stored type is Rectangle2D, reached through the case StatRectangle on field 20.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Locomotive.CommunicationProtocol.Rectangle2D StatRectangle {
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatRectangle ? (global::Locomotive.CommunicationProtocol.Rectangle2D) statValueOneof_ : null; }
      set {
        statValueOneof_ = value;
        statValueOneofCase_ = value == null ? StatValueOneofOneofCase.None : StatValueOneofOneofCase.StatRectangle;
      }
    }

    /// <summary>Field number for the "stat_rectangle_array" field.</summary>
    public const int StatRectangleArrayFieldNumber = 21;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Locomotive.CommunicationProtocol.Rectangle2DArray StatRectangleArray {
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatRectangleArray ? (global::Locomotive.CommunicationProtocol.Rectangle2DArray) statValueOneof_ : null; }
      set {
        statValueOneof_ = value;
        statValueOneofCase_ = value == null ? StatValueOneofOneofCase.None : StatValueOneofOneofCase.StatRectangleArray;
      }
    }

    /// <summary>Field number for the "stat_annotated_hist" field.</summary>
    public const int StatAnnotatedHistFieldNumber = 22;
    /// <summary>
    /// Stores an AnnotatedHeatmapCumHists under field 22 and the case StatAnnotatedHist.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Locomotive.CommunicationProtocol.AnnotatedHeatmapCumHists StatAnnotatedHist {
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatAnnotatedHist ? (global::Locomotive.CommunicationProtocol.AnnotatedHeatmapCumHists) statValueOneof_ : null; }
      set {
        statValueOneof_ = value;
        statValueOneofCase_ = value == null ? StatValueOneofOneofCase.None : StatValueOneofOneofCase.StatAnnotatedHist;
      }
    }

    /// <summary>Field number for the "stat_uri" field.</summary>
    public const int StatUriFieldNumber = 23;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Locomotive.CommunicationProtocol.Uri StatUri {
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatUri ? (global::Locomotive.CommunicationProtocol.Uri) statValueOneof_ : null; }
      set {
        statValueOneof_ = value;
        statValueOneofCase_ = value == null ? StatValueOneofOneofCase.None : StatValueOneofOneofCase.StatUri;
      }
    }

    /// <summary>Field number for the "stat_region" field.</summary>
    public const int StatRegionFieldNumber = 24;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Locomotive.CommunicationProtocol.Region StatRegion {
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatRegion ? (global::Locomotive.CommunicationProtocol.Region) statValueOneof_ : null; }
      set {
        statValueOneof_ = value;
        statValueOneofCase_ = value == null ? StatValueOneofOneofCase.None : StatValueOneofOneofCase.StatRegion;
      }
    }

    /// <summary>Field number for the "stat_int_2D_array" field.</summary>
    public const int StatInt2DArrayFieldNumber = 25;
    /// <summary>
    /// Highest field number, 25, whose tag 25 &lt;&lt; 3 | 2 = 202 goes out as the two bytes 202,
    /// 1.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Locomotive.CommunicationProtocol.Int2DArray StatInt2DArray {
      get { return statValueOneofCase_ == StatValueOneofOneofCase.StatInt2DArray ? (global::Locomotive.CommunicationProtocol.Int2DArray) statValueOneof_ : null; }
      set {
        statValueOneof_ = value;
        statValueOneofCase_ = value == null ? StatValueOneofOneofCase.None : StatValueOneofOneofCase.StatInt2DArray;
      }
    }

    /// <summary>
    /// Single storage slot for the live member: a boxed bool, long or double, a string, or a nested
    /// message. Getters cast it only after checking statValueOneofCase_, so it is never read as the
    /// wrong type.
    /// </summary>
    private object statValueOneof_;
    /// <summary>Enum of possible cases for the "stat_value_oneof" oneof.</summary>
    public enum StatValueOneofOneofCase {
      /// <summary>
      /// Each case value equals its member's field number, from 10 for stat_bool to 25 for
      /// stat_int_2D_array, and None is 0; GetHashCode mixes this integer in directly.
      /// </summary>
      None = 0,
      StatBool = 10,
      StatInt = 11,
      StatDouble = 12,
      StatString = 13,
      StatIntArray = 14,
      StatDoubleArray = 15,
      StatHistogram = 16,
      StatProfile = 17,
      StatPoint2D = 18,
      StatPointsArray = 19,
      StatRectangle = 20,
      StatRectangleArray = 21,
      StatAnnotatedHist = 22,
      StatUri = 23,
      StatRegion = 24,
      StatInt2DArray = 25,
    }
    /// <summary>
    /// Tracks the live member; the setters and ClearStatValueOneof change it together with
    /// statValueOneof_, and None pairs with a null slot.
    /// </summary>
    private StatValueOneofOneofCase statValueOneofCase_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public StatValueOneofOneofCase StatValueOneofCase {
      // Use this to tell an unset oneof from a member set to its default, since the getters return
      // false, 0, 0.0, the empty string or null in both situations.
      get { return statValueOneofCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearStatValueOneof() {
      // Resets both halves of the oneof, so the next write emits no member; unknown fields are
      // left as they are.
      statValueOneofCase_ = StatValueOneofOneofCase.None;
      statValueOneof_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // Any object that is not a StatValue, null included, becomes null through the as cast and so
      // compares unequal.
      return Equals(other as StatValue);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(StatValue other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Comparing every accessor works because inactive members read as defaults: when both sides
      // hold the same live member, all other accessors match as defaults and only that member
      // decides.
      if (StatBool != other.StatBool) return false;
      if (StatInt != other.StatInt) return false;
      // Doubles are compared by bit pattern through the library comparer, so two NaNs with
      // identical bits are equal and 0.0 differs from -0.0, unlike the == operator.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(StatDouble, other.StatDouble)) return false;
      if (StatString != other.StatString) return false;
      // object.Equals accepts null on either side and otherwise calls the nested message's own
      // Equals.
      if (!object.Equals(StatIntArray, other.StatIntArray)) return false;
      if (!object.Equals(StatDoubleArray, other.StatDoubleArray)) return false;
      if (!object.Equals(StatHistogram, other.StatHistogram)) return false;
      if (!object.Equals(StatProfile, other.StatProfile)) return false;
      if (!object.Equals(StatPoint2D, other.StatPoint2D)) return false;
      if (!object.Equals(StatPointsArray, other.StatPointsArray)) return false;
      if (!object.Equals(StatRectangle, other.StatRectangle)) return false;
      if (!object.Equals(StatRectangleArray, other.StatRectangleArray)) return false;
      if (!object.Equals(StatAnnotatedHist, other.StatAnnotatedHist)) return false;
      if (!object.Equals(StatUri, other.StatUri)) return false;
      if (!object.Equals(StatRegion, other.StatRegion)) return false;
      if (!object.Equals(StatInt2DArray, other.StatInt2DArray)) return false;
      // This check catches what the accessors miss, e.g. a = { StatBool = false } and an empty b:
      // every accessor returns false, 0, 0.0, "" or null on both sides, but the cases are 10 and
      // 0, so the result is false.
      if (StatValueOneofCase != other.StatValueOneofCase) return false;
      // Unknown fields also take part, so two messages that differ only in unrecognised data are
      // unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only the live member's hash, so equal messages, which share the
      // same case and member, produce the same value.
      int hash = 1;
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatBool) hash ^= StatBool.GetHashCode();
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatInt) hash ^= StatInt.GetHashCode();
      // Uses the bitwise comparer's hash to stay consistent with the bitwise comparison in Equals.
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatDouble) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(StatDouble);
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatString) hash ^= StatString.GetHashCode();
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatIntArray) hash ^= StatIntArray.GetHashCode();
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatDoubleArray) hash ^= StatDoubleArray.GetHashCode();
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatHistogram) hash ^= StatHistogram.GetHashCode();
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatProfile) hash ^= StatProfile.GetHashCode();
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatPoint2D) hash ^= StatPoint2D.GetHashCode();
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatPointsArray) hash ^= StatPointsArray.GetHashCode();
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatRectangle) hash ^= StatRectangle.GetHashCode();
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatRectangleArray) hash ^= StatRectangleArray.GetHashCode();
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatAnnotatedHist) hash ^= StatAnnotatedHist.GetHashCode();
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatUri) hash ^= StatUri.GetHashCode();
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatRegion) hash ^= StatRegion.GetHashCode();
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatInt2DArray) hash ^= StatInt2DArray.GetHashCode();
      // Mixing in the case number keeps a member set to its default apart from an empty message:
      // StatBool = false gives 1 ^ 0 ^ 10 = 11, since false hashes to 0, while an empty message
      // gives 1 ^ 0 = 1.
      hash ^= (int) statValueOneofCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Renders the message as JSON text through the library's diagnostic formatter.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands this message to the stream, which calls back into InternalWriteTo through
      // IBufferMessage.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // At most one block below runs, because statValueOneofCase_ holds a single case; each tag is
      // the field number shifted left by three and ORed with the wire type, written as varint
      // bytes.
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatBool) {
        // 80 = 10 << 3 | 0: field 10 with wire type 0 (varint), followed by a single byte 0 or 1.
        output.WriteRawTag(80);
        output.WriteBool(StatBool);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatInt) {
        // 88 = 11 << 3 | 0; the long goes out as a varint, so any negative value takes ten bytes.
        output.WriteRawTag(88);
        output.WriteInt64(StatInt);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatDouble) {
        // 97 = 12 << 3 | 1: wire type 1 is a fixed 64-bit value, so the double always takes eight
        // bytes.
        output.WriteRawTag(97);
        output.WriteDouble(StatDouble);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatString) {
        // 106 = 13 << 3 | 2: wire type 2 is length-delimited, so the string's UTF-8 bytes follow a
        // length prefix.
        output.WriteRawTag(106);
        output.WriteString(StatString);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatIntArray) {
        // 114 = 14 << 3 | 2; WriteMessage writes the nested message's length and then its fields.
        output.WriteRawTag(114);
        output.WriteMessage(StatIntArray);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatDoubleArray) {
        // 122 = 15 << 3 | 2, the last tag here that still fits in one byte.
        output.WriteRawTag(122);
        output.WriteMessage(StatDoubleArray);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatHistogram) {
        // Field 16 gives tag 130, which exceeds 127 and is therefore written as the two varint
        // bytes 130 and 1; every later field also needs two tag bytes.
        output.WriteRawTag(130, 1);
        output.WriteMessage(StatHistogram);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatProfile) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(StatProfile);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatPoint2D) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(StatPoint2D);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatPointsArray) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(StatPointsArray);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatRectangle) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(StatRectangle);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatRectangleArray) {
        output.WriteRawTag(170, 1);
        output.WriteMessage(StatRectangleArray);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatAnnotatedHist) {
        output.WriteRawTag(178, 1);
        output.WriteMessage(StatAnnotatedHist);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatUri) {
        output.WriteRawTag(186, 1);
        output.WriteMessage(StatUri);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatRegion) {
        output.WriteRawTag(194, 1);
        output.WriteMessage(StatRegion);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatInt2DArray) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(StatInt2DArray);
      }
      // Unrecognised fields read earlier are appended after the known member, so fields this code
      // does not know survive a read and rewrite.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must return exactly the number of bytes InternalWriteTo produces, because an enclosing
      // message writes this count as the length prefix in front of those bytes.
      int size = 0;
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatBool) {
        // One tag byte plus one byte, since a bool varint is always 0 or 1.
        size += 1 + 1;
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatInt) {
        // One tag byte plus the varint length of the value, e.g. 300 needs 2 bytes and any
        // negative value needs 10.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(StatInt);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatDouble) {
        // One tag byte plus a fixed eight bytes for the double.
        size += 1 + 8;
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatString) {
        // ComputeStringSize counts the length prefix as well as the UTF-8 bytes, e.g. "abc" is 1 +
        // 3 = 4, giving 5 with the tag.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StatString);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatIntArray) {
        // ComputeMessageSize likewise counts the length prefix plus the nested message's own size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StatIntArray);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatDoubleArray) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StatDoubleArray);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatHistogram) {
        // Two tag bytes from field 16 onward, matching the two bytes written for these fields in
        // InternalWriteTo.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StatHistogram);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatProfile) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StatProfile);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatPoint2D) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StatPoint2D);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatPointsArray) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StatPointsArray);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatRectangle) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StatRectangle);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatRectangleArray) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StatRectangleArray);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatAnnotatedHist) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StatAnnotatedHist);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatUri) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StatUri);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatRegion) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StatRegion);
      }
      if (statValueOneofCase_ == StatValueOneofOneofCase.StatInt2DArray) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StatInt2DArray);
      }
      if (_unknownFields != null) {
        // Adds the bytes the preserved unknown fields will take when written.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(StatValue other) {
      // A null source leaves this message unchanged instead of throwing.
      if (other == null) {
        return;
      }
      // Scalar members overwrite whatever is live; message members merge into the current value
      // only when the same member is already live. A source at None changes nothing in the oneof,
      // and only its unknown fields are merged below.
      switch (other.StatValueOneofCase) {
        case StatValueOneofOneofCase.StatBool:
          StatBool = other.StatBool;
          break;
        case StatValueOneofOneofCase.StatInt:
          StatInt = other.StatInt;
          break;
        case StatValueOneofOneofCase.StatDouble:
          StatDouble = other.StatDouble;
          break;
        case StatValueOneofOneofCase.StatString:
          StatString = other.StatString;
          break;
        case StatValueOneofOneofCase.StatIntArray:
          // The getter returns null both when nothing is set and when a different member is live,
          // so in either case a new IntArray replaces the current member and the merge starts from
          // empty.
          if (StatIntArray == null) {
            StatIntArray = new global::Locomotive.CommunicationProtocol.IntArray();
          }
          // The nested merge updates this message's own instance rather than storing other's.
          StatIntArray.MergeFrom(other.StatIntArray);
          break;
        case StatValueOneofOneofCase.StatDoubleArray:
          if (StatDoubleArray == null) {
            StatDoubleArray = new global::Locomotive.CommunicationProtocol.DoubleArray();
          }
          StatDoubleArray.MergeFrom(other.StatDoubleArray);
          break;
        case StatValueOneofOneofCase.StatHistogram:
          // Every message member below uses the same pattern: create when absent or when another
          // member is live, then merge field by field.
          if (StatHistogram == null) {
            StatHistogram = new global::Locomotive.CommunicationProtocol.Histogram();
          }
          StatHistogram.MergeFrom(other.StatHistogram);
          break;
        case StatValueOneofOneofCase.StatProfile:
          if (StatProfile == null) {
            StatProfile = new global::Locomotive.CommunicationProtocol.Profile();
          }
          StatProfile.MergeFrom(other.StatProfile);
          break;
        case StatValueOneofOneofCase.StatPoint2D:
          if (StatPoint2D == null) {
            StatPoint2D = new global::Locomotive.CommunicationProtocol.Point2D();
          }
          StatPoint2D.MergeFrom(other.StatPoint2D);
          break;
        case StatValueOneofOneofCase.StatPointsArray:
          if (StatPointsArray == null) {
            StatPointsArray = new global::Locomotive.CommunicationProtocol.Point2DArray();
          }
          StatPointsArray.MergeFrom(other.StatPointsArray);
          break;
        case StatValueOneofOneofCase.StatRectangle:
          if (StatRectangle == null) {
            StatRectangle = new global::Locomotive.CommunicationProtocol.Rectangle2D();
          }
          StatRectangle.MergeFrom(other.StatRectangle);
          break;
        case StatValueOneofOneofCase.StatRectangleArray:
          if (StatRectangleArray == null) {
            StatRectangleArray = new global::Locomotive.CommunicationProtocol.Rectangle2DArray();
          }
          StatRectangleArray.MergeFrom(other.StatRectangleArray);
          break;
        case StatValueOneofOneofCase.StatAnnotatedHist:
          if (StatAnnotatedHist == null) {
            StatAnnotatedHist = new global::Locomotive.CommunicationProtocol.AnnotatedHeatmapCumHists();
          }
          StatAnnotatedHist.MergeFrom(other.StatAnnotatedHist);
          break;
        case StatValueOneofOneofCase.StatUri:
          if (StatUri == null) {
            StatUri = new global::Locomotive.CommunicationProtocol.Uri();
          }
          StatUri.MergeFrom(other.StatUri);
          break;
        case StatValueOneofOneofCase.StatRegion:
          if (StatRegion == null) {
            StatRegion = new global::Locomotive.CommunicationProtocol.Region();
          }
          StatRegion.MergeFrom(other.StatRegion);
          break;
        case StatValueOneofOneofCase.StatInt2DArray:
          if (StatInt2DArray == null) {
            StatInt2DArray = new global::Locomotive.CommunicationProtocol.Int2DArray();
          }
          StatInt2DArray.MergeFrom(other.StatInt2DArray);
          break;
      }

      // Unknown fields from other are combined with this message's set through the library helper.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands this message to the stream, which calls InternalMergeFrom through IBufferMessage, so
      // input is merged into the existing content rather than replacing it.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length-limited nested message,
      // which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        // Tags are compared as whole decoded values, so field 16 with wire type 2 arrives here as
        // 130 even though it took two bytes on the wire.
        switch(tag) {
          case 80: {
            // If several members appear in one stream, each setter replaces the previous one, so
            // the last member read decides the result, and a repeated scalar field keeps its last
            // value.
            StatBool = input.ReadBool();
            continue;
          }
          case 88: {
            StatInt = input.ReadInt64();
            continue;
          }
          case 97: {
            StatDouble = input.ReadDouble();
            continue;
          }
          case 106: {
            // The setter's null check cannot fail here, since ReadString returns a string.
            StatString = input.ReadString();
            continue;
          }
          case 114: {
            // Builds a fresh IntArray, first merging in the currently live one, so a field
            // repeated in the stream combines with its earlier occurrence; the new bytes are then
            // read on top.
            global::Locomotive.CommunicationProtocol.IntArray subBuilder = new global::Locomotive.CommunicationProtocol.IntArray();
            if (statValueOneofCase_ == StatValueOneofOneofCase.StatIntArray) {
              subBuilder.MergeFrom(StatIntArray);
            }
            input.ReadMessage(subBuilder);
            // The setter stores the built instance and makes IntArray the live member, discarding
            // any other member read earlier.
            StatIntArray = subBuilder;
            continue;
          }
          case 122: {
            global::Locomotive.CommunicationProtocol.DoubleArray subBuilder = new global::Locomotive.CommunicationProtocol.DoubleArray();
            if (statValueOneofCase_ == StatValueOneofOneofCase.StatDoubleArray) {
              subBuilder.MergeFrom(StatDoubleArray);
            }
            input.ReadMessage(subBuilder);
            StatDoubleArray = subBuilder;
            continue;
          }
          case 130: {
            // The same read, merge and assign sequence applies to every message member; case 130
            // is field 16 after varint decoding.
            global::Locomotive.CommunicationProtocol.Histogram subBuilder = new global::Locomotive.CommunicationProtocol.Histogram();
            if (statValueOneofCase_ == StatValueOneofOneofCase.StatHistogram) {
              subBuilder.MergeFrom(StatHistogram);
            }
            input.ReadMessage(subBuilder);
            StatHistogram = subBuilder;
            continue;
          }
          case 138: {
            global::Locomotive.CommunicationProtocol.Profile subBuilder = new global::Locomotive.CommunicationProtocol.Profile();
            if (statValueOneofCase_ == StatValueOneofOneofCase.StatProfile) {
              subBuilder.MergeFrom(StatProfile);
            }
            input.ReadMessage(subBuilder);
            StatProfile = subBuilder;
            continue;
          }
          case 146: {
            global::Locomotive.CommunicationProtocol.Point2D subBuilder = new global::Locomotive.CommunicationProtocol.Point2D();
            if (statValueOneofCase_ == StatValueOneofOneofCase.StatPoint2D) {
              subBuilder.MergeFrom(StatPoint2D);
            }
            input.ReadMessage(subBuilder);
            StatPoint2D = subBuilder;
            continue;
          }
          case 154: {
            global::Locomotive.CommunicationProtocol.Point2DArray subBuilder = new global::Locomotive.CommunicationProtocol.Point2DArray();
            if (statValueOneofCase_ == StatValueOneofOneofCase.StatPointsArray) {
              subBuilder.MergeFrom(StatPointsArray);
            }
            input.ReadMessage(subBuilder);
            StatPointsArray = subBuilder;
            continue;
          }
          case 162: {
            global::Locomotive.CommunicationProtocol.Rectangle2D subBuilder = new global::Locomotive.CommunicationProtocol.Rectangle2D();
            if (statValueOneofCase_ == StatValueOneofOneofCase.StatRectangle) {
              subBuilder.MergeFrom(StatRectangle);
            }
            input.ReadMessage(subBuilder);
            StatRectangle = subBuilder;
            continue;
          }
          case 170: {
            global::Locomotive.CommunicationProtocol.Rectangle2DArray subBuilder = new global::Locomotive.CommunicationProtocol.Rectangle2DArray();
            if (statValueOneofCase_ == StatValueOneofOneofCase.StatRectangleArray) {
              subBuilder.MergeFrom(StatRectangleArray);
            }
            input.ReadMessage(subBuilder);
            StatRectangleArray = subBuilder;
            continue;
          }
          case 178: {
            global::Locomotive.CommunicationProtocol.AnnotatedHeatmapCumHists subBuilder = new global::Locomotive.CommunicationProtocol.AnnotatedHeatmapCumHists();
            if (statValueOneofCase_ == StatValueOneofOneofCase.StatAnnotatedHist) {
              subBuilder.MergeFrom(StatAnnotatedHist);
            }
            input.ReadMessage(subBuilder);
            StatAnnotatedHist = subBuilder;
            continue;
          }
          case 186: {
            global::Locomotive.CommunicationProtocol.Uri subBuilder = new global::Locomotive.CommunicationProtocol.Uri();
            if (statValueOneofCase_ == StatValueOneofOneofCase.StatUri) {
              subBuilder.MergeFrom(StatUri);
            }
            input.ReadMessage(subBuilder);
            StatUri = subBuilder;
            continue;
          }
          case 194: {
            global::Locomotive.CommunicationProtocol.Region subBuilder = new global::Locomotive.CommunicationProtocol.Region();
            if (statValueOneofCase_ == StatValueOneofOneofCase.StatRegion) {
              subBuilder.MergeFrom(StatRegion);
            }
            input.ReadMessage(subBuilder);
            StatRegion = subBuilder;
            continue;
          }
          case 202: {
            global::Locomotive.CommunicationProtocol.Int2DArray subBuilder = new global::Locomotive.CommunicationProtocol.Int2DArray();
            if (statValueOneofCase_ == StatValueOneofOneofCase.StatInt2DArray) {
              subBuilder.MergeFrom(StatInt2DArray);
            }
            input.ReadMessage(subBuilder);
            StatInt2DArray = subBuilder;
            continue;
          }
        }
        // Any tag not listed, including a known field number sent with an unexpected wire type
        // (field 10 as length-delimited would be tag 82), is passed to the library, which records
        // it in _unknownFields.
        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
      }
    }
  }

  #endregion

}
