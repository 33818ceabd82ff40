/*
 * Defines two protobuf message classes: one carries a ModelType enum and a flavour string, and the
 * other carries a single boolean status. Each class has its own static parser, descriptor lookup,
 * cloning, equality, size calculation and binary read and write. Serialization runs WriteTo, then
 * the library's WriteRawMessage, then InternalWriteTo. Parsing runs MergeFrom(CodedInputStream),
 * then ReadRawMessage, then InternalMergeFrom, so both public entry points share the same
 * field-by-field code. CalculateSize has to agree byte for byte with InternalWriteTo. Fields
 * holding their default (0, empty string, false) are neither written nor merged, and tags a class
 * does not recognize are kept in _unknownFields and written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Locomotive.CommunicationProtocol {

  #region Messages
  /// <summary>
  /// Set model type und model flavour
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class CommandSetModelTypeAndFlavour : pb::IMessage<CommandSetModelTypeAndFlavour>, pb::IBufferMessage {
    /// <summary>
    /// Shared by every caller; the factory lambda gives the parser a fresh, empty instance for each
    /// parse, so parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<CommandSetModelTypeAndFlavour> _parser = new pb::MessageParser<CommandSetModelTypeAndFlavour>(() => new CommandSetModelTypeAndFlavour());
    /// <summary>
    /// Holds input fields whose tag this class does not recognize. It stays null until the first
    /// such field arrives, so every use below either checks for null or passes it to static library
    /// helpers that accept a null set.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<CommandSetModelTypeAndFlavour> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 24 picks this message out of the descriptor's message list by position, so it has to
      // stay in step with the order of messages in the schema that the reflection class describes.
      get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[24]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CommandSetModelTypeAndFlavour() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CommandSetModelTypeAndFlavour(CommandSetModelTypeAndFlavour other) : this() {
      // Sharing the flavour string with the source is harmless because strings are immutable.
      modelType_ = other.modelType_;
      modelFlavour_ = other.modelFlavour_;
      // The unknown-field set is cloned rather than shared, so merging more input into the copy
      // leaves the original untouched.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CommandSetModelTypeAndFlavour Clone() {
      return new CommandSetModelTypeAndFlavour(this);
    }

    /// <summary>Field number for the "modelType" field.</summary>
    public const int ModelTypeFieldNumber = 1;
    /// <summary>
    /// Zero is the proto3 default: a message holding it writes nothing for field 1, and a reader
    /// that sees no field 1 leaves the value at zero.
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
    /// Starts empty rather than null, so the Length checks in hashing, sizing, writing and merging
    /// never need a null guard.
    /// </summary>
    private string modelFlavour_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string ModelFlavour {
      get { return modelFlavour_; }
      set {
        // Rejects null with an exception, which keeps the never-null rule those Length checks
        // depend on.
        modelFlavour_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as CommandSetModelTypeAndFlavour);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(CommandSetModelTypeAndFlavour other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares by value; the flavour uses string equality, so two distinct instances with the
      // same characters compare equal.
      if (ModelType != other.ModelType) return false;
      if (ModelFlavour != other.ModelFlavour) return false;
      // Unknown fields take part as well, so two messages with equal known fields but different
      // leftover input are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Default-valued fields are left out, just as they are left off the wire, so a fresh message
      // hashes to the seed 1.
      if (ModelType != 0) hash ^= ModelType.GetHashCode();
      if (ModelFlavour.Length != 0) hash ^= ModelFlavour.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Renders a JSON-style text of the message for debugging; the DebuggerDisplay attribute on
      // the class shows this same text.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to the library, which calls InternalWriteTo below with a write context over the
      // stream.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Skipping the default keeps an unset field off the wire entirely, so a reader cannot tell a
      // zero that was sent from one that was not.
      if (ModelType != 0) {
        // Tag 8 is field number 1 shifted left three bits with wire type 0 (varint): (1 << 3) | 0
        // = 8.
        output.WriteRawTag(8);
        output.WriteEnum((int) ModelType);
      }
      if (ModelFlavour.Length != 0) {
        // Tag 18 is field 2 with wire type 2, length-delimited: (2 << 3) | 2 = 18. WriteString
        // then emits a varint byte length followed by the UTF-8 bytes.
        output.WriteRawTag(18);
        output.WriteString(ModelFlavour);
      }
      // Unknown fields are written after the known ones, so data this class could not interpret
      // survives when the message is written out again.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Has to match InternalWriteTo exactly. If a field is written but not counted here, or
      // counted but not written, a buffer sized from this result will not fit what is written.
      int size = 0;
      if (ModelType != 0) {
        // One byte for tag 8 plus the varint size of the enum value. For example, a value of 1
        // costs 1 + 1 = 2 bytes, while a negative value takes ten bytes as a sign-extended varint.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ModelType);
      }
      if (ModelFlavour.Length != 0) {
        // One tag byte plus the length prefix and the UTF-8 bytes; for "abc" that is 1 + (1 + 3) =
        // 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ModelFlavour);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(CommandSetModelTypeAndFlavour other) {
      // Merging from null does nothing rather than throwing.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging in a message whose ModelType is 0 cannot
      // reset a value already set here; clearing a field takes a direct assignment.
      if (other.ModelType != 0) {
        ModelType = other.ModelType;
      }
      if (other.ModelFlavour.Length != 0) {
        ModelFlavour = other.ModelFlavour;
      }
      // The unknown fields from both messages are combined, not replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Goes through the library, which calls InternalMergeFrom below; existing field values stay
      // unless the input overwrites them.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop, so empty input leaves
      // every field as it was.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed here is stored in _unknownFields instead of failing the parse.
            // This includes field 1 or 2 arriving with a different wire type, because that changes
            // the tag value.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // The raw number is cast straight to ModelType, so a value with no named member is
            // still kept as that number. If field 1 appears twice, the later value wins.
            ModelType = (global::Locomotive.CommunicationProtocol.ModelType) input.ReadEnum();
            break;
          }
          case 18: {
            // A later occurrence of field 2 replaces an earlier one rather than being appended to
            // it.
            ModelFlavour = input.ReadString();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// A message with a single boolean field, status, built the same way as the class above but
  /// without the enum and string handling.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class CommandGetCurrentNetwork : pb::IMessage<CommandGetCurrentNetwork>, pb::IBufferMessage {
    private static readonly pb::MessageParser<CommandGetCurrentNetwork> _parser = new pb::MessageParser<CommandGetCurrentNetwork>(() => new CommandGetCurrentNetwork());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<CommandGetCurrentNetwork> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Position 26 in the descriptor's message list; this index, not the class name, ties the
      // class to its schema entry.
      get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[26]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CommandGetCurrentNetwork() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CommandGetCurrentNetwork(CommandGetCurrentNetwork other) : this() {
      // The bool and the unknown fields are the whole state of this message, so nothing else needs
      // copying.
      status_ = other.status_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CommandGetCurrentNetwork Clone() {
      return new CommandGetCurrentNetwork(this);
    }

    /// <summary>Field number for the "status" field.</summary>
    public const int StatusFieldNumber = 1;
    private bool status_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as CommandGetCurrentNetwork);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(CommandGetCurrentNetwork other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Status != other.Status) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // A true bool hashes to 1 in .NET, so a message with Status true and no unknown fields
      // hashes to 1 ^ 1 = 0.
      if (Status != false) hash ^= Status.GetHashCode();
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
      // False is the default, so only true is written, as tag 8 followed by the single varint byte
      // 1.
      if (Status != false) {
        output.WriteRawTag(8);
        output.WriteBool(Status);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Status != false) {
        // A true status always takes two bytes, one for tag 8 and one for the value.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(CommandGetCurrentNetwork other) {
      if (other == null) {
        return;
      }
      // Because false is never copied over, merging can never turn a true Status back to false.
      if (other.Status != false) {
        Status = other.Status;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.CompilerGeneratedAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // When field 1 is repeated in the input, each read overwrites the last, so the final
            // occurrence decides Status.
            Status = input.ReadBool();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
