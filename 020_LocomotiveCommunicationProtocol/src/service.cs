/*
 * Defines three protocol buffer message types for configuration data. ConfigSchema maps string
 * keys to ConfigSchemaValue messages, Config maps string keys to ConfigValue messages, and
 * ConfigValue holds at most one of an int64, a double, a string, a bool or a ConfigEnumOneField
 * message. Each type is serialized through Google.Protobuf: WriteTo and
 * MergeFrom(CodedInputStream) hand control to the library, which calls back into InternalWriteTo
 * and InternalMergeFrom to walk the fields by wire tag. The two map messages encode their entries
 * through a static codec shared by every instance. Tags a type does not recognize are kept in an
 * unknown-field set, which is written back out and counted in size, equality, hashing, cloning and
 * merging.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Locomotive.CommunicationProtocol {

  /// <summary>
  /// Message whose single known field, number 1, is a string-keyed map of ConfigSchemaValue
  /// messages; any other field read from the wire is kept in _unknownFields rather than dropped.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class ConfigSchema : pb::IMessage<ConfigSchema>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Static parser whose factory makes an empty ConfigSchema for the library to fill through
    /// MergeFrom; it is shared by all callers of Parser.
    /// </summary>
    private static readonly pb::MessageParser<ConfigSchema> _parser = new pb::MessageParser<ConfigSchema>(() => new ConfigSchema());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<ConfigSchema> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 17 is this message's position in the reflection descriptor's message list, and it
      // must stay in step with that list so that reflection and JSON formatting see this type's
      // fields.
      get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[17]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Stays null until an unknown field is read or merged in, so every method that uses it checks
    /// for null before writing, sizing or hashing.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// The map object is created once per instance and callers edit it through Map; only the copy
    /// constructor assigns a different one.
    /// </summary>
    private readonly pbc::MapField<string, global::Locomotive.CommunicationProtocol.ConfigSchemaValue> map_ = new pbc::MapField<string, global::Locomotive.CommunicationProtocol.ConfigSchemaValue>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ConfigSchema() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ConfigSchema(ConfigSchema other) : this() {
      // Cloning gives the copy its own map, so adding or removing keys on either object later does
      // not change the other.
      map_ = other.map_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ConfigSchema Clone() {
      return new ConfigSchema(this);
    }

    /// <summary>Field number for the "map" field.</summary>
    public const int MapFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public pbc::MapField<string, global::Locomotive.CommunicationProtocol.ConfigSchemaValue> Map {
      get { return map_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, and the typed overload then returns false.
      return Equals(other as ConfigSchema);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(ConfigSchema other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The map comparison checks keys and their values rather than object identity, so two
      // separately built messages with the same entries are equal.
      if (!Map.Equals(other.Map)) return false;
      // The static object.Equals treats two null unknown sets as equal and a null set against a
      // non-null one as unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Starting from 1 and XOR-ing in the map hash keeps messages with equal maps hashing alike,
      // matching Equals.
      hash ^= Map.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage routes back into InternalWriteTo below with a WriteContext over the
      // output.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // The codec writes each entry as its own field-1 record holding the key as field 1 and the
      // value as field 2; an empty map writes nothing.
      map_.WriteTo(ref output, _map_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      // The total must equal the bytes InternalWriteTo emits, because the library uses it to size
      // buffers and length prefixes when this message is nested.
      size += map_.CalculateSize(_map_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(ConfigSchema other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Entries of the other map are added into this map; no other known field exists to merge.
      map_.Add(other.map_);
      // UnknownFieldSet.MergeFrom may return a new set, so the result is stored back into the
      // field.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives InternalMergeFrom below, so parsing into an existing message adds to
      // its current contents.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current message's length limit, which
      // ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      // Under protobuf's tag rule of field number times 8 plus wire type, 10 is field 1 with wire
      // type 2, length-delimited; each map entry arrives as its own tag-10 record and is added one
      // at a time.
      if(tag == 10) {
        map_.AddEntriesFrom(ref input, _map_codec);
        continue;
      }
        // Any other tag, including field 1 with a different wire type, is stored in the
        // unknown-field set so it survives a later write.
        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
      }
    }

    /// <summary>
    /// Key codec tag 10 is field 1 length-delimited, value codec tag 18 is field 2 length-delimited
    /// (2 times 8 plus 2), and the trailing 10 is the tag of the map field itself.
    /// </summary>
    private static readonly pbc::MapField<string, global::Locomotive.CommunicationProtocol.ConfigSchemaValue>.Codec _map_codec
        = new pbc::MapField<string, global::Locomotive.CommunicationProtocol.ConfigSchemaValue>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForMessage(18, global::Locomotive.CommunicationProtocol.ConfigSchemaValue.Parser), 10);
  }

  /// <summary>
  /// Holds configuration data, which can be one of several types.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class ConfigValue : pb::IMessage<ConfigValue>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared static parser whose factory creates an empty ConfigValue with no member set.
    /// </summary>
    private static readonly pb::MessageParser<ConfigValue> _parser = new pb::MessageParser<ConfigValue>(() => new ConfigValue());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<ConfigValue> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 18 is this message's position in the reflection descriptor's message list.
      get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[18]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Null until an unrecognized tag is read or merged in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ConfigValue() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ConfigValue(ConfigValue other) : this() {
      // Only the active member is copied; the string, long, double and bool values need no deep
      // copy, while the nested ConfigEnumOneField is cloned so the copy does not share it. A
      // source with case None leaves the new message empty.
      switch (other.ConfigValueOneofCase) {
        case ConfigValueOneofOneofCase.ConfigInt:
          ConfigInt = other.ConfigInt;
          break;
        case ConfigValueOneofOneofCase.ConfigDouble:
          ConfigDouble = other.ConfigDouble;
          break;
        case ConfigValueOneofOneofCase.ConfigString:
          ConfigString = other.ConfigString;
          break;
        case ConfigValueOneofOneofCase.ConfigBool:
          ConfigBool = other.ConfigBool;
          break;
        case ConfigValueOneofOneofCase.ConfigEnumOneField:
          ConfigEnumOneField = other.ConfigEnumOneField.Clone();
          break;
      }

      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ConfigValue Clone() {
      return new ConfigValue(this);
    }

    /// <summary>Field number for the "config_int" field.</summary>
    public const int ConfigIntFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public long ConfigInt {
      // Reading a member that is not the active case returns its default instead of throwing, so
      // ConfigInt reads 0 whenever another member, or none, is set.
      get { return configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigInt ? (long) configValueOneof_ : 0L; }
      set {
        // Setting any member replaces whatever the oneof held and switches the case; for example,
        // ConfigInt = 5 followed by ConfigBool = true makes ConfigInt read 0 again.
        configValueOneof_ = value;
        configValueOneofCase_ = ConfigValueOneofOneofCase.ConfigInt;
      }
    }

    /// <summary>Field number for the "config_double" field.</summary>
    public const int ConfigDoubleFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public double ConfigDouble {
      get { return configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigDouble ? (double) configValueOneof_ : 0D; }
      set {
        configValueOneof_ = value;
        configValueOneofCase_ = ConfigValueOneofOneofCase.ConfigDouble;
      }
    }

    /// <summary>Field number for the "config_string" field.</summary>
    public const int ConfigStringFieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string ConfigString {
      get { return configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigString ? (string) configValueOneof_ : ""; }
      set {
        // Null is rejected with ArgumentNullException, while an empty string is accepted and still
        // makes ConfigString the active case.
        configValueOneof_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        configValueOneofCase_ = ConfigValueOneofOneofCase.ConfigString;
      }
    }

    /// <summary>Field number for the "config_bool" field.</summary>
    public const int ConfigBoolFieldNumber = 4;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool ConfigBool {
      get { return configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigBool ? (bool) configValueOneof_ : false; }
      set {
        configValueOneof_ = value;
        configValueOneofCase_ = ConfigValueOneofOneofCase.ConfigBool;
      }
    }

    /// <summary>Field number for the "config_enum_one_field" field.</summary>
    public const int ConfigEnumOneFieldFieldNumber = 5;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Locomotive.CommunicationProtocol.ConfigEnumOneField ConfigEnumOneField {
      get { return configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigEnumOneField ? (global::Locomotive.CommunicationProtocol.ConfigEnumOneField) configValueOneof_ : null; }
      set {
        configValueOneof_ = value;
        // Unlike the scalar members, assigning null here clears the oneof to None; the scalar
        // members can only be unset through ClearConfigValueOneof.
        configValueOneofCase_ = value == null ? ConfigValueOneofOneofCase.None : ConfigValueOneofOneofCase.ConfigEnumOneField;
      }
    }

    /// <summary>
    /// Boxed storage shared by all five members; its runtime type always matches the member named
    /// by configValueOneofCase_, which the getters rely on when they cast.
    /// </summary>
    private object configValueOneof_;
    /// <summary>Enum of possible cases for the "config_value_oneof" oneof.</summary>
    public enum ConfigValueOneofOneofCase {
      /// <summary>
      /// None means no member is set and every getter returns its default; each other value equals
      /// the field number of its member.
      /// </summary>
      None = 0,
      ConfigInt = 1,
      ConfigDouble = 2,
      ConfigString = 3,
      ConfigBool = 4,
      ConfigEnumOneField = 5,
    }
    /// <summary>
    /// Starts as None, so a new message holds no value until a setter runs or input is merged.
    /// </summary>
    private ConfigValueOneofOneofCase configValueOneofCase_ = ConfigValueOneofOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ConfigValueOneofOneofCase ConfigValueOneofCase {
      get { return configValueOneofCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearConfigValueOneof() {
      // Both fields are reset together so that the case and the boxed value never disagree and the
      // old value is not kept alive.
      configValueOneofCase_ = ConfigValueOneofOneofCase.None;
      configValueOneof_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as ConfigValue);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(ConfigValue other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Every getter is compared; inactive members read as defaults on both sides, so a mismatch
      // can only come from the active member or from the case check below.
      if (ConfigInt != other.ConfigInt) return false;
      // The bitwise comparer treats NaN as equal to NaN and tells 0.0 apart from -0.0, which plain
      // == would not.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ConfigDouble, other.ConfigDouble)) return false;
      if (ConfigString != other.ConfigString) return false;
      if (ConfigBool != other.ConfigBool) return false;
      if (!object.Equals(ConfigEnumOneField, other.ConfigEnumOneField)) return false;
      // Needed because an unset message and one holding ConfigInt = 0 read identical values from
      // every getter.
      if (ConfigValueOneofCase != other.ConfigValueOneofCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Only the active member adds to the hash, and the case number is XOR-ed in afterwards: None
      // gives 1 ^ 0 = 1, while ConfigInt = 0 gives 1 ^ 0 ^ 1 = 0, so the two hash apart.
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigInt) hash ^= ConfigInt.GetHashCode();
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigDouble) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ConfigDouble);
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigString) hash ^= ConfigString.GetHashCode();
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigBool) hash ^= ConfigBool.GetHashCode();
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigEnumOneField) hash ^= ConfigEnumOneField.GetHashCode();
      hash ^= (int) configValueOneofCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // At most one of these blocks runs, since only one case can be active; with None only
      // unknown fields are written.
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigInt) {
        // Tags follow field number times 8 plus wire type: 8 is field 1 varint, 17 field 2 fixed
        // 64-bit, 26 field 3 length-delimited, 32 field 4 varint and 42 field 5 length-delimited.
        output.WriteRawTag(8);
        output.WriteInt64(ConfigInt);
      }
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigDouble) {
        output.WriteRawTag(17);
        output.WriteDouble(ConfigDouble);
      }
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigString) {
        output.WriteRawTag(26);
        output.WriteString(ConfigString);
      }
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigBool) {
        output.WriteRawTag(32);
        output.WriteBool(ConfigBool);
      }
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigEnumOneField) {
        output.WriteRawTag(42);
        output.WriteMessage(ConfigEnumOneField);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigInt) {
        // Each tag here fits in one byte because the field numbers are below 16; the int64 varint
        // takes 1 to 10 bytes, and any negative value takes 10.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ConfigInt);
      }
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigDouble) {
        // A double is always written as 8 fixed bytes, plus the 1-byte tag.
        size += 1 + 8;
      }
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigString) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ConfigString);
      }
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigBool) {
        // A bool is a one-byte varint, plus the 1-byte tag.
        size += 1 + 1;
      }
      if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigEnumOneField) {
        // ComputeMessageSize includes the nested message's length prefix as well as its body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ConfigEnumOneField);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(ConfigValue other) {
      if (other == null) {
        return;
      }
      // Only the other message's active member is taken; if it has case None, this message keeps
      // its current value. Scalars and strings overwrite the current member and switch the case.
      switch (other.ConfigValueOneofCase) {
        case ConfigValueOneofOneofCase.ConfigInt:
          ConfigInt = other.ConfigInt;
          break;
        case ConfigValueOneofOneofCase.ConfigDouble:
          ConfigDouble = other.ConfigDouble;
          break;
        case ConfigValueOneofOneofCase.ConfigString:
          ConfigString = other.ConfigString;
          break;
        case ConfigValueOneofOneofCase.ConfigBool:
          ConfigBool = other.ConfigBool;
          break;
        case ConfigValueOneofOneofCase.ConfigEnumOneField:
          // The getter returns null unless this message already holds this case, so a fresh nested
          // message is made; otherwise the other's fields merge into the existing one.
          if (ConfigEnumOneField == null) {
            ConfigEnumOneField = new global::Locomotive.CommunicationProtocol.ConfigEnumOneField();
          }
          ConfigEnumOneField.MergeFrom(other.ConfigEnumOneField);
          break;
      }

      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags, including known field numbers arriving with an unexpected wire
            // type, go to the unknown-field set; the position of default within the switch has no
            // effect.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // Every setter switches the case, so when the input carries several oneof fields the
            // last one read wins.
            ConfigInt = input.ReadInt64();
            break;
          }
          case 17: {
            ConfigDouble = input.ReadDouble();
            break;
          }
          case 26: {
            ConfigString = input.ReadString();
            break;
          }
          case 32: {
            ConfigBool = input.ReadBool();
            break;
          }
          case 42: {
            // When field 5 is already active, its current contents are merged into the new builder
            // first, so repeated field-5 records in the input combine rather than replace one
            // another.
            global::Locomotive.CommunicationProtocol.ConfigEnumOneField subBuilder = new global::Locomotive.CommunicationProtocol.ConfigEnumOneField();
            if (configValueOneofCase_ == ConfigValueOneofOneofCase.ConfigEnumOneField) {
              subBuilder.MergeFrom(ConfigEnumOneField);
            }
            input.ReadMessage(subBuilder);
            // Assigning the non-null builder also sets the case to ConfigEnumOneField, replacing
            // any scalar read earlier.
            ConfigEnumOneField = subBuilder;
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A generic configuration message, consisting of a map of named values.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class Config : pb::IMessage<Config>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared static parser whose factory creates an empty Config for the library to fill.
    /// </summary>
    private static readonly pb::MessageParser<Config> _parser = new pb::MessageParser<Config>(() => new Config());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<Config> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 19 is this message's position in the reflection descriptor's message list.
      get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[19]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Null until an unrecognized tag is read or merged in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// String-keyed map of ConfigValue messages, field number 1; each value carries its own oneof
    /// case, so one map can mix ints, doubles, strings, bools and ConfigEnumOneField values.
    /// </summary>
    private readonly pbc::MapField<string, global::Locomotive.CommunicationProtocol.ConfigValue> map_ = new pbc::MapField<string, global::Locomotive.CommunicationProtocol.ConfigValue>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Config() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Config(Config other) : this() {
      // The copy gets its own map object, so later key changes on either message do not reach the
      // other.
      map_ = other.map_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Config Clone() {
      return new Config(this);
    }

    /// <summary>Field number for the "map" field.</summary>
    public const int MapFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public pbc::MapField<string, global::Locomotive.CommunicationProtocol.ConfigValue> Map {
      get { return map_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as Config);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(Config other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Equal only when both maps have the same keys with equal ConfigValue messages, which in
      // turn compares their active cases, and when the unknown sets match.
      if (!Map.Equals(other.Map)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // XOR with the map hash keeps equal messages hashing alike, as Equals requires.
      hash ^= Map.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Entries are written as field-1 records through _map_codec, followed by any unknown fields
      // so they round-trip.
      map_.WriteTo(ref output, _map_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      // Must agree byte for byte with InternalWriteTo, since the library relies on it for buffer
      // sizes and nested length prefixes.
      size += map_.CalculateSize(_map_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(Config other) {
      if (other == null) {
        return;
      }
      // The other map's entries are added into this one; a null source returned above without
      // change.
      map_.Add(other.map_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Routes through InternalMergeFrom, adding parsed entries to those already present.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      // Tag 10 is field 1, length-delimited; each record holds one key and one ConfigValue and is
      // added on its own.
      if(tag == 10) {
        map_.AddEntriesFrom(ref input, _map_codec);
        continue;
      }
        // Other tags are kept as unknown fields so they are written back out by InternalWriteTo.
        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
      }
    }

    /// <summary>
    /// Same layout as the ConfigSchema codec: key tag 10 is field 1, value tag 18 is field 2 parsed
    /// with ConfigValue.Parser, and 10 is the map field's own tag.
    /// </summary>
    private static readonly pbc::MapField<string, global::Locomotive.CommunicationProtocol.ConfigValue>.Codec _map_codec
        = new pbc::MapField<string, global::Locomotive.CommunicationProtocol.ConfigValue>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForMessage(18, global::Locomotive.CommunicationProtocol.ConfigValue.Parser), 10);
  }

}

#endregion Designer generated code
