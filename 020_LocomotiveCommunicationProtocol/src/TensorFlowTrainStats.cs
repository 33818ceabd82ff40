/*
 * Defines three protobuf message classes that hold model training statistics and convert
 * themselves to and from the protobuf binary wire format. LocatePointsTrainStats nests two
 * LocatePointsSampleStats messages, each of which pairs a MAP float with a string-keyed map of
 * LocatePointsSingleStat values, while LocateObjectsSingleStat stands alone with three floats.
 * Writing goes from WriteTo into InternalWriteTo, and CalculateSize must report the same byte
 * count that InternalWriteTo produces; reading goes through the static Parser or
 * MergeFrom(CodedInputStream) into an InternalMergeFrom tag loop. Each instance keeps wire fields
 * it does not recognize in its own unknown field set and writes them back out, while parsers and
 * the map codec are static and shared by all instances.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Locomotive.CommunicationProtocol {

  /// <summary>
  /// PointLocate task model training statistics.
  /// </summary>
  public sealed class LocatePointsSampleStats : pb::IMessage<LocatePointsSampleStats>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One parser instance is shared by all callers; its factory lambda gives each parse a fresh
    /// empty message, so parsing never fills an object the caller already holds.
    /// </summary>
    private static readonly pb::MessageParser<LocatePointsSampleStats> _parser = new pb::MessageParser<LocatePointsSampleStats>(() => new LocatePointsSampleStats());
    /// <summary>
    /// Stays null until a tag this type does not recognize is read; WriteTo then emits those fields
    /// after the known ones, so such data survives a read-and-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<LocatePointsSampleStats> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the type up by its position in the shared file descriptor's message list, so this
      // index must stay in step with the order of messages in that schema.
      get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[70]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LocatePointsSampleStats() {
    }

    /// <summary>
    /// Copy constructor behind Clone: the float is copied by value while the map and unknown fields
    /// are cloned, so the copy owns its own collections and adding to one message's map afterward
    /// does not change the other's.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LocatePointsSampleStats(LocatePointsSampleStats other) : this() {
      mAP_ = other.mAP_;
      perclassStats_ = other.perclassStats_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LocatePointsSampleStats Clone() {
      return new LocatePointsSampleStats(this);
    }

    /// <summary>Field number for the "MAP" field.</summary>
    public const int MAPFieldNumber = 1;
    /// <summary>
    /// Zero is the proto3 default: a MAP of 0 is never written, so a receiver cannot tell an
    /// explicit 0 from an absent field.
    /// </summary>
    private float mAP_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float MAP {
      get { return mAP_; }
      set {
        mAP_ = value;
      }
    }

    /// <summary>Field number for the "PERCLASS_STATS" field.</summary>
    public const int PerclassStatsFieldNumber = 2;
    /// <summary>
    /// Describes each map entry: the key as a string under tag 10 (field 1, length-delimited), the
    /// value as a LocatePointsSingleStat under tag 18 (field 2), and each whole entry framed under
    /// this message's own tag 18 (field 2).
    /// </summary>
    private static readonly pbc::MapField<string, global::Locomotive.CommunicationProtocol.LocatePointsSingleStat>.Codec _map_perclassStats_codec
        = new pbc::MapField<string, global::Locomotive.CommunicationProtocol.LocatePointsSingleStat>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForMessage(18, global::Locomotive.CommunicationProtocol.LocatePointsSingleStat.Parser), 18);
    /// <summary>
    /// Readonly and created with the message, so PerclassStats is never null; callers fill it in
    /// place rather than assigning a new map.
    /// </summary>
    private readonly pbc::MapField<string, global::Locomotive.CommunicationProtocol.LocatePointsSingleStat> perclassStats_ = new pbc::MapField<string, global::Locomotive.CommunicationProtocol.LocatePointsSingleStat>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, global::Locomotive.CommunicationProtocol.LocatePointsSingleStat> PerclassStats {
      get { return perclassStats_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as LocatePointsSampleStats);
    }

    /// <summary>
    /// Floats are compared by bit pattern, so two NaNs with the same bits count as equal while 0.0
    /// and -0.0 do not; the maps and the unknown fields must match as well.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(LocatePointsSampleStats other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(MAP, other.MAP)) return false;
      if (!PerclassStats.Equals(other.PerclassStats)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // XOR of field hashes starting from 1; a zero MAP is left out, just as it is left out of the
      // wire form.
      int hash = 1;
      if (MAP != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(MAP);
      hash ^= PerclassStats.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Renders the message as JSON text for logs and debugging, not as a wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Public entry point for serialization; WriteRawMessage routes back into InternalWriteTo below
    /// through the IBufferMessage interface.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tag 13 is field 1 with wire type 5 (fixed 32-bit), i.e. (1 << 3) | 5, followed by four
      // float bytes. NaN compares unequal to 0F and is written; -0.0 compares equal and is
      // skipped, so it reads back as 0.
      if (MAP != 0F) {
        output.WriteRawTag(13);
        output.WriteFloat(MAP);
      }
      // Writes each entry as its own tag-18 record; an empty map writes nothing.
      perclassStats_.WriteTo(ref output, _map_perclassStats_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must agree byte for byte with InternalWriteTo, since the library sizes output from it. A
      // set MAP costs 1 tag byte plus 4 float bytes, so MAP 0.5 with an empty map and no unknown
      // fields measures 5.
      int size = 0;
      if (MAP != 0F) {
        size += 1 + 4;
      }
      size += perclassStats_.CalculateSize(_map_perclassStats_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(LocatePointsSampleStats other) {
      if (other == null) {
        return;
      }
      if (other.MAP != 0F) {
        MAP = other.MAP;
      }
      perclassStats_.Add(other.perclassStats_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag yields 0 at the end of the message, which ends the loop; every other tag selects
      // the field to read.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed below, including a known field number sent with a different wire
            // type, is kept in the unknown field set rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 13: {
            // A repeated tag 13 overwrites the earlier value, so the last MAP on the wire wins.
            MAP = input.ReadFloat();
            break;
          }
          case 18: {
            // Each tag-18 record holds one key/value entry, which the codec decodes before the
            // entry is added to the map.
            perclassStats_.AddEntriesFrom(ref input, _map_perclassStats_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// PointLocate task model training statistics.
  /// </summary>
  public sealed class LocatePointsTrainStats : pb::IMessage<LocatePointsTrainStats>
      , pb::IBufferMessage
  {
    private static readonly pb::MessageParser<LocatePointsTrainStats> _parser = new pb::MessageParser<LocatePointsTrainStats>(() => new LocatePointsTrainStats());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<LocatePointsTrainStats> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index into the same descriptor list, one after LocatePointsSampleStats.
      get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[71]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LocatePointsTrainStats() {
    }

    /// <summary>
    /// Each nested stats message is cloned only when set, so a null field stays null in the copy
    /// instead of becoming an empty message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LocatePointsTrainStats(LocatePointsTrainStats other) : this() {
      validationPerclass_ = other.validationPerclass_ != null ? other.validationPerclass_.Clone() : null;
      trainAndValidPerclass_ = other.trainAndValidPerclass_ != null ? other.trainAndValidPerclass_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LocatePointsTrainStats Clone() {
      return new LocatePointsTrainStats(this);
    }

    /// <summary>Field number for the "VALIDATION_PERCLASS" field.</summary>
    public const int ValidationPerclassFieldNumber = 1;
    /// <summary>
    /// Message fields default to null and null means absent, so nothing is written for them; this
    /// differs from the map above, which always exists.
    /// </summary>
    private global::Locomotive.CommunicationProtocol.LocatePointsSampleStats validationPerclass_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Locomotive.CommunicationProtocol.LocatePointsSampleStats ValidationPerclass {
      get { return validationPerclass_; }
      set {
        validationPerclass_ = value;
      }
    }

    /// <summary>Field number for the "TRAIN_AND_VALID_PERCLASS" field.</summary>
    public const int TrainAndValidPerclassFieldNumber = 2;
    private global::Locomotive.CommunicationProtocol.LocatePointsSampleStats trainAndValidPerclass_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Locomotive.CommunicationProtocol.LocatePointsSampleStats TrainAndValidPerclass {
      get { return trainAndValidPerclass_; }
      set {
        trainAndValidPerclass_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as LocatePointsTrainStats);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(LocatePointsTrainStats other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and null against a set message as unequal,
      // otherwise deferring to LocatePointsSampleStats.Equals.
      if (!object.Equals(ValidationPerclass, other.ValidationPerclass)) return false;
      if (!object.Equals(TrainAndValidPerclass, other.TrainAndValidPerclass)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Unset sub-messages add nothing, so a message with neither field set and no unknown fields
      // hashes to 1.
      int hash = 1;
      if (validationPerclass_ != null) hash ^= ValidationPerclass.GetHashCode();
      if (trainAndValidPerclass_ != null) hash ^= TrainAndValidPerclass.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tag 10 is field 1 with wire type 2 (length-delimited); WriteMessage puts the nested
      // message's length before its bytes. A set but empty sub-message is still written, as the
      // tag plus a zero length.
      if (validationPerclass_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(ValidationPerclass);
      }
      if (trainAndValidPerclass_ != null) {
        // Tag 18 is field 2, also length-delimited.
        output.WriteRawTag(18);
        output.WriteMessage(TrainAndValidPerclass);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (validationPerclass_ != null) {
        // The 1 is the tag byte; ComputeMessageSize counts the length prefix plus the nested body.
        // A 5-byte nested message adds 1 + 1 + 5 = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ValidationPerclass);
      }
      if (trainAndValidPerclass_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TrainAndValidPerclass);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(LocatePointsTrainStats other) {
      if (other == null) {
        return;
      }
      if (other.validationPerclass_ != null) {
        if (validationPerclass_ == null) {
          ValidationPerclass = new global::Locomotive.CommunicationProtocol.LocatePointsSampleStats();
        }
        ValidationPerclass.MergeFrom(other.ValidationPerclass);
      }
      if (other.trainAndValidPerclass_ != null) {
        if (trainAndValidPerclass_ == null) {
          TrainAndValidPerclass = new global::Locomotive.CommunicationProtocol.LocatePointsSampleStats();
        }
        TrainAndValidPerclass.MergeFrom(other.TrainAndValidPerclass);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // When tag 10 appears more than once, later occurrences merge into the instance made
            // by the first rather than replacing it, as protobuf requires for message fields.
            if (validationPerclass_ == null) {
              ValidationPerclass = new global::Locomotive.CommunicationProtocol.LocatePointsSampleStats();
            }
            input.ReadMessage(ValidationPerclass);
            break;
          }
          case 18: {
            // Same create-then-merge pattern for field 2.
            if (trainAndValidPerclass_ == null) {
              TrainAndValidPerclass = new global::Locomotive.CommunicationProtocol.LocatePointsSampleStats();
            }
            input.ReadMessage(TrainAndValidPerclass);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Object locate statistics.
  /// </summary>
  public sealed class LocateObjectsSingleStat : pb::IMessage<LocateObjectsSingleStat>
      , pb::IBufferMessage
  {
    private static readonly pb::MessageParser<LocateObjectsSingleStat> _parser = new pb::MessageParser<LocateObjectsSingleStat>(() => new LocateObjectsSingleStat());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<LocateObjectsSingleStat> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[72]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LocateObjectsSingleStat() {
    }

    /// <summary>
    /// All three fields are floats copied by value; only the unknown field set needs cloning.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LocateObjectsSingleStat(LocateObjectsSingleStat other) : this() {
      f1_ = other.f1_;
      avgIou_ = other.avgIou_;
      avgAngleDeviation_ = other.avgAngleDeviation_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LocateObjectsSingleStat Clone() {
      return new LocateObjectsSingleStat(this);
    }

    /// <summary>Field number for the "F1" field.</summary>
    public const int F1FieldNumber = 1;
    /// <summary>
    /// F1, AvgIou and AvgAngleDeviation are plain floats with proto3 zero defaults; no range is
    /// enforced on them here.
    /// </summary>
    private float f1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float F1 {
      get { return f1_; }
      set {
        f1_ = value;
      }
    }

    /// <summary>Field number for the "AVG_IOU" field.</summary>
    public const int AvgIouFieldNumber = 2;
    private float avgIou_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float AvgIou {
      get { return avgIou_; }
      set {
        avgIou_ = value;
      }
    }

    /// <summary>Field number for the "AVG_ANGLE_DEVIATION" field.</summary>
    public const int AvgAngleDeviationFieldNumber = 3;
    private float avgAngleDeviation_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float AvgAngleDeviation {
      get { return avgAngleDeviation_; }
      set {
        avgAngleDeviation_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as LocateObjectsSingleStat);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(LocateObjectsSingleStat other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Each float is compared by bit pattern, as in LocatePointsSampleStats.Equals.
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(F1, other.F1)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(AvgIou, other.AvgIou)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(AvgAngleDeviation, other.AvgAngleDeviation)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (F1 != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(F1);
      if (AvgIou != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(AvgIou);
      if (AvgAngleDeviation != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(AvgAngleDeviation);
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tags 13, 21 and 29 are fields 1, 2 and 3 with wire type 5, from (n << 3) | 5: 8 + 5, 16 +
      // 5 and 24 + 5. Fields go out in field-number order, each skipped when zero.
      if (F1 != 0F) {
        output.WriteRawTag(13);
        output.WriteFloat(F1);
      }
      if (AvgIou != 0F) {
        output.WriteRawTag(21);
        output.WriteFloat(AvgIou);
      }
      if (AvgAngleDeviation != 0F) {
        output.WriteRawTag(29);
        output.WriteFloat(AvgAngleDeviation);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Each non-zero float costs 5 bytes, so F1 0.9, AvgIou 0.7 and AvgAngleDeviation 0 with no
      // unknown fields measures 10.
      int size = 0;
      if (F1 != 0F) {
        size += 1 + 4;
      }
      if (AvgIou != 0F) {
        size += 1 + 4;
      }
      if (AvgAngleDeviation != 0F) {
        size += 1 + 4;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(LocateObjectsSingleStat other) {
      if (other == null) {
        return;
      }
      if (other.F1 != 0F) {
        F1 = other.F1;
      }
      if (other.AvgIou != 0F) {
        AvgIou = other.AvgIou;
      }
      if (other.AvgAngleDeviation != 0F) {
        AvgAngleDeviation = other.AvgAngleDeviation;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Fields may arrive in any order and may repeat; each case overwrites its float, so the last
      // occurrence wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 13: {
            F1 = input.ReadFloat();
            break;
          }
          case 21: {
            AvgIou = input.ReadFloat();
            break;
          }
          case 29: {
            AvgAngleDeviation = input.ReadFloat();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
