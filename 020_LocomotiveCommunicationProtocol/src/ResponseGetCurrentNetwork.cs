/*
 * Defines a protobuf message that carries a ModelType enum in field 1 and a flavour string in
 * field 2, using the same tags and wire layout as CommandSetModelTypeAndFlavour. Writing runs
 * WriteTo, WriteRawMessage, then InternalWriteTo. Reading runs MergeFrom(CodedInputStream),
 * ReadRawMessage, then InternalMergeFrom. CalculateSize has to report exactly the bytes
 * InternalWriteTo produces. Default values (ModelType 0, empty flavour) stay off the wire and
 * never overwrite during merges, and unrecognized tags are kept in _unknownFields and written back
 * out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Locomotive.CommunicationProtocol {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class ResponseGetCurrentNetwork : pb::IMessage<ResponseGetCurrentNetwork>, pb::IBufferMessage {
    /// <summary>
    /// One static parser serves all callers; its factory creates a new empty message for every
    /// parse.
    /// </summary>
    private static readonly pb::MessageParser<ResponseGetCurrentNetwork> _parser = new pb::MessageParser<ResponseGetCurrentNetwork>(() => new ResponseGetCurrentNetwork());
    /// <summary>
    /// Null until input contains a tag this class does not handle; every consumer below allows for
    /// that.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<ResponseGetCurrentNetwork> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 27 selects this message by its position in the reflection descriptor's message list.
      get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[27]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ResponseGetCurrentNetwork() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ResponseGetCurrentNetwork(ResponseGetCurrentNetwork other) : this() {
      // Copies both known fields; the string can be shared because it cannot be modified in place.
      modelType_ = other.modelType_;
      modelFlavour_ = other.modelFlavour_;
      // The clone gets its own unknown-field set, so later merges into one message do not appear
      // in the other.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ResponseGetCurrentNetwork Clone() {
      return new ResponseGetCurrentNetwork(this);
    }

    /// <summary>Field number for the "modelType" field.</summary>
    public const int ModelTypeFieldNumber = 1;
    /// <summary>
    /// Enum zero is the default and is never serialized.
    /// </summary>
    private global::Locomotive.CommunicationProtocol.ModelType modelType_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Locomotive.CommunicationProtocol.ModelType ModelType {
      get { return modelType_; }
      set {
        modelType_ = value;
      }
    }

    /// <summary>Field number for the "modelFlavour" field.</summary>
    public const int ModelFlavourFieldNumber = 2;
    /// <summary>
    /// Initialised to empty so the flavour is never null; the setter keeps it that way.
    /// </summary>
    private string modelFlavour_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string ModelFlavour {
      get { return modelFlavour_; }
      set {
        // Throws on null instead of storing it, because several methods below read
        // ModelFlavour.Length without checking.
        modelFlavour_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as ResponseGetCurrentNetwork);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(ResponseGetCurrentNetwork other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ModelType != other.ModelType) return false;
      if (ModelFlavour != other.ModelFlavour) return false;
      // Leftover unknown fields also have to match for the messages to be equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Each non-default field is XORed into a seed of 1, so a message with only default values
      // and no unknown fields hashes to 1.
      if (ModelType != 0) hash ^= ModelType.GetHashCode();
      if (ModelFlavour.Length != 0) hash ^= ModelFlavour.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Emitted only when non-zero; a message with both fields at their defaults and no unknown
      // fields serializes to zero bytes.
      if (ModelType != 0) {
        // 8 = (1 << 3) | 0: field number 1 with the varint wire type.
        output.WriteRawTag(8);
        output.WriteEnum((int) ModelType);
      }
      if (ModelFlavour.Length != 0) {
        // 18 = (2 << 3) | 2: field number 2 as a length-delimited value, written as a byte count
        // followed by the UTF-8 text.
        output.WriteRawTag(18);
        output.WriteString(ModelFlavour);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      // Counts the tag byte plus the enum's varint length, in step with the write above; enum
      // value 300, for instance, needs a two-byte varint, giving 3.
      if (ModelType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ModelType);
      }
      if (ModelFlavour.Length != 0) {
        // Includes the tag, the length prefix and the encoded bytes; an empty flavour adds nothing
        // because it is never written.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ModelFlavour);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(ResponseGetCurrentNetwork other) {
      if (other == null) {
        return;
      }
      // Zero in the incoming message means "not set", so it leaves this field as it is.
      if (other.ModelType != 0) {
        ModelType = other.ModelType;
      }
      // Likewise an empty flavour is ignored, so merging cannot blank out an existing value.
      if (other.ModelFlavour.Length != 0) {
        ModelFlavour = other.ModelFlavour;
      }
      // Unknown fields accumulate from both sides.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Reads tag after tag until ReadTag yields 0 at the end of the input.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags other than 8 and 18 are kept rather than rejected, so input written with a
            // newer schema still parses.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // The enum number is cast without range checking, so unnamed values round-trip
            // unchanged; a repeated field 1 ends with the last value read.
            ModelType = (global::Locomotive.CommunicationProtocol.ModelType) input.ReadEnum();
            break;
          }
          case 18: {
            // A second field 2 in the same input overwrites the first.
            ModelFlavour = input.ReadString();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
