#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Locomotive.CommunicationProtocol {

#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
public sealed partial class ConfigSchemaEnum : pb::IMessage<ConfigSchemaEnum>
#if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
    , pb::IBufferMessage
#endif
{
  private static readonly pb::MessageParser<ConfigSchemaEnum> _parser = new pb::MessageParser<ConfigSchemaEnum>(() => new ConfigSchemaEnum());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<ConfigSchemaEnum> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[15]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public ConfigSchemaEnum() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public ConfigSchemaEnum(ConfigSchemaEnum other) : this() {
    def_ = other.def_ != null ? other.def_.Clone() : null;
    allowedValues_ = other.allowedValues_.Clone();
    inTrainContinuation_ = other.inTrainContinuation_;
    isOptional_ = other.isOptional_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public ConfigSchemaEnum Clone() {
    return new ConfigSchemaEnum(this);
  }

  /// <summary>Field number for the "def" field.</summary>
  public const int DefFieldNumber = 1;
  private global::Locomotive.CommunicationProtocol.ConfigEnumOneField def_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Locomotive.CommunicationProtocol.ConfigEnumOneField Def {
    get { return def_; }
    set {
      def_ = value;
    }
  }

  /// <summary>Field number for the "allowed_values" field.</summary>
  public const int AllowedValuesFieldNumber = 2;
  private static readonly pb::FieldCodec<global::Locomotive.CommunicationProtocol.ConfigEnumOneField> _repeated_allowedValues_codec
      = pb::FieldCodec.ForMessage(18, global::Locomotive.CommunicationProtocol.ConfigEnumOneField.Parser);
  private readonly pbc::RepeatedField<global::Locomotive.CommunicationProtocol.ConfigEnumOneField> allowedValues_ = new pbc::RepeatedField<global::Locomotive.CommunicationProtocol.ConfigEnumOneField>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public pbc::RepeatedField<global::Locomotive.CommunicationProtocol.ConfigEnumOneField> AllowedValues {
    get { return allowedValues_; }
  }

  /// <summary>Field number for the "in_train_continuation" field.</summary>
  public const int InTrainContinuationFieldNumber = 3;
  private bool inTrainContinuation_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool InTrainContinuation {
    get { return inTrainContinuation_; }
    set {
      inTrainContinuation_ = value;
    }
  }

  /// <summary>Field number for the "is_optional" field.</summary>
  public const int IsOptionalFieldNumber = 4;
  private bool isOptional_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool IsOptional {
    get { return isOptional_; }
    set {
      isOptional_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as ConfigSchemaEnum);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(ConfigSchemaEnum other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (!object.Equals(Def, other.Def)) return false;
    if(!allowedValues_.Equals(other.allowedValues_)) return false;
    if (InTrainContinuation != other.InTrainContinuation) return false;
    if (IsOptional != other.IsOptional) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    if (def_ != null) hash ^= Def.GetHashCode();
    hash ^= allowedValues_.GetHashCode();
    if (InTrainContinuation != false) hash ^= InTrainContinuation.GetHashCode();
    if (IsOptional != false) hash ^= IsOptional.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (def_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(Def);
    }
    allowedValues_.WriteTo(ref output, _repeated_allowedValues_codec);
    if (InTrainContinuation != false) {
      output.WriteRawTag(24);
      output.WriteBool(InTrainContinuation);
    }
    if (IsOptional != false) {
      output.WriteRawTag(32);
      output.WriteBool(IsOptional);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (def_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Def);
    }
    size += allowedValues_.CalculateSize(_repeated_allowedValues_codec);
    if (InTrainContinuation != false) {
      size += 1 + 1;
    }
    if (IsOptional != false) {
      size += 1 + 1;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(ConfigSchemaEnum other) {
    if (other == null) {
      return;
    }
    if (other.def_ != null) {
      if (def_ == null) {
        Def = new global::Locomotive.CommunicationProtocol.ConfigEnumOneField();
      }
      Def.MergeFrom(other.Def);
    }
    allowedValues_.Add(other.allowedValues_);
    if (other.InTrainContinuation != false) {
      InTrainContinuation = other.InTrainContinuation;
    }
    if (other.IsOptional != false) {
      IsOptional = other.IsOptional;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          if (def_ == null) {
            Def = new global::Locomotive.CommunicationProtocol.ConfigEnumOneField();
          }
          input.ReadMessage(Def);
          break;
        }
        case 18: {
          allowedValues_.AddEntriesFrom(ref input, _repeated_allowedValues_codec);
          break;
        }
        case 24: {
          InTrainContinuation = input.ReadBool();
          break;
        }
        case 32: {
          IsOptional = input.ReadBool();
          break;
        }
      }
    }
  }
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
public sealed partial class ConfigSchemaValue : pb::IMessage<ConfigSchemaValue>
#if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
    , pb::IBufferMessage
#endif
{
  private static readonly pb::MessageParser<ConfigSchemaValue> _parser = new pb::MessageParser<ConfigSchemaValue>(() => new ConfigSchemaValue());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<ConfigSchemaValue> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[16]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public ConfigSchemaValue() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public ConfigSchemaValue(ConfigSchemaValue other) : this() {
    switch (other.ConfigSchemaValueOneofCase) {
      case ConfigSchemaValueOneofOneofCase.ConfigInt:
        ConfigInt = other.ConfigInt.Clone();
        break;
      case ConfigSchemaValueOneofOneofCase.ConfigDouble:
        ConfigDouble = other.ConfigDouble.Clone();
        break;
      case ConfigSchemaValueOneofOneofCase.ConfigString:
        ConfigString = other.ConfigString.Clone();
        break;
      case ConfigSchemaValueOneofOneofCase.ConfigBool:
        ConfigBool = other.ConfigBool.Clone();
        break;
      case ConfigSchemaValueOneofOneofCase.ConfigEnum:
        ConfigEnum = other.ConfigEnum.Clone();
        break;
    }

    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public ConfigSchemaValue Clone() {
    return new ConfigSchemaValue(this);
  }

  /// <summary>Field number for the "config_int" field.</summary>
  public const int ConfigIntFieldNumber = 1;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Locomotive.CommunicationProtocol.ConfigSchemaInt ConfigInt {
    get { return configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigInt ? (global::Locomotive.CommunicationProtocol.ConfigSchemaInt) configSchemaValueOneof_ : null; }
    set {
      configSchemaValueOneof_ = value;
      configSchemaValueOneofCase_ = value == null ? ConfigSchemaValueOneofOneofCase.None : ConfigSchemaValueOneofOneofCase.ConfigInt;
    }
  }

  /// <summary>Field number for the "config_double" field.</summary>
  public const int ConfigDoubleFieldNumber = 2;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Locomotive.CommunicationProtocol.ConfigSchemaDouble ConfigDouble {
    get { return configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigDouble ? (global::Locomotive.CommunicationProtocol.ConfigSchemaDouble) configSchemaValueOneof_ : null; }
    set {
      configSchemaValueOneof_ = value;
      configSchemaValueOneofCase_ = value == null ? ConfigSchemaValueOneofOneofCase.None : ConfigSchemaValueOneofOneofCase.ConfigDouble;
    }
  }

  /// <summary>Field number for the "config_string" field.</summary>
  public const int ConfigStringFieldNumber = 3;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Locomotive.CommunicationProtocol.ConfigSchemaString ConfigString {
    get { return configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigString ? (global::Locomotive.CommunicationProtocol.ConfigSchemaString) configSchemaValueOneof_ : null; }
    set {
      configSchemaValueOneof_ = value;
      configSchemaValueOneofCase_ = value == null ? ConfigSchemaValueOneofOneofCase.None : ConfigSchemaValueOneofOneofCase.ConfigString;
    }
  }

  /// <summary>Field number for the "config_bool" field.</summary>
  public const int ConfigBoolFieldNumber = 4;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Locomotive.CommunicationProtocol.ConfigSchemaBool ConfigBool {
    get { return configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigBool ? (global::Locomotive.CommunicationProtocol.ConfigSchemaBool) configSchemaValueOneof_ : null; }
    set {
      configSchemaValueOneof_ = value;
      configSchemaValueOneofCase_ = value == null ? ConfigSchemaValueOneofOneofCase.None : ConfigSchemaValueOneofOneofCase.ConfigBool;
    }
  }

  /// <summary>Field number for the "config_enum" field.</summary>
  public const int ConfigEnumFieldNumber = 5;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Locomotive.CommunicationProtocol.ConfigSchemaEnum ConfigEnum {
    get { return configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigEnum ? (global::Locomotive.CommunicationProtocol.ConfigSchemaEnum) configSchemaValueOneof_ : null; }
    set {
      configSchemaValueOneof_ = value;
      configSchemaValueOneofCase_ = value == null ? ConfigSchemaValueOneofOneofCase.None : ConfigSchemaValueOneofOneofCase.ConfigEnum;
    }
  }

  private object configSchemaValueOneof_;
  /// <summary>Enum of possible cases for the "ConfigSchemaValueOneof" oneof.</summary>
  public enum ConfigSchemaValueOneofOneofCase {
    None = 0,
    ConfigInt = 1,
    ConfigDouble = 2,
    ConfigString = 3,
    ConfigBool = 4,
    ConfigEnum = 5,
  }
  private ConfigSchemaValueOneofOneofCase configSchemaValueOneofCase_ = ConfigSchemaValueOneofOneofCase.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public ConfigSchemaValueOneofOneofCase ConfigSchemaValueOneofCase {
    get { return configSchemaValueOneofCase_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void ClearConfigSchemaValueOneof() {
    configSchemaValueOneofCase_ = ConfigSchemaValueOneofOneofCase.None;
    configSchemaValueOneof_ = null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as ConfigSchemaValue);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(ConfigSchemaValue other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (!object.Equals(ConfigInt, other.ConfigInt)) return false;
    if (!object.Equals(ConfigDouble, other.ConfigDouble)) return false;
    if (!object.Equals(ConfigString, other.ConfigString)) return false;
    if (!object.Equals(ConfigBool, other.ConfigBool)) return false;
    if (!object.Equals(ConfigEnum, other.ConfigEnum)) return false;
    if (ConfigSchemaValueOneofCase != other.ConfigSchemaValueOneofCase) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigInt) hash ^= ConfigInt.GetHashCode();
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigDouble) hash ^= ConfigDouble.GetHashCode();
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigString) hash ^= ConfigString.GetHashCode();
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigBool) hash ^= ConfigBool.GetHashCode();
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigEnum) hash ^= ConfigEnum.GetHashCode();
    hash ^= (int) configSchemaValueOneofCase_;
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigInt) {
      output.WriteRawTag(10);
      output.WriteMessage(ConfigInt);
    }
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigDouble) {
      output.WriteRawTag(18);
      output.WriteMessage(ConfigDouble);
    }
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigString) {
      output.WriteRawTag(26);
      output.WriteMessage(ConfigString);
    }
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigBool) {
      output.WriteRawTag(34);
      output.WriteMessage(ConfigBool);
    }
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigEnum) {
      output.WriteRawTag(42);
      output.WriteMessage(ConfigEnum);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigInt) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ConfigInt);
    }
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigDouble) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ConfigDouble);
    }
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigString) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ConfigString);
    }
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigBool) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ConfigBool);
    }
    if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigEnum) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ConfigEnum);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(ConfigSchemaValue other) {
    if (other == null) {
      return;
    }
    switch (other.ConfigSchemaValueOneofCase) {
      case ConfigSchemaValueOneofOneofCase.ConfigInt:
        if (ConfigInt == null) {
          ConfigInt = new global::Locomotive.CommunicationProtocol.ConfigSchemaInt();
        }
        ConfigInt.MergeFrom(other.ConfigInt);
        break;
      case ConfigSchemaValueOneofOneofCase.ConfigDouble:
        if (ConfigDouble == null) {
          ConfigDouble = new global::Locomotive.CommunicationProtocol.ConfigSchemaDouble();
        }
        ConfigDouble.MergeFrom(other.ConfigDouble);
        break;
      case ConfigSchemaValueOneofOneofCase.ConfigString:
        if (ConfigString == null) {
          ConfigString = new global::Locomotive.CommunicationProtocol.ConfigSchemaString();
        }
        ConfigString.MergeFrom(other.ConfigString);
        break;
      case ConfigSchemaValueOneofOneofCase.ConfigBool:
        if (ConfigBool == null) {
          ConfigBool = new global::Locomotive.CommunicationProtocol.ConfigSchemaBool();
        }
        ConfigBool.MergeFrom(other.ConfigBool);
        break;
      case ConfigSchemaValueOneofOneofCase.ConfigEnum:
        if (ConfigEnum == null) {
          ConfigEnum = new global::Locomotive.CommunicationProtocol.ConfigSchemaEnum();
        }
        ConfigEnum.MergeFrom(other.ConfigEnum);
        break;
    }

    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          global::Locomotive.CommunicationProtocol.ConfigSchemaInt subBuilder = new global::Locomotive.CommunicationProtocol.ConfigSchemaInt();
          if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigInt) {
            subBuilder.MergeFrom(ConfigInt);
          }
          input.ReadMessage(subBuilder);
          ConfigInt = subBuilder;
          break;
        }
        case 18: {
          global::Locomotive.CommunicationProtocol.ConfigSchemaDouble subBuilder = new global::Locomotive.CommunicationProtocol.ConfigSchemaDouble();
          if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigDouble) {
            subBuilder.MergeFrom(ConfigDouble);
          }
          input.ReadMessage(subBuilder);
          ConfigDouble = subBuilder;
          break;
        }
        case 26: {
          global::Locomotive.CommunicationProtocol.ConfigSchemaString subBuilder = new global::Locomotive.CommunicationProtocol.ConfigSchemaString();
          if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigString) {
            subBuilder.MergeFrom(ConfigString);
          }
          input.ReadMessage(subBuilder);
          ConfigString = subBuilder;
          break;
        }
        case 34: {
          global::Locomotive.CommunicationProtocol.ConfigSchemaBool subBuilder = new global::Locomotive.CommunicationProtocol.ConfigSchemaBool();
          if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigBool) {
            subBuilder.MergeFrom(ConfigBool);
          }
          input.ReadMessage(subBuilder);
          ConfigBool = subBuilder;
          break;
        }
        case 42: {
          global::Locomotive.CommunicationProtocol.ConfigSchemaEnum subBuilder = new global::Locomotive.CommunicationProtocol.ConfigSchemaEnum();
          if (configSchemaValueOneofCase_ == ConfigSchemaValueOneofOneofCase.ConfigEnum) {
            subBuilder.MergeFrom(ConfigEnum);
          }
          input.ReadMessage(subBuilder);
          ConfigEnum = subBuilder;
          break;
        }
      }
    }
  }
}

#endregion

}

#endregion Designer generated code
