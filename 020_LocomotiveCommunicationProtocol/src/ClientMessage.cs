/*
 * Models one client request as a protocol-buffers message whose body is a single oneof: at most
 * one of 28 command messages is set at a time. The command is held in one object slot, and a case
 * enum records which command it is. Each typed property reads the slot only when the case matches,
 * and writes the slot and the case together, so setting one command drops any other. Writing goes
 * from WriteTo to InternalWriteTo, sized by CalculateSize, and parsing goes from Parser or
 * MergeFrom(CodedInputStream) to InternalMergeFrom, which dispatches on decoded wire tags. Clone,
 * Equals, GetHashCode and MergeFrom(ClientMessage) all act only on the active case plus the
 * preserved unknown fields.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace Locomotive.CommunicationProtocol {
    /// <summary>
    /// Implements IBufferMessage so the Google.Protobuf runtime can serialize and parse it through
    /// the ref WriteContext and ParseContext methods below instead of stream-specific code. The
    /// public WriteTo and MergeFrom(CodedInputStream) methods are thin entry points into those two
    /// methods.
    /// </summary>
    public sealed class ClientMessage : IMessage<ClientMessage>, IBufferMessage {
        /// <summary>
        /// Field numbers 1 to 28 equal the values of ClientMessageOneofOneofCase one for one. Each
        /// field's wire tag is number * 8 + 2, where 2 is the length-delimited wire type for
        /// embedded messages. So field 1 gives tag 10 and field 12 gives tag 98, the values
        /// hard-coded in InternalWriteTo and InternalMergeFrom.
        /// </summary>
        public const int GetSupportedModelTypesFieldNumber = 1;
        public const int GetModelFlavoursFieldNumber = 2;
        public const int SetModelTypeAndFlavourFieldNumber = 3;
        public const int GetConfigSchemaFieldNumber = 4;
        public const int GetConfigFieldNumber = 5;
        public const int ConfigureFieldNumber = 6;
        public const int AddSamplesFieldNumber = 7;
        public const int RemoveSamplesFieldNumber = 8;
        public const int AssignSamplesToSetFieldNumber = 9;
        public const int GetSampleAssignmentsFieldNumber = 10;
        public const int AutoAssignSamplesFieldNumber = 11;
        public const int TrainFieldNumber = 12;
        public const int StopTrainFieldNumber = 13;
        public const int GetPostprocessingParamsSchemaFieldNumber = 14;
        public const int GetPostprocessingParamsFieldNumber = 15;
        /// <summary>
        /// From field 16 on, the tag no longer fits in one varint byte: 16 * 8 + 2 = 130 exceeds
        /// 127 and is written as the bytes 130, 1. This is why CalculateSize adds 2 rather than 1
        /// for fields 16 through 28.
        /// </summary>
        public const int SetPostprocessingParamsFieldNumber = 16;
        public const int GetTrainStatsFieldNumber = 17;
        public const int ExportWeaverModelFieldNumber = 18;
        public const int SaveModelFieldNumber = 19;
        public const int LoadModelFieldNumber = 20;
        public const int ClearModelFieldNumber = 21;
        public const int InferRawFieldNumber = 22;
        public const int InferFieldNumber = 23;
        public const int InferAndGradeFieldNumber = 24;
        public const int GetInfoFieldNumber = 25;
        public const int GetCurrentNetworkFieldNumber = 26;
        public const int CloseFieldNumber = 27;
        public const int GetServerLaunchTypeFieldNumber = 28;
        /// <summary>
        /// Shared parser backed by _parser. Its factory creates an empty ClientMessage and fills it
        /// through InternalMergeFrom, so a parsed message has case None unless the input contains a
        /// known command tag.
        /// </summary>
        [DebuggerNonUserCode]
        public static MessageParser<ClientMessage> Parser { get { return _parser; } }

        /// <summary>
        /// Looks up the schema by position 125 in the message types of
        /// CommprotocolReflection.Descriptor. The index must stay in step with the message order
        /// held there, or reflection-based code such as the JSON formatting used by ToString would
        /// describe the wrong message.
        /// </summary>
        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor {
            get { return CommprotocolReflection.Descriptor.MessageTypes[125]; }
        }

        /// <summary>
        /// The explicit interface member returns the same static descriptor, so code that only
        /// holds an IMessage sees the same schema as code using the static property.
        /// </summary>
        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor {
            get { return Descriptor; }
        }

        /// <summary>
        /// Leaves the case at None, the slot null and _unknownFields null. The parser factory and
        /// every MergeFrom start from this state.
        /// </summary>
        [DebuggerNonUserCode]
        public ClientMessage() {
        }

        /// <summary>
        /// Deep-copies other: only its active command is cloned, through that command's own Clone,
        /// and stored with the matching setter, which also sets the case. When other's case is
        /// None, no branch runs and the copy stays empty. other must not be null, because its case
        /// is read first.
        /// </summary>
        [DebuggerNonUserCode]
        public ClientMessage(ClientMessage other) : this() {
            switch (other.ClientMessageOneofCase) {
                case ClientMessageOneofOneofCase.GetSupportedModelTypes:
                    GetSupportedModelTypes = other.GetSupportedModelTypes.Clone();
                    break;
                case ClientMessageOneofOneofCase.GetModelFlavours:
                    GetModelFlavours = other.GetModelFlavours.Clone();
                    break;
                case ClientMessageOneofOneofCase.SetModelTypeAndFlavour:
                    SetModelTypeAndFlavour = other.SetModelTypeAndFlavour.Clone();
                    break;
                case ClientMessageOneofOneofCase.GetConfigSchema:
                    GetConfigSchema = other.GetConfigSchema.Clone();
                    break;
                case ClientMessageOneofOneofCase.GetConfig:
                    GetConfig = other.GetConfig.Clone();
                    break;
                case ClientMessageOneofOneofCase.Configure:
                    Configure = other.Configure.Clone();
                    break;
                case ClientMessageOneofOneofCase.AddSamples:
                    AddSamples = other.AddSamples.Clone();
                    break;
                case ClientMessageOneofOneofCase.RemoveSamples:
                    RemoveSamples = other.RemoveSamples.Clone();
                    break;
                case ClientMessageOneofOneofCase.AssignSamplesToSet:
                    AssignSamplesToSet = other.AssignSamplesToSet.Clone();
                    break;
                case ClientMessageOneofOneofCase.GetSampleAssignments:
                    GetSampleAssignments = other.GetSampleAssignments.Clone();
                    break;
                case ClientMessageOneofOneofCase.AutoAssignSamples:
                    AutoAssignSamples = other.AutoAssignSamples.Clone();
                    break;
                case ClientMessageOneofOneofCase.Train:
                    Train = other.Train.Clone();
                    break;
                case ClientMessageOneofOneofCase.StopTrain:
                    StopTrain = other.StopTrain.Clone();
                    break;
                case ClientMessageOneofOneofCase.GetPostprocessingParamsSchema:
                    GetPostprocessingParamsSchema = other.GetPostprocessingParamsSchema.Clone();
                    break;
                case ClientMessageOneofOneofCase.GetPostprocessingParams:
                    GetPostprocessingParams = other.GetPostprocessingParams.Clone();
                    break;
                case ClientMessageOneofOneofCase.SetPostprocessingParams:
                    SetPostprocessingParams = other.SetPostprocessingParams.Clone();
                    break;
                case ClientMessageOneofOneofCase.GetTrainStats:
                    GetTrainStats = other.GetTrainStats.Clone();
                    break;
                case ClientMessageOneofOneofCase.ExportWeaverModel:
                    ExportWeaverModel = other.ExportWeaverModel.Clone();
                    break;
                case ClientMessageOneofOneofCase.SaveModel:
                    SaveModel = other.SaveModel.Clone();
                    break;
                case ClientMessageOneofOneofCase.LoadModel:
                    LoadModel = other.LoadModel.Clone();
                    break;
                case ClientMessageOneofOneofCase.ClearModel:
                    ClearModel = other.ClearModel.Clone();
                    break;
                case ClientMessageOneofOneofCase.InferRaw:
                    InferRaw = other.InferRaw.Clone();
                    break;
                case ClientMessageOneofOneofCase.Infer:
                    Infer = other.Infer.Clone();
                    break;
                case ClientMessageOneofOneofCase.InferAndGrade:
                    InferAndGrade = other.InferAndGrade.Clone();
                    break;
                case ClientMessageOneofOneofCase.GetInfo:
                    GetInfo = other.GetInfo.Clone();
                    break;
                case ClientMessageOneofOneofCase.GetCurrentNetwork:
                    GetCurrentNetwork = other.GetCurrentNetwork.Clone();
                    break;
                case ClientMessageOneofOneofCase.Close:
                    Close = other.Close.Clone();
                    break;
                case ClientMessageOneofOneofCase.GetServerLaunchType:
                    GetServerLaunchType = other.GetServerLaunchType.Clone();
                    break;
            }

            // Unknown fields are copied on every path, including when no command is set, so a
            // cloned message writes them back out just as the source would.
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        /// <summary>
        /// Goes through the copy constructor, so the result holds its own clone of the command
        /// rather than the source's instance.
        /// </summary>
        [DebuggerNonUserCode]
        public ClientMessage Clone() {
            return new ClientMessage(this);
        }

        /// <summary>
        /// Field 1, sent under tag 10 (1 * 8 + 2). The getter casts the shared slot only when the
        /// case is GetSupportedModelTypes and returns null otherwise. The setter stores into the
        /// same slot and sets the case, so assigning null clears the oneof to None even when a
        /// different command was active.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandGetSupportedModelTypes GetSupportedModelTypes {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetSupportedModelTypes ? (CommandGetSupportedModelTypes) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.GetSupportedModelTypes;
            }
        }

        /// <summary>
        /// Field 2, tag 18. A non-null assignment overwrites whatever the slot held: with Train
        /// active, setting this property makes Train read as null and makes ClientMessageOneofCase
        /// report GetModelFlavours.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandGetModelFlavours GetModelFlavours {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetModelFlavours ? (CommandGetModelFlavours) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.GetModelFlavours;
            }
        }

        /// <summary>
        /// Field 3, tag 26. The setter stores the reference it is given, so later edits to that
        /// command object show up in this message, and the same instance assigned to two messages
        /// is shared by both.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandSetModelTypeAndFlavour SetModelTypeAndFlavour {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.SetModelTypeAndFlavour ? (CommandSetModelTypeAndFlavour) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.SetModelTypeAndFlavour;
            }
        }

        /// <summary>
        /// Field 4, tag 34. Reading this property while another command is active yields null
        /// rather than throwing, so branching on ClientMessageOneofCase tells the cases apart
        /// without testing each property.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandGetConfigSchema GetConfigSchema {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetConfigSchema ? (CommandGetConfigSchema) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.GetConfigSchema;
            }
        }

        /// <summary>
        /// Field 5, tag 42. The getter's cast cannot meet another type, because every path that
        /// sets the case to GetConfig goes through this setter with a CommandGetConfig.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandGetConfig GetConfig {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetConfig ? (CommandGetConfig) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.GetConfig;
            }
        }

        /// <summary>
        /// Field 6, tag 50. The slot and ClientMessageOneofCase change together inside one setter
        /// call, so no code here ever sees one updated without the other.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandConfigure Configure {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.Configure ? (CommandConfigure) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.Configure;
            }
        }

        /// <summary>
        /// Field 7, tag 58 (7 * 8 + 2). Like every command property, it is one of the 28 views onto
        /// the single slot declared after the properties.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandAddSamples AddSamples {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.AddSamples ? (CommandAddSamples) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.AddSamples;
            }
        }

        /// <summary>
        /// Field 8, tag 66. Assigning null here clears any active command, not only a RemoveSamples
        /// one, because the setter writes the shared slot unconditionally.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandRemoveSamples RemoveSamples {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.RemoveSamples ? (CommandRemoveSamples) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.RemoveSamples;
            }
        }

        /// <summary>
        /// Field 9, tag 74. The getter tests the case before casting, so the slot's object is never
        /// cast to the wrong command type.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandAssignSamplesToSet AssignSamplesToSet {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.AssignSamplesToSet ? (CommandAssignSamplesToSet) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.AssignSamplesToSet;
            }
        }

        /// <summary>
        /// Field 10, tag 82 (10 * 8 + 2).
        /// </summary>
        [DebuggerNonUserCode]
        public CommandGetSampleAssignments GetSampleAssignments {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetSampleAssignments ? (CommandGetSampleAssignments) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.GetSampleAssignments;
            }
        }

        /// <summary>
        /// Field 11, tag 90. This is the last field below Train in the numbering; its tag and size
        /// rules are the same as for fields 1 to 10.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandAutoAssignSamples AutoAssignSamples {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.AutoAssignSamples ? (CommandAutoAssignSamples) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.AutoAssignSamples;
            }
        }

        /// <summary>
        /// Field 12, tag 98 (12 * 8 + 2 = 98). Equality, hashing, writing and sizing all treat this
        /// command only through this property and the case value 12.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandTrain Train {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.Train ? (CommandTrain) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.Train;
            }
        }

        /// <summary>
        /// Field 13, tag 106.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandStopTrain StopTrain {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.StopTrain ? (CommandStopTrain) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.StopTrain;
            }
        }

        /// <summary>
        /// Field 14, tag 114 (14 * 8 + 2).
        /// </summary>
        [DebuggerNonUserCode]
        public CommandGetPostprocessingParamsSchema GetPostprocessingParamsSchema {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetPostprocessingParamsSchema ? (CommandGetPostprocessingParamsSchema) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.GetPostprocessingParamsSchema;
            }
        }

        /// <summary>
        /// Field 15, tag 122. This is the largest field number whose tag still fits in a single
        /// varint byte, so it is the last command that costs 1 tag byte in CalculateSize.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandGetPostprocessingParams GetPostprocessingParams {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetPostprocessingParams ? (CommandGetPostprocessingParams) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.GetPostprocessingParams;
            }
        }

        /// <summary>
        /// Field 16, tag 130. This is the first command written with the two tag bytes 130, 1, and
        /// sized with 2 tag bytes.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandSetPostprocessingParams SetPostprocessingParams {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.SetPostprocessingParams ? (CommandSetPostprocessingParams) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.SetPostprocessingParams;
            }
        }

        /// <summary>
        /// Field 17, tag 17 * 8 + 2 = 138, written as 138, 1. For any tag from 128 to 255, the
        /// first varint byte equals the tag itself and the second is 1.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandGetTrainStats GetTrainStats {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetTrainStats ? (CommandGetTrainStats) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.GetTrainStats;
            }
        }

        /// <summary>
        /// Field 18, tag 146, two bytes on the wire (146, 1).
        /// </summary>
        [DebuggerNonUserCode]
        public CommandExportWeaverModel ExportWeaverModel {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.ExportWeaverModel ? (CommandExportWeaverModel) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.ExportWeaverModel;
            }
        }

        /// <summary>
        /// Field 19, tag 154 (154, 1). Setting it replaces any command set before, the same as the
        /// one-byte-tag fields.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandSaveModel SaveModel {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.SaveModel ? (CommandSaveModel) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.SaveModel;
            }
        }

        /// <summary>
        /// Field 20, tag 162 (162, 1).
        /// </summary>
        [DebuggerNonUserCode]
        public CommandLoadModel LoadModel {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.LoadModel ? (CommandLoadModel) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.LoadModel;
            }
        }

        /// <summary>
        /// Field 21, tag 170 (170, 1). Assigning a new CommandClearModel only switches the oneof;
        /// the setter runs nothing else.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandClearModel ClearModel {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.ClearModel ? (CommandClearModel) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.ClearModel;
            }
        }

        /// <summary>
        /// Field 22, tag 178 (178, 1).
        /// </summary>
        [DebuggerNonUserCode]
        public CommandInferRaw InferRaw {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.InferRaw ? (CommandInferRaw) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.InferRaw;
            }
        }

        /// <summary>
        /// Field 23, tag 186 (186, 1).
        /// </summary>
        [DebuggerNonUserCode]
        public CommandInfer Infer {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.Infer ? (CommandInfer) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.Infer;
            }
        }

        /// <summary>
        /// Field 24, tag 194 (194, 1).
        /// </summary>
        [DebuggerNonUserCode]
        public CommandInferAndGrade InferAndGrade {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.InferAndGrade ? (CommandInferAndGrade) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.InferAndGrade;
            }
        }

        /// <summary>
        /// Field 25, tag 202 (202, 1). The property and case are named GetInfo while the stored
        /// type is CommandGetInformation, so searches for either name find only part of the uses.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandGetInformation GetInfo {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetInfo ? (CommandGetInformation) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.GetInfo;
            }
        }

        /// <summary>
        /// Field 26, tag 210 (210, 1).
        /// </summary>
        [DebuggerNonUserCode]
        public CommandGetCurrentNetwork GetCurrentNetwork {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetCurrentNetwork ? (CommandGetCurrentNetwork) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.GetCurrentNetwork;
            }
        }

        /// <summary>
        /// Field 27, tag 218 (218, 1). Reading or setting this property only touches the command
        /// slot; the setter itself calls nothing.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandClose Close {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.Close ? (CommandClose) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.Close;
            }
        }

        /// <summary>
        /// Field 28, tag 226 (226, 1). At 28 * 8 + 2 = 226, it stays below 256, so the highest
        /// field still needs only two tag bytes.
        /// </summary>
        [DebuggerNonUserCode]
        public CommandGetServerLaunchType GetServerLaunchType {
            get { return clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetServerLaunchType ? (CommandGetServerLaunchType) clientMessageOneof_ : null; }
            set {
                clientMessageOneof_ = value;
                clientMessageOneofCase_ = value == null ? ClientMessageOneofOneofCase.None : ClientMessageOneofOneofCase.GetServerLaunchType;
            }
        }

        /// <summary>
        /// Holds the one active command as object, or null. Its runtime type always matches
        /// clientMessageOneofCase_, because only the property setters and ClearClientMessageOneof
        /// write it.
        /// </summary>
        private object clientMessageOneof_;
        /// <summary>
        /// Each value equals the field number of its command, and None = 0 is the default of an
        /// enum field, so a newly constructed message reports no command.
        /// </summary>
        public enum ClientMessageOneofOneofCase {
            None = 0,
            GetSupportedModelTypes = 1,
            GetModelFlavours = 2,
            SetModelTypeAndFlavour = 3,
            GetConfigSchema = 4,
            GetConfig = 5,
            Configure = 6,
            AddSamples = 7,
            RemoveSamples = 8,
            AssignSamplesToSet = 9,
            GetSampleAssignments = 10,
            AutoAssignSamples = 11,
            Train = 12,
            StopTrain = 13,
            GetPostprocessingParamsSchema = 14,
            GetPostprocessingParams = 15,
            SetPostprocessingParams = 16,
            GetTrainStats = 17,
            ExportWeaverModel = 18,
            SaveModel = 19,
            LoadModel = 20,
            ClearModel = 21,
            InferRaw = 22,
            Infer = 23,
            InferAndGrade = 24,
            GetInfo = 25,
            GetCurrentNetwork = 26,
            Close = 27,
            GetServerLaunchType = 28,
        }

        /// <summary>
        /// Tracks which command the slot holds. It is None whenever the slot is null, since each
        /// setter maps a null value to None.
        /// </summary>
        private ClientMessageOneofOneofCase clientMessageOneofCase_;

        /// <summary>
        /// Read-only. To change the case, set one of the command properties or call
        /// ClearClientMessageOneof.
        /// </summary>
        [DebuggerNonUserCode]
        public ClientMessageOneofOneofCase ClientMessageOneofCase {
            get { return clientMessageOneofCase_; }
        }

        /// <summary>
        /// Resets the case before nulling the slot; both end up empty. Unknown fields are left as
        /// they are.
        /// </summary>
        [DebuggerNonUserCode]
        public void ClearClientMessageOneof() {
            clientMessageOneofCase_ = ClientMessageOneofOneofCase.None;
            clientMessageOneof_ = null;
        }

        /// <summary>
        /// The as cast turns any object that is not a ClientMessage, and null itself, into null,
        /// which the typed overload reports as unequal.
        /// </summary>
        [DebuggerNonUserCode]
        public override Boolean Equals(Object other) {
            return Equals(other as ClientMessage);
        }

        /// <summary>
        /// Compares by content: the same command type with equal content, the same case and equal
        /// unknown fields.
        /// </summary>
        [DebuggerNonUserCode]
        public Boolean Equals(ClientMessage other) {
            // A null argument is never equal, even to an empty message.
            if (ReferenceEquals(other, null)) {
                return false;
            }

            // The same instance is equal to itself without walking the properties.
            if (ReferenceEquals(other, this)) {
                return true;
            }

            // Each getter yields null outside its own case, so at most one of these 28 comparisons
            // sees two non-null values. Object.Equals counts two nulls as equal and otherwise
            // calls the command's Equals. So two messages both holding Train compare Train
            // contents, while Train against Infer fails at the Train line.
            if (!Object.Equals(GetSupportedModelTypes, other.GetSupportedModelTypes)) return false;
            if (!Object.Equals(GetModelFlavours, other.GetModelFlavours)) return false;
            if (!Object.Equals(SetModelTypeAndFlavour, other.SetModelTypeAndFlavour)) return false;
            if (!Object.Equals(GetConfigSchema, other.GetConfigSchema)) return false;
            if (!Object.Equals(GetConfig, other.GetConfig)) return false;
            if (!Object.Equals(Configure, other.Configure)) return false;
            if (!Object.Equals(AddSamples, other.AddSamples)) return false;
            if (!Object.Equals(RemoveSamples, other.RemoveSamples)) return false;
            if (!Object.Equals(AssignSamplesToSet, other.AssignSamplesToSet)) return false;
            if (!Object.Equals(GetSampleAssignments, other.GetSampleAssignments)) return false;
            if (!Object.Equals(AutoAssignSamples, other.AutoAssignSamples)) return false;
            if (!Object.Equals(Train, other.Train)) return false;
            if (!Object.Equals(StopTrain, other.StopTrain)) return false;
            if (!Object.Equals(GetPostprocessingParamsSchema, other.GetPostprocessingParamsSchema)) return false;
            if (!Object.Equals(GetPostprocessingParams, other.GetPostprocessingParams)) return false;
            if (!Object.Equals(SetPostprocessingParams, other.SetPostprocessingParams)) return false;
            if (!Object.Equals(GetTrainStats, other.GetTrainStats)) return false;
            if (!Object.Equals(ExportWeaverModel, other.ExportWeaverModel)) return false;
            if (!Object.Equals(SaveModel, other.SaveModel)) return false;
            if (!Object.Equals(LoadModel, other.LoadModel)) return false;
            if (!Object.Equals(ClearModel, other.ClearModel)) return false;
            if (!Object.Equals(InferRaw, other.InferRaw)) return false;
            if (!Object.Equals(Infer, other.Infer)) return false;
            if (!Object.Equals(InferAndGrade, other.InferAndGrade)) return false;
            if (!Object.Equals(GetInfo, other.GetInfo)) return false;
            if (!Object.Equals(GetCurrentNetwork, other.GetCurrentNetwork)) return false;
            if (!Object.Equals(Close, other.Close)) return false;
            if (!Object.Equals(GetServerLaunchType, other.GetServerLaunchType)) return false;
            // The case is compared after the properties. Unknown fields are compared last, so two
            // messages carrying the same command but different unrecognized fields are unequal.
            if (ClientMessageOneofCase != other.ClientMessageOneofCase) return false;
            return Object.Equals(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Mixes in only what Equals compares, so equal messages get equal hashes.
        /// </summary>
        [DebuggerNonUserCode]
        public override Int32 GetHashCode() {
            // Starting from 1 means an empty message with no unknown fields hashes to 1 ^ 0 = 1.
            Int32 hash_ = 1;
            // Only the line whose case matches runs, so the active command's hash is XORed in at
            // most once, and the getter used is never null there.
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetSupportedModelTypes) hash_ ^= GetSupportedModelTypes.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetModelFlavours) hash_ ^= GetModelFlavours.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.SetModelTypeAndFlavour) hash_ ^= SetModelTypeAndFlavour.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetConfigSchema) hash_ ^= GetConfigSchema.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetConfig) hash_ ^= GetConfig.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Configure) hash_ ^= Configure.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.AddSamples) hash_ ^= AddSamples.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.RemoveSamples) hash_ ^= RemoveSamples.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.AssignSamplesToSet) hash_ ^= AssignSamplesToSet.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetSampleAssignments) hash_ ^= GetSampleAssignments.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.AutoAssignSamples) hash_ ^= AutoAssignSamples.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Train) hash_ ^= Train.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.StopTrain) hash_ ^= StopTrain.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetPostprocessingParamsSchema) hash_ ^= GetPostprocessingParamsSchema.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetPostprocessingParams) hash_ ^= GetPostprocessingParams.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.SetPostprocessingParams) hash_ ^= SetPostprocessingParams.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetTrainStats) hash_ ^= GetTrainStats.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.ExportWeaverModel) hash_ ^= ExportWeaverModel.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.SaveModel) hash_ ^= SaveModel.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.LoadModel) hash_ ^= LoadModel.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.ClearModel) hash_ ^= ClearModel.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.InferRaw) hash_ ^= InferRaw.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Infer) hash_ ^= Infer.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.InferAndGrade) hash_ ^= InferAndGrade.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetInfo) hash_ ^= GetInfo.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetCurrentNetwork) hash_ ^= GetCurrentNetwork.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Close) hash_ ^= Close.GetHashCode();
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetServerLaunchType) hash_ ^= GetServerLaunchType.GetHashCode();
            // The case value is XORed in as well. Example: Train (12) with an inner hash of 5
            // gives 1 ^ 5 = 4, then 4 ^ 12 = 8.
            hash_ ^= (Int32) clientMessageOneofCase_;
            // _unknownFields stays null until something unrecognized is parsed or merged, so it is
            // only hashed when present.
            if (_unknownFields != null) {
                hash_ ^= _unknownFields.GetHashCode();
            }

            return hash_;
        }

        /// <summary>
        /// Renders the message through JsonFormatter.ToDiagnosticString, which is meant for logs
        /// and debugging rather than for exchange with the server.
        /// </summary>
        [DebuggerNonUserCode]
        public override String ToString() {
            return JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Hands the stream to WriteRawMessage, which calls IBufferMessage.InternalWriteTo below.
        /// WriteMessage there asks each command for its CalculateSize to write its length prefix.
        /// </summary>
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output) {
            output.WriteRawMessage(this);
        }

        /// <summary>
        /// Writes at most one command: each block checks the case, writes the fixed tag bytes, then
        /// WriteMessage writes the command's length followed by its body. Unknown fields follow the
        /// command, so field order on the wire is the command first, then anything preserved from
        /// parsing. A message with case None and no unknown fields writes zero bytes.
        /// </summary>
        [DebuggerNonUserCode]
        void IBufferMessage.InternalWriteTo(ref WriteContext output) {
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetSupportedModelTypes) {
                // Tag 10 is field 1 with wire type 2 (1 * 8 + 2).
                output.WriteRawTag(10);
                output.WriteMessage(GetSupportedModelTypes);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetModelFlavours) {
                output.WriteRawTag(18);
                output.WriteMessage(GetModelFlavours);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.SetModelTypeAndFlavour) {
                output.WriteRawTag(26);
                output.WriteMessage(SetModelTypeAndFlavour);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetConfigSchema) {
                output.WriteRawTag(34);
                output.WriteMessage(GetConfigSchema);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetConfig) {
                output.WriteRawTag(42);
                output.WriteMessage(GetConfig);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Configure) {
                output.WriteRawTag(50);
                output.WriteMessage(Configure);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.AddSamples) {
                output.WriteRawTag(58);
                output.WriteMessage(AddSamples);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.RemoveSamples) {
                output.WriteRawTag(66);
                output.WriteMessage(RemoveSamples);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.AssignSamplesToSet) {
                output.WriteRawTag(74);
                output.WriteMessage(AssignSamplesToSet);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetSampleAssignments) {
                output.WriteRawTag(82);
                output.WriteMessage(GetSampleAssignments);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.AutoAssignSamples) {
                output.WriteRawTag(90);
                output.WriteMessage(AutoAssignSamples);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Train) {
                // Tag 98 is field 12 (12 * 8 + 2); a Train with an empty body is written as the
                // bytes 98, 0.
                output.WriteRawTag(98);
                output.WriteMessage(Train);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.StopTrain) {
                output.WriteRawTag(106);
                output.WriteMessage(StopTrain);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetPostprocessingParamsSchema) {
                output.WriteRawTag(114);
                output.WriteMessage(GetPostprocessingParamsSchema);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetPostprocessingParams) {
                // Tag 122 is the last single-byte tag, field 15 (15 * 8 + 2).
                output.WriteRawTag(122);
                output.WriteMessage(GetPostprocessingParams);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.SetPostprocessingParams) {
                // Two bytes, because 130 = 16 * 8 + 2 exceeds 127: the first byte is 130 with the
                // high bit set as a continuation, and the second is 130 >> 7 = 1.
                output.WriteRawTag(130, 1);
                output.WriteMessage(SetPostprocessingParams);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetTrainStats) {
                output.WriteRawTag(138, 1);
                output.WriteMessage(GetTrainStats);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.ExportWeaverModel) {
                output.WriteRawTag(146, 1);
                output.WriteMessage(ExportWeaverModel);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.SaveModel) {
                output.WriteRawTag(154, 1);
                output.WriteMessage(SaveModel);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.LoadModel) {
                output.WriteRawTag(162, 1);
                output.WriteMessage(LoadModel);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.ClearModel) {
                output.WriteRawTag(170, 1);
                output.WriteMessage(ClearModel);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.InferRaw) {
                output.WriteRawTag(178, 1);
                output.WriteMessage(InferRaw);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Infer) {
                output.WriteRawTag(186, 1);
                output.WriteMessage(Infer);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.InferAndGrade) {
                output.WriteRawTag(194, 1);
                output.WriteMessage(InferAndGrade);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetInfo) {
                output.WriteRawTag(202, 1);
                output.WriteMessage(GetInfo);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetCurrentNetwork) {
                output.WriteRawTag(210, 1);
                output.WriteMessage(GetCurrentNetwork);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Close) {
                output.WriteRawTag(218, 1);
                output.WriteMessage(Close);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetServerLaunchType) {
                // Tag 226, 1 for field 28, the highest command number; its encoding follows the
                // same two-byte rule as every tag from 130 up.
                output.WriteRawTag(226, 1);
                output.WriteMessage(GetServerLaunchType);
            }

            // Unknown fields are written with the tags they arrived with, so a server-added
            // command this class does not know passes through a parse and write unchanged.
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }

        /// <summary>
        /// Must agree byte for byte with InternalWriteTo, since WriteMessage uses it for length
        /// prefixes and ToByteArray sizes its array from it. Example: an active Train whose body is
        /// 3 bytes costs 1 tag byte + 1 length byte + 3 = 5. With case None and no unknown fields,
        /// the result is 0.
        /// </summary>
        [DebuggerNonUserCode]
        public Int32 CalculateSize() {
            Int32 size = 0;
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetSupportedModelTypes) {
                // The 1 is the single tag byte; ComputeMessageSize adds the length varint to the
                // body size.
                size += 1 + CodedOutputStream.ComputeMessageSize(GetSupportedModelTypes);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetModelFlavours) {
                size += 1 + CodedOutputStream.ComputeMessageSize(GetModelFlavours);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.SetModelTypeAndFlavour) {
                size += 1 + CodedOutputStream.ComputeMessageSize(SetModelTypeAndFlavour);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetConfigSchema) {
                size += 1 + CodedOutputStream.ComputeMessageSize(GetConfigSchema);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetConfig) {
                size += 1 + CodedOutputStream.ComputeMessageSize(GetConfig);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Configure) {
                size += 1 + CodedOutputStream.ComputeMessageSize(Configure);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.AddSamples) {
                size += 1 + CodedOutputStream.ComputeMessageSize(AddSamples);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.RemoveSamples) {
                size += 1 + CodedOutputStream.ComputeMessageSize(RemoveSamples);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.AssignSamplesToSet) {
                size += 1 + CodedOutputStream.ComputeMessageSize(AssignSamplesToSet);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetSampleAssignments) {
                size += 1 + CodedOutputStream.ComputeMessageSize(GetSampleAssignments);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.AutoAssignSamples) {
                size += 1 + CodedOutputStream.ComputeMessageSize(AutoAssignSamples);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Train) {
                size += 1 + CodedOutputStream.ComputeMessageSize(Train);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.StopTrain) {
                size += 1 + CodedOutputStream.ComputeMessageSize(StopTrain);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetPostprocessingParamsSchema) {
                size += 1 + CodedOutputStream.ComputeMessageSize(GetPostprocessingParamsSchema);
            }

            // Field 15 is the last command counted with 1 tag byte, matching its single-byte tag
            // 122.
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetPostprocessingParams) {
                size += 1 + CodedOutputStream.ComputeMessageSize(GetPostprocessingParams);
            }

            // The 2 covers the two tag bytes of fields 16 and above. An empty
            // SetPostprocessingParams still costs 2 + 1 = 3 bytes, the length byte being 0.
            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.SetPostprocessingParams) {
                size += 2 + CodedOutputStream.ComputeMessageSize(SetPostprocessingParams);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetTrainStats) {
                size += 2 + CodedOutputStream.ComputeMessageSize(GetTrainStats);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.ExportWeaverModel) {
                size += 2 + CodedOutputStream.ComputeMessageSize(ExportWeaverModel);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.SaveModel) {
                size += 2 + CodedOutputStream.ComputeMessageSize(SaveModel);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.LoadModel) {
                size += 2 + CodedOutputStream.ComputeMessageSize(LoadModel);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.ClearModel) {
                size += 2 + CodedOutputStream.ComputeMessageSize(ClearModel);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.InferRaw) {
                size += 2 + CodedOutputStream.ComputeMessageSize(InferRaw);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Infer) {
                size += 2 + CodedOutputStream.ComputeMessageSize(Infer);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.InferAndGrade) {
                size += 2 + CodedOutputStream.ComputeMessageSize(InferAndGrade);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetInfo) {
                size += 2 + CodedOutputStream.ComputeMessageSize(GetInfo);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetCurrentNetwork) {
                size += 2 + CodedOutputStream.ComputeMessageSize(GetCurrentNetwork);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Close) {
                size += 2 + CodedOutputStream.ComputeMessageSize(Close);
            }

            if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetServerLaunchType) {
                // Field 28 also counts 2 tag bytes, since 226 needs two varint bytes.
                size += 2 + CodedOutputStream.ComputeMessageSize(GetServerLaunchType);
            }

            // Unknown fields are counted with their own tags and lengths, matching what
            // InternalWriteTo writes for them.
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }

            return size;
        }

        /// <summary>
        /// Merges other into this message. A null argument returns at once, and a None case in
        /// other leaves this message's command untouched. Otherwise the command of the same type is
        /// merged field by field into the existing one; if this holds a different command or none,
        /// a fresh empty one is installed first and then merged into. Unknown fields are merged in
        /// every case.
        /// </summary>
        [DebuggerNonUserCode]
        public void MergeFrom(ClientMessage other) {
            if (other == null) {
                return;
            }

            switch (other.ClientMessageOneofCase) {
                case ClientMessageOneofOneofCase.GetSupportedModelTypes:
                    // The getter is null both when nothing is set and when another command is
                    // active, so the new instance also drops any other command before the merge.
                    if (GetSupportedModelTypes == null) {
                        GetSupportedModelTypes = new CommandGetSupportedModelTypes();
                    }

                    // Merging into this message's own instance, rather than assigning other's,
                    // means this message never ends up holding other's command object.
                    GetSupportedModelTypes.MergeFrom(other.GetSupportedModelTypes);
                    break;
                case ClientMessageOneofOneofCase.GetModelFlavours:
                    if (GetModelFlavours == null) {
                        GetModelFlavours = new CommandGetModelFlavours();
                    }

                    GetModelFlavours.MergeFrom(other.GetModelFlavours);
                    break;
                case ClientMessageOneofOneofCase.SetModelTypeAndFlavour:
                    if (SetModelTypeAndFlavour == null) {
                        SetModelTypeAndFlavour = new CommandSetModelTypeAndFlavour();
                    }

                    SetModelTypeAndFlavour.MergeFrom(other.SetModelTypeAndFlavour);
                    break;
                case ClientMessageOneofOneofCase.GetConfigSchema:
                    if (GetConfigSchema == null) {
                        GetConfigSchema = new CommandGetConfigSchema();
                    }

                    GetConfigSchema.MergeFrom(other.GetConfigSchema);
                    break;
                case ClientMessageOneofOneofCase.GetConfig:
                    if (GetConfig == null) {
                        GetConfig = new CommandGetConfig();
                    }

                    GetConfig.MergeFrom(other.GetConfig);
                    break;
                case ClientMessageOneofOneofCase.Configure:
                    if (Configure == null) {
                        Configure = new CommandConfigure();
                    }

                    Configure.MergeFrom(other.Configure);
                    break;
                case ClientMessageOneofOneofCase.AddSamples:
                    if (AddSamples == null) {
                        AddSamples = new CommandAddSamples();
                    }

                    AddSamples.MergeFrom(other.AddSamples);
                    break;
                case ClientMessageOneofOneofCase.RemoveSamples:
                    if (RemoveSamples == null) {
                        RemoveSamples = new CommandRemoveSamples();
                    }

                    RemoveSamples.MergeFrom(other.RemoveSamples);
                    break;
                case ClientMessageOneofOneofCase.AssignSamplesToSet:
                    if (AssignSamplesToSet == null) {
                        AssignSamplesToSet = new CommandAssignSamplesToSet();
                    }

                    AssignSamplesToSet.MergeFrom(other.AssignSamplesToSet);
                    break;
                case ClientMessageOneofOneofCase.GetSampleAssignments:
                    if (GetSampleAssignments == null) {
                        GetSampleAssignments = new CommandGetSampleAssignments();
                    }

                    GetSampleAssignments.MergeFrom(other.GetSampleAssignments);
                    break;
                case ClientMessageOneofOneofCase.AutoAssignSamples:
                    if (AutoAssignSamples == null) {
                        AutoAssignSamples = new CommandAutoAssignSamples();
                    }

                    AutoAssignSamples.MergeFrom(other.AutoAssignSamples);
                    break;
                // Example: if both hold Train, the existing Train is kept and other's Train fields
                // are merged onto it; if this held Infer instead, Infer is lost and a new Train
                // receives other's fields.
                case ClientMessageOneofOneofCase.Train:
                    if (Train == null) {
                        Train = new CommandTrain();
                    }

                    Train.MergeFrom(other.Train);
                    break;
                case ClientMessageOneofOneofCase.StopTrain:
                    if (StopTrain == null) {
                        StopTrain = new CommandStopTrain();
                    }

                    StopTrain.MergeFrom(other.StopTrain);
                    break;
                case ClientMessageOneofOneofCase.GetPostprocessingParamsSchema:
                    if (GetPostprocessingParamsSchema == null) {
                        GetPostprocessingParamsSchema = new CommandGetPostprocessingParamsSchema();
                    }

                    GetPostprocessingParamsSchema.MergeFrom(other.GetPostprocessingParamsSchema);
                    break;
                case ClientMessageOneofOneofCase.GetPostprocessingParams:
                    if (GetPostprocessingParams == null) {
                        GetPostprocessingParams = new CommandGetPostprocessingParams();
                    }

                    GetPostprocessingParams.MergeFrom(other.GetPostprocessingParams);
                    break;
                case ClientMessageOneofOneofCase.SetPostprocessingParams:
                    if (SetPostprocessingParams == null) {
                        SetPostprocessingParams = new CommandSetPostprocessingParams();
                    }

                    SetPostprocessingParams.MergeFrom(other.SetPostprocessingParams);
                    break;
                case ClientMessageOneofOneofCase.GetTrainStats:
                    if (GetTrainStats == null) {
                        GetTrainStats = new CommandGetTrainStats();
                    }

                    GetTrainStats.MergeFrom(other.GetTrainStats);
                    break;
                case ClientMessageOneofOneofCase.ExportWeaverModel:
                    if (ExportWeaverModel == null) {
                        ExportWeaverModel = new CommandExportWeaverModel();
                    }

                    ExportWeaverModel.MergeFrom(other.ExportWeaverModel);
                    break;
                case ClientMessageOneofOneofCase.SaveModel:
                    if (SaveModel == null) {
                        SaveModel = new CommandSaveModel();
                    }

                    SaveModel.MergeFrom(other.SaveModel);
                    break;
                case ClientMessageOneofOneofCase.LoadModel:
                    if (LoadModel == null) {
                        LoadModel = new CommandLoadModel();
                    }

                    LoadModel.MergeFrom(other.LoadModel);
                    break;
                case ClientMessageOneofOneofCase.ClearModel:
                    if (ClearModel == null) {
                        ClearModel = new CommandClearModel();
                    }

                    ClearModel.MergeFrom(other.ClearModel);
                    break;
                case ClientMessageOneofOneofCase.InferRaw:
                    if (InferRaw == null) {
                        InferRaw = new CommandInferRaw();
                    }

                    InferRaw.MergeFrom(other.InferRaw);
                    break;
                case ClientMessageOneofOneofCase.Infer:
                    if (Infer == null) {
                        Infer = new CommandInfer();
                    }

                    Infer.MergeFrom(other.Infer);
                    break;
                case ClientMessageOneofOneofCase.InferAndGrade:
                    if (InferAndGrade == null) {
                        InferAndGrade = new CommandInferAndGrade();
                    }

                    InferAndGrade.MergeFrom(other.InferAndGrade);
                    break;
                case ClientMessageOneofOneofCase.GetInfo:
                    if (GetInfo == null) {
                        GetInfo = new CommandGetInformation();
                    }

                    GetInfo.MergeFrom(other.GetInfo);
                    break;
                case ClientMessageOneofOneofCase.GetCurrentNetwork:
                    if (GetCurrentNetwork == null) {
                        GetCurrentNetwork = new CommandGetCurrentNetwork();
                    }

                    GetCurrentNetwork.MergeFrom(other.GetCurrentNetwork);
                    break;
                // A Close in other replaces any different command here with a new CommandClose and
                // merges into that, the same as every other case.
                case ClientMessageOneofOneofCase.Close:
                    if (Close == null) {
                        Close = new CommandClose();
                    }

                    Close.MergeFrom(other.Close);
                    break;
                case ClientMessageOneofOneofCase.GetServerLaunchType:
                    if (GetServerLaunchType == null) {
                        GetServerLaunchType = new CommandGetServerLaunchType();
                    }

                    GetServerLaunchType.MergeFrom(other.GetServerLaunchType);
                    break;
            }

            // The returned set replaces the field, so _unknownFields may change from null to a set
            // here when other carried unknown fields.
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Delegates to ReadRawMessage, which calls IBufferMessage.InternalMergeFrom. The current
        /// content is kept and merged with what is read, not cleared first.
        /// </summary>
        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input) {
            input.ReadRawMessage(this);
        }

        /// <summary>
        /// Reads fields until the input or the current length limit ends, applying each one in
        /// arrival order. For the oneof this means the last command on the wire wins, while repeats
        /// of the same command merge together.
        /// </summary>
        [DebuggerNonUserCode]
        void IBufferMessage.InternalMergeFrom(ref ParseContext input) {
            uint tag;
            // ReadTag returns 0 at the end of the input or of the enclosing limit, which ends the
            // loop. Tags are matched as whole decoded varints, so the two-byte tags arrive as 130,
            // 138 and so on.
            while ((tag = input.ReadTag()) != 0) {
                switch (tag) {
                    // A tag not listed lands here, including a known field number with another
                    // wire type such as 8, which is field 1 as a varint. Such a field is kept in
                    // _unknownFields and written back out rather than dropped. Placing default
                    // first does not change which case matches.
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    // A fresh builder is pre-filled from the current command only when the same
                    // case is active, so a field repeated in the stream merges into the earlier
                    // copy. ReadMessage then reads the length-prefixed body into the builder, and
                    // the setter installs it, switching the case.
                    case 10: {
                        CommandGetSupportedModelTypes subBuilder = new CommandGetSupportedModelTypes();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetSupportedModelTypes) {
                            subBuilder.MergeFrom(GetSupportedModelTypes);
                        }

                        input.ReadMessage(subBuilder);
                        GetSupportedModelTypes = subBuilder;
                        break;
                    }
                    // If a different command was read earlier, for example Train, it is discarded
                    // when this setter runs.
                    case 18: {
                        CommandGetModelFlavours subBuilder = new CommandGetModelFlavours();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetModelFlavours) {
                            subBuilder.MergeFrom(GetModelFlavours);
                        }

                        input.ReadMessage(subBuilder);
                        GetModelFlavours = subBuilder;
                        break;
                    }
                    case 26: {
                        CommandSetModelTypeAndFlavour subBuilder = new CommandSetModelTypeAndFlavour();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.SetModelTypeAndFlavour) {
                            subBuilder.MergeFrom(SetModelTypeAndFlavour);
                        }

                        input.ReadMessage(subBuilder);
                        SetModelTypeAndFlavour = subBuilder;
                        break;
                    }
                    case 34: {
                        CommandGetConfigSchema subBuilder = new CommandGetConfigSchema();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetConfigSchema) {
                            subBuilder.MergeFrom(GetConfigSchema);
                        }

                        input.ReadMessage(subBuilder);
                        GetConfigSchema = subBuilder;
                        break;
                    }
                    case 42: {
                        CommandGetConfig subBuilder = new CommandGetConfig();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetConfig) {
                            subBuilder.MergeFrom(GetConfig);
                        }

                        input.ReadMessage(subBuilder);
                        GetConfig = subBuilder;
                        break;
                    }
                    case 50: {
                        CommandConfigure subBuilder = new CommandConfigure();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Configure) {
                            subBuilder.MergeFrom(Configure);
                        }

                        input.ReadMessage(subBuilder);
                        Configure = subBuilder;
                        break;
                    }
                    case 58: {
                        CommandAddSamples subBuilder = new CommandAddSamples();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.AddSamples) {
                            subBuilder.MergeFrom(AddSamples);
                        }

                        input.ReadMessage(subBuilder);
                        AddSamples = subBuilder;
                        break;
                    }
                    case 66: {
                        CommandRemoveSamples subBuilder = new CommandRemoveSamples();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.RemoveSamples) {
                            subBuilder.MergeFrom(RemoveSamples);
                        }

                        input.ReadMessage(subBuilder);
                        RemoveSamples = subBuilder;
                        break;
                    }
                    case 74: {
                        CommandAssignSamplesToSet subBuilder = new CommandAssignSamplesToSet();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.AssignSamplesToSet) {
                            subBuilder.MergeFrom(AssignSamplesToSet);
                        }

                        input.ReadMessage(subBuilder);
                        AssignSamplesToSet = subBuilder;
                        break;
                    }
                    case 82: {
                        CommandGetSampleAssignments subBuilder = new CommandGetSampleAssignments();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetSampleAssignments) {
                            subBuilder.MergeFrom(GetSampleAssignments);
                        }

                        input.ReadMessage(subBuilder);
                        GetSampleAssignments = subBuilder;
                        break;
                    }
                    case 90: {
                        CommandAutoAssignSamples subBuilder = new CommandAutoAssignSamples();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.AutoAssignSamples) {
                            subBuilder.MergeFrom(AutoAssignSamples);
                        }

                        input.ReadMessage(subBuilder);
                        AutoAssignSamples = subBuilder;
                        break;
                    }
                    // Tag 98 is field 12; a second Train in the same input merges onto the first
                    // rather than replacing it.
                    case 98: {
                        CommandTrain subBuilder = new CommandTrain();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Train) {
                            subBuilder.MergeFrom(Train);
                        }

                        input.ReadMessage(subBuilder);
                        Train = subBuilder;
                        break;
                    }
                    case 106: {
                        CommandStopTrain subBuilder = new CommandStopTrain();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.StopTrain) {
                            subBuilder.MergeFrom(StopTrain);
                        }

                        input.ReadMessage(subBuilder);
                        StopTrain = subBuilder;
                        break;
                    }
                    case 114: {
                        CommandGetPostprocessingParamsSchema subBuilder = new CommandGetPostprocessingParamsSchema();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetPostprocessingParamsSchema) {
                            subBuilder.MergeFrom(GetPostprocessingParamsSchema);
                        }

                        input.ReadMessage(subBuilder);
                        GetPostprocessingParamsSchema = subBuilder;
                        break;
                    }
                    // Tag 122 is field 15, the last command whose tag occupies a single byte on
                    // the wire.
                    case 122: {
                        CommandGetPostprocessingParams subBuilder = new CommandGetPostprocessingParams();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetPostprocessingParams) {
                            subBuilder.MergeFrom(GetPostprocessingParams);
                        }

                        input.ReadMessage(subBuilder);
                        GetPostprocessingParams = subBuilder;
                        break;
                    }
                    // 130 is the decoded value of the two tag bytes 130, 1 written for field 16,
                    // not the first byte alone.
                    case 130: {
                        CommandSetPostprocessingParams subBuilder = new CommandSetPostprocessingParams();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.SetPostprocessingParams) {
                            subBuilder.MergeFrom(SetPostprocessingParams);
                        }

                        input.ReadMessage(subBuilder);
                        SetPostprocessingParams = subBuilder;
                        break;
                    }
                    // Tag 138 comes from field 17 (17 * 8 + 2), read from the bytes 138, 1.
                    case 138: {
                        CommandGetTrainStats subBuilder = new CommandGetTrainStats();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetTrainStats) {
                            subBuilder.MergeFrom(GetTrainStats);
                        }

                        input.ReadMessage(subBuilder);
                        GetTrainStats = subBuilder;
                        break;
                    }
                    case 146: {
                        CommandExportWeaverModel subBuilder = new CommandExportWeaverModel();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.ExportWeaverModel) {
                            subBuilder.MergeFrom(ExportWeaverModel);
                        }

                        input.ReadMessage(subBuilder);
                        ExportWeaverModel = subBuilder;
                        break;
                    }
                    case 154: {
                        CommandSaveModel subBuilder = new CommandSaveModel();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.SaveModel) {
                            subBuilder.MergeFrom(SaveModel);
                        }

                        input.ReadMessage(subBuilder);
                        SaveModel = subBuilder;
                        break;
                    }
                    case 162: {
                        CommandLoadModel subBuilder = new CommandLoadModel();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.LoadModel) {
                            subBuilder.MergeFrom(LoadModel);
                        }

                        input.ReadMessage(subBuilder);
                        LoadModel = subBuilder;
                        break;
                    }
                    case 170: {
                        CommandClearModel subBuilder = new CommandClearModel();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.ClearModel) {
                            subBuilder.MergeFrom(ClearModel);
                        }

                        input.ReadMessage(subBuilder);
                        ClearModel = subBuilder;
                        break;
                    }
                    case 178: {
                        CommandInferRaw subBuilder = new CommandInferRaw();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.InferRaw) {
                            subBuilder.MergeFrom(InferRaw);
                        }

                        input.ReadMessage(subBuilder);
                        InferRaw = subBuilder;
                        break;
                    }
                    case 186: {
                        CommandInfer subBuilder = new CommandInfer();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Infer) {
                            subBuilder.MergeFrom(Infer);
                        }

                        input.ReadMessage(subBuilder);
                        Infer = subBuilder;
                        break;
                    }
                    case 194: {
                        CommandInferAndGrade subBuilder = new CommandInferAndGrade();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.InferAndGrade) {
                            subBuilder.MergeFrom(InferAndGrade);
                        }

                        input.ReadMessage(subBuilder);
                        InferAndGrade = subBuilder;
                        break;
                    }
                    case 202: {
                        CommandGetInformation subBuilder = new CommandGetInformation();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetInfo) {
                            subBuilder.MergeFrom(GetInfo);
                        }

                        input.ReadMessage(subBuilder);
                        GetInfo = subBuilder;
                        break;
                    }
                    case 210: {
                        CommandGetCurrentNetwork subBuilder = new CommandGetCurrentNetwork();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetCurrentNetwork) {
                            subBuilder.MergeFrom(GetCurrentNetwork);
                        }

                        input.ReadMessage(subBuilder);
                        GetCurrentNetwork = subBuilder;
                        break;
                    }
                    // Tag 218 is field 27; parsing it only stores a CommandClose in the slot, like
                    // every other command.
                    case 218: {
                        CommandClose subBuilder = new CommandClose();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.Close) {
                            subBuilder.MergeFrom(Close);
                        }

                        input.ReadMessage(subBuilder);
                        Close = subBuilder;
                        break;
                    }
                    // Tag 226 is field 28, the highest tag this class recognizes; anything above
                    // goes to the default branch.
                    case 226: {
                        CommandGetServerLaunchType subBuilder = new CommandGetServerLaunchType();
                        if (clientMessageOneofCase_ == ClientMessageOneofOneofCase.GetServerLaunchType) {
                            subBuilder.MergeFrom(GetServerLaunchType);
                        }

                        input.ReadMessage(subBuilder);
                        GetServerLaunchType = subBuilder;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Created once and shared by every use of Parser. The lambda gives each parse its own new
        /// empty message, so parses never share state.
        /// </summary>
        private static readonly MessageParser<ClientMessage> _parser = new MessageParser<ClientMessage>(() => new ClientMessage());

        /// <summary>
        /// Holds fields read with tags this class does not recognize, so they survive a
        /// parse-and-write round trip. It stays null until such a field is read or merged in, and
        /// each method here either checks it for null or passes it to an UnknownFieldSet helper.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Generated code.")]
        UnknownFieldSet _unknownFields;
    }
}
