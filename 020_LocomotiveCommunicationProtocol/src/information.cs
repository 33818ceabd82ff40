/*
 * Four messages for a get-information exchange sit on the Google.Protobuf runtime.
 * CommandGetInformation carries one bool, and ResponseGetInformation wraps one Information.
 * Information holds up to three nested messages, one of them a DevicesInformation, which in turn
 * holds a list of DeviceInformation and an optional Version. Each class parses through its static
 * Parser, which builds an empty instance and fills it in InternalMergeFrom, a tag loop that
 * dispatches each field and keeps unrecognised ones in _unknownFields. Writing goes from WriteTo
 * into InternalWriteTo, which emits only set fields in field-number order followed by the kept
 * unknown fields. CalculateSize must count exactly those bytes, and the copy constructors clone
 * nested messages instead of sharing them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Locomotive.CommunicationProtocol {

  /// <summary>
  /// Devices information
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class DevicesInformation : pb::IMessage<DevicesInformation>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory builds an empty DevicesInformation for the parsing methods to
    /// fill, so every parse starts from an empty device list and a null version.
    /// </summary>
    private static readonly pb::MessageParser<DevicesInformation> _parser = new pb::MessageParser<DevicesInformation>(() => new DevicesInformation());
    /// <summary>
    /// Keeps fields whose tags this class does not recognise so they survive a parse and are
    /// written back out; it stays null until the first unknown tag arrives, and every method below
    /// treats null as "no unknown fields".
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<DevicesInformation> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Picks this message's descriptor by its position in the reflection descriptor's message
      // list, so the index has to change whenever that list's order changes.
      get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[117]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface implementation so code holding only an IMessage reaches the same static
      // descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public DevicesInformation() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public DevicesInformation(DevicesInformation other) : this() {
      // The list is cloned, not shared, so adding or removing devices on the copy leaves the
      // source's list as it was.
      availableDevices_ = other.availableDevices_.Clone();
      // A null version stays null in the copy; a set one is cloned instead of being shared between
      // the two messages.
      nvidiaDriverVersion_ = other.nvidiaDriverVersion_ != null ? other.nvidiaDriverVersion_.Clone() : null;
      // Gives the copy its own unknown-field set, or null when the source has none.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public DevicesInformation Clone() {
      // Returns an independent copy built by the copy constructor above.
      return new DevicesInformation(this);
    }

    /// <summary>Field number for the "available_devices" field.</summary>
    public const int AvailableDevicesFieldNumber = 1;
    /// <summary>
    /// Codec for field 1, where tag 10 is (1 &lt;&lt; 3) | 2, meaning field number 1 with the
    /// length-delimited wire type; each list element is written and read under this tag as its own
    /// length-prefixed DeviceInformation, parsed with that type's Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Locomotive.CommunicationProtocol.DeviceInformation> _repeated_availableDevices_codec
        = pb::FieldCodec.ForMessage(10, global::Locomotive.CommunicationProtocol.DeviceInformation.Parser);
    /// <summary>
    /// Readonly and created up front, so AvailableDevices never returns null and callers edit the
    /// list in place instead of replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Locomotive.CommunicationProtocol.DeviceInformation> availableDevices_ = new pbc::RepeatedField<global::Locomotive.CommunicationProtocol.DeviceInformation>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public pbc::RepeatedField<global::Locomotive.CommunicationProtocol.DeviceInformation> AvailableDevices {
      get { return availableDevices_; }
    }

    /// <summary>Field number for the "nvidia_driver_version" field.</summary>
    public const int NvidiaDriverVersionFieldNumber = 2;
    /// <summary>
    /// Null means absent: the field is then left out of the output, the size and the hash.
    /// </summary>
    private global::Locomotive.CommunicationProtocol.Version nvidiaDriverVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Locomotive.CommunicationProtocol.Version NvidiaDriverVersion {
      get { return nvidiaDriverVersion_; }
      // There is no null check, so assigning null clears the field and it will no longer be
      // serialized.
      set {
        nvidiaDriverVersion_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The as-cast yields null for null and for any other type, and the typed overload then
      // returns false.
      return Equals(other as DevicesInformation);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(DevicesInformation other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same instance short-cuts to true without comparing fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares count and elements in order, so the same devices listed in
      // a different order make the messages unequal.
      if(!availableDevices_.Equals(other.availableDevices_)) return false;
      // object.Equals counts two nulls as equal and a null against a set version as unequal before
      // it calls the nested Equals.
      if (!object.Equals(NvidiaDriverVersion, other.NvidiaDriverVersion)) return false;
      // Unknown fields take part in equality, so two messages with equal known fields but
      // different unrecognised data compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each present part; absent parts add nothing, which keeps equal
      // messages, including ones that both lack a version, at equal hashes.
      int hash = 1;
      hash ^= availableDevices_.GetHashCode();
      if (nvidiaDriverVersion_ != null) hash ^= NvidiaDriverVersion.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the message to the output stream, which calls back into InternalWriteTo below
      // through IBufferMessage.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Writes every device under tag 10, each with its own length prefix; an empty list writes no
      // bytes.
      availableDevices_.WriteTo(ref output, _repeated_availableDevices_codec);
      if (nvidiaDriverVersion_ != null) {
        // Tag 18 is (2 << 3) | 2, meaning field 2, length-delimited; WriteMessage then writes the
        // nested message's length followed by its bytes.
        output.WriteRawTag(18);
        output.WriteMessage(NvidiaDriverVersion);
      }
      if (_unknownFields != null) {
        // Unknown fields come after the known ones, so a parse-then-write round trip keeps them,
        // though not necessarily at their original position.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Has to match InternalWriteTo byte for byte, because an enclosing message uses this value
      // as the length prefix it writes before this one.
      int size = 0;
      // Adds tag plus length-prefixed size for each element; an empty list adds zero.
      size += availableDevices_.CalculateSize(_repeated_availableDevices_codec);
      if (nvidiaDriverVersion_ != null) {
        // One byte for tag 18 plus ComputeMessageSize, which is the length prefix and the body; an
        // empty Version therefore costs 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(NvidiaDriverVersion);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(DevicesInformation other) {
      // A null source is ignored instead of throwing.
      if (other == null) {
        return;
      }
      // Appends the other list's devices after the existing ones with no de-duplication, so
      // merging the same source twice lists its devices twice.
      availableDevices_.Add(other.availableDevices_);
      // Only a set version on the other side has an effect; a null there never clears the version
      // here.
      if (other.nvidiaDriverVersion_ != null) {
        if (nvidiaDriverVersion_ == null) {
          // Creates an empty target first so the nested merge has an instance to merge into.
          NvidiaDriverVersion = new global::Locomotive.CommunicationProtocol.Version();
        }
        // Merges field by field into the version already held instead of replacing it.
        NvidiaDriverVersion.MergeFrom(other.NvidiaDriverVersion);
      }
      // The result is reassigned because MergeFrom returns the set to keep, which can be a new one
      // when this side had none.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges from the stream into the current contents instead of clearing first, so devices
      // already in the list are kept and parsed ones are appended.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or at the end of the enclosing length-limited
      // message, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // An unrecognised tag still has its value read off the stream, which keeps the stream
            // aligned for the next tag, and the field is stored for re-writing.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Appends one DeviceInformation per occurrence of tag 10, so entries scattered through
            // the input end up in one list in arrival order.
            availableDevices_.AddEntriesFrom(ref input, _repeated_availableDevices_codec);
            break;
          }
          case 18: {
            // A second occurrence of field 2 merges into the version already read instead of
            // replacing it.
            if (nvidiaDriverVersion_ == null) {
              NvidiaDriverVersion = new global::Locomotive.CommunicationProtocol.Version();
            }
            input.ReadMessage(NvidiaDriverVersion);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Information containing both system and locomotive
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class Information : pb::IMessage<Information>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser; each parse starts from an Information with all three nested messages null.
    /// </summary>
    private static readonly pb::MessageParser<Information> _parser = new pb::MessageParser<Information>(() => new Information());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<Information> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Descriptor found by position in the reflection descriptor's message list, just after
      // DevicesInformation's.
      get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[118]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Information() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Information(Information other) : this() {
      // Each of the three nested messages is cloned when set and left null when absent, so the
      // copy shares no nested instance with the source.
      locomotiveVersion_ = other.locomotiveVersion_ != null ? other.locomotiveVersion_.Clone() : null;
      systemInformation_ = other.systemInformation_ != null ? other.systemInformation_.Clone() : null;
      devicesInformation_ = other.devicesInformation_ != null ? other.devicesInformation_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Information Clone() {
      return new Information(this);
    }

    /// <summary>Field number for the "locomotive_version" field.</summary>
    public const int LocomotiveVersionFieldNumber = 1;
    /// <summary>
    /// Null means absent, and a null field is skipped by writing, sizing, hashing and merging
    /// alike.
    /// </summary>
    private global::Locomotive.CommunicationProtocol.LocomotiveVersion locomotiveVersion_;
    /// <summary>
    /// Version of connected Locomotive
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Locomotive.CommunicationProtocol.LocomotiveVersion LocomotiveVersion {
      get { return locomotiveVersion_; }
      // Accepts null, which removes the field from later output.
      set {
        locomotiveVersion_ = value;
      }
    }

    /// <summary>Field number for the "system_information" field.</summary>
    public const int SystemInformationFieldNumber = 2;
    /// <summary>
    /// Same null-means-absent rule as the field above.
    /// </summary>
    private global::Locomotive.CommunicationProtocol.SystemInformation systemInformation_;
    /// <summary>
    /// System information
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Locomotive.CommunicationProtocol.SystemInformation SystemInformation {
      get { return systemInformation_; }
      set {
        systemInformation_ = value;
      }
    }

    /// <summary>Field number for the "devices_information" field.</summary>
    public const int DevicesInformationFieldNumber = 3;
    /// <summary>
    /// Holds the nested device list and version; absent while null.
    /// </summary>
    private global::Locomotive.CommunicationProtocol.DevicesInformation devicesInformation_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Locomotive.CommunicationProtocol.DevicesInformation DevicesInformation {
      get { return devicesInformation_; }
      // Assigning shares the given instance rather than copying it, so later edits through either
      // reference show up in both.
      set {
        devicesInformation_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // Anything that is not an Information, or is null, compares unequal.
      return Equals(other as Information);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(Information other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared in field-number order and the method returns at the first difference,
      // each nested message by its own Equals.
      if (!object.Equals(LocomotiveVersion, other.LocomotiveVersion)) return false;
      if (!object.Equals(SystemInformation, other.SystemInformation)) return false;
      if (!object.Equals(DevicesInformation, other.DevicesInformation)) return false;
      // Unknown fields must also match for the messages to be equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // XOR of the hashes of present parts, starting from 1; with every field null and no unknown
      // fields the hash stays 1.
      int hash = 1;
      if (locomotiveVersion_ != null) hash ^= LocomotiveVersion.GetHashCode();
      if (systemInformation_ != null) hash ^= SystemInformation.GetHashCode();
      if (devicesInformation_ != null) hash ^= DevicesInformation.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Delegates to the stream, which calls InternalWriteTo below.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields go out in number order 1, 2, 3 under tags 10, 18 and 26, each being the field
      // number shifted left by three and ORed with wire type 2.
      if (locomotiveVersion_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(LocomotiveVersion);
      }
      if (systemInformation_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(SystemInformation);
      }
      if (devicesInformation_ != null) {
        // Tag 26 is (3 << 3) | 2; the nested DevicesInformation writes its own devices and version
        // inside this length-prefixed block.
        output.WriteRawTag(26);
        output.WriteMessage(DevicesInformation);
      }
      if (_unknownFields != null) {
        // Kept unknown fields follow the known ones.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Each present field costs one tag byte plus its length-prefixed size; with all three
      // present and empty that is 3 × 2 = 6 bytes.
      int size = 0;
      if (locomotiveVersion_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LocomotiveVersion);
      }
      if (systemInformation_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SystemInformation);
      }
      if (devicesInformation_ != null) {
        // Sizes the whole nested tree, including every device in DevicesInformation's list.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DevicesInformation);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(Information other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Each nested field is merged only when set on the other side, created here first when
      // missing, so a merge never removes a field.
      if (other.locomotiveVersion_ != null) {
        if (locomotiveVersion_ == null) {
          LocomotiveVersion = new global::Locomotive.CommunicationProtocol.LocomotiveVersion();
        }
        LocomotiveVersion.MergeFrom(other.LocomotiveVersion);
      }
      if (other.systemInformation_ != null) {
        if (systemInformation_ == null) {
          SystemInformation = new global::Locomotive.CommunicationProtocol.SystemInformation();
        }
        SystemInformation.MergeFrom(other.SystemInformation);
      }
      if (other.devicesInformation_ != null) {
        if (devicesInformation_ == null) {
          DevicesInformation = new global::Locomotive.CommunicationProtocol.DevicesInformation();
        }
        // Runs DevicesInformation.MergeFrom above, which appends the other side's devices to this
        // side's list.
        DevicesInformation.MergeFrom(other.DevicesInformation);
      }
      // Unknown fields from both sides are combined and the returned set is stored.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges parsed fields into what is already set instead of starting fresh.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Stops when ReadTag returns 0, that is at the end of this message's bytes.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised fields are read and kept so they can be written back.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // The nested message is created on first sight of tag 10; a later tag 10 merges into
            // the same instance.
            if (locomotiveVersion_ == null) {
              LocomotiveVersion = new global::Locomotive.CommunicationProtocol.LocomotiveVersion();
            }
            input.ReadMessage(LocomotiveVersion);
            break;
          }
          // Tag 18, field 2, handled with the same create-then-merge pattern.
          case 18: {
            if (systemInformation_ == null) {
              SystemInformation = new global::Locomotive.CommunicationProtocol.SystemInformation();
            }
            input.ReadMessage(SystemInformation);
            break;
          }
          // Tag 26 is field 3, the device information block.
          case 26: {
            if (devicesInformation_ == null) {
              DevicesInformation = new global::Locomotive.CommunicationProtocol.DevicesInformation();
            }
            // ReadMessage limits reading to the nested length and runs DevicesInformation's own
            // tag loop, which appends devices to any already held.
            input.ReadMessage(DevicesInformation);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Command Get Information
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class CommandGetInformation : pb::IMessage<CommandGetInformation>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser; a fresh CommandGetInformation starts with Status false.
    /// </summary>
    private static readonly pb::MessageParser<CommandGetInformation> _parser = new pb::MessageParser<CommandGetInformation>(() => new CommandGetInformation());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<CommandGetInformation> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Descriptor looked up by position in the reflection descriptor's message list.
      get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[119]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CommandGetInformation() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CommandGetInformation(CommandGetInformation other) : this() {
      // A bool copies by value, so only the unknown-field set needs its own copy.
      status_ = other.status_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CommandGetInformation Clone() {
      return new CommandGetInformation(this);
    }

    /// <summary>Field number for the "status" field.</summary>
    public const int StatusFieldNumber = 1;
    /// <summary>
    /// False is the default and is never written, so on the wire false and absent look the same.
    /// </summary>
    private bool status_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as CommandGetInformation);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(CommandGetInformation other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares the flag first, then the unknown fields.
      if (Status != other.Status) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // False adds nothing; true XORs in true.GetHashCode(), which is 1, so with no unknown fields
      // Status true hashes to 1 ^ 1 = 0 and Status false stays at 1.
      if (Status != false) hash ^= Status.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Delegates to the stream, which calls InternalWriteTo below.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // False is skipped, so a default message with no unknown fields serializes to zero bytes.
      if (Status != false) {
        // Tag 8 is (1 << 3) | 0, meaning field 1 with the varint wire type.
        output.WriteRawTag(8);
        // Written as a one-byte varint, 1 for true.
        output.WriteBool(Status);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Status != false) {
        // One tag byte plus one value byte, the two bytes InternalWriteTo emits when Status is
        // true.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(CommandGetInformation other) {
      if (other == null) {
        return;
      }
      // Only true is copied, so merging from a message with Status false never resets a true here.
      if (other.Status != false) {
        Status = other.Status;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges parsed fields into this instance without clearing it first.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // The last occurrence wins: a later tag 8 overwrites an earlier value, and this is the
            // only path that can turn Status back to false during a merge.
            Status = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// response
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class ResponseGetInformation : pb::IMessage<ResponseGetInformation>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser; a fresh response starts with Information null.
    /// </summary>
    private static readonly pb::MessageParser<ResponseGetInformation> _parser = new pb::MessageParser<ResponseGetInformation>(() => new ResponseGetInformation());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<ResponseGetInformation> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Descriptor looked up by position in the reflection descriptor's message list.
      get { return global::Locomotive.CommunicationProtocol.CommprotocolReflection.Descriptor.MessageTypes[120]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ResponseGetInformation() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ResponseGetInformation(ResponseGetInformation other) : this() {
      // Clones the whole nested Information tree when present, so the copy shares nothing with the
      // source; null stays null.
      information_ = other.information_ != null ? other.information_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ResponseGetInformation Clone() {
      return new ResponseGetInformation(this);
    }

    /// <summary>Field number for the "information" field.</summary>
    public const int InformationFieldNumber = 1;
    /// <summary>
    /// Null means the response carries no information and writes no bytes for this field.
    /// </summary>
    private global::Locomotive.CommunicationProtocol.Information information_;
    /// <summary>
    /// Locomotive Information
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Locomotive.CommunicationProtocol.Information Information {
      get { return information_; }
      // Accepts null, which drops the field from later output.
      set {
        information_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The as-cast turns null or other types into null, which the typed overload rejects.
      return Equals(other as ResponseGetInformation);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(ResponseGetInformation other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares the whole nested tree through Information's Equals, with two nulls counted as
      // equal.
      if (!object.Equals(Information, other.Information)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Absent information leaves the hash at 1 unless unknown fields exist.
      if (information_ != null) hash ^= Information.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Delegates to the stream, which calls InternalWriteTo below.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (information_ != null) {
        // Tag 10 is (1 << 3) | 2, meaning field 1, length-delimited; the nested Information is
        // written with its length in front.
        output.WriteRawTag(10);
        output.WriteMessage(Information);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (information_ != null) {
        // One tag byte plus the nested size and its length prefix; an empty Information gives 1 +
        // 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Information);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(ResponseGetInformation other) {
      // A null source is ignored.
      if (other == null) {
        return;
      }
      if (other.information_ != null) {
        // Creates an empty Information first so the nested merge has a target.
        if (information_ == null) {
          Information = new global::Locomotive.CommunicationProtocol.Information();
        }
        // Merges recursively down through Information and DevicesInformation instead of replacing
        // the held instance.
        Information.MergeFrom(other.Information);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges parsed fields into the current contents.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Ends when ReadTag returns 0, the end of the input.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are kept for re-writing instead of being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            if (information_ == null) {
              // Created on the first tag 10; later occurrences merge into the same instance.
              Information = new global::Locomotive.CommunicationProtocol.Information();
            }
            // Reading descends into Information's tag loop and from there into
            // DevicesInformation's, each bounded by its own length prefix.
            input.ReadMessage(Information);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
