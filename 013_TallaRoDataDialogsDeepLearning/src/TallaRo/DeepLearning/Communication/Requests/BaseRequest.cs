/*
 * Builds protobuf command messages for a deep-learning server and turns the server's answers back
 * into application objects, with one request class per command. Each request derives from
 * BaseProtoRequest, and its constructor sets one command case on the shared ClientMessage. Send
 * records that message, serializes it and writes it as a single frame on a DealerSocket. When
 * answer bytes arrive, ProcessAnswer(byte[]) deserializes them, runs the subclass override and
 * then releases the semaphore that WaitForFinishAsync waits on, so results stored by an override
 * can be read once the wait returns. Drop ends the wait as a cancellation when no answer will
 * come.
 */
using System.Threading;
using Locomotive.CommunicationProtocol;
using Locomotive.CommunicationProtocol.Extensions;
using NetMQ;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TallaRo.DeepLearning.Communication.Requests
{
    internal static class NetMQExtensions
    {
        /// <summary>
        /// Records the outgoing message with the debug monitor first, then sends the whole
        /// serialized protobuf as one frame; the answer is not read here but comes back later
        /// through ProcessAnswer(byte[]).
        /// </summary>
        public static void Send(this NetMQ.Sockets.DealerSocket socket, BaseProtoRequest request)
        {
            Debug.DebugMonitor.RecordEvent(request.Message);
            var protobuf = request.Serialize();
            socket.SendFrame(protobuf);
        }
    }

    class InferAndGradeRequest : BaseProtoRequest
    {
        /// <summary>
        /// The sample Uri comes from the uri argument, not from the serialized sample; from the
        /// sample only its annotations are used, one Annotation per entry carrying the image file's
        /// Uri, in enumeration order. With no annotations the AnnotatedSample carries just the
        /// sample.
        /// </summary>
        public InferAndGradeRequest(System.Uri uri, TallaRo.Data.Dialogs.DeepLearning.SerializedSample sample)
        {
            var inferAndGradeCommand = new CommandInferAndGrade();
            var assegnation = new AnnotatedSample();
            assegnation.Sample = new Locomotive.CommunicationProtocol.Sample();
            assegnation.Sample.Uri = uri.ToString();
            foreach (var annotation in sample.Annotations)
            {
                var annot = new Annotation();
                annot.Uri = annotation.ImageFile.ToUri();
                assegnation.Annotations.Add(annot);
            }
            inferAndGradeCommand.Sample = assegnation;
            Message.InferAndGrade = inferAndGradeCommand;
        }
    }

    class InferRequest : BaseProtoRequest
    {
        /// <summary>
        /// The command has no fields set; selecting the Infer case of the message is all the server
        /// receives.
        /// </summary>
        public InferRequest()
        {
            CommandInfer inferCommand = new CommandInfer();
            Message.Infer = inferCommand;
        }
    }
    
    class SetPostprocessingParamsRequest : BaseProtoRequest
    {
        /// <summary>
        /// Sends an empty command; selecting the SetPostprocessingParams case is the whole request.
        /// </summary>
        public SetPostprocessingParamsRequest()
        {
            CommandSetPostprocessingParams setPostprocCommand = new CommandSetPostprocessingParams();
            Message.SetPostprocessingParams = setPostprocCommand;
        }
    }

    /// <summary>
    /// Asks the server for its information and hands the result, converted to a WelcomeMessage, to
    /// the ServerCommunication object given at construction.
    /// </summary>
    class GetInformationRequest : BaseProtoRequest
    {
        readonly TallaRo.Data.Dialogs.DeepLearning.ServerCommunication server;
        public GetInformationRequest(TallaRo.Data.Dialogs.DeepLearning.ServerCommunication server)
        {
            var welcomeCommand = new CommandGetInformation();
            Message.GetInfo = welcomeCommand;
            this.server = server;
        }

        protected override void ProcessAnswer(ServerMessage message)
        {
            base.ProcessAnswer(message);
            // An answer without GetInfo returns here, so OnWelcomeDataReceived is called only for
            // an answer that carries the information.
            if (message.GetInfo == null) return;

            var information = message.GetInfo.Information;
            TallaRo.Data.Dialogs.DeepLearning.Communication.WelcomeMessage welcomeMessage =
                new TallaRo.Data.Dialogs.DeepLearning.Communication.WelcomeMessage();

            // Major and Minor come from the branch version and are cast to int.
            var localBranchVersion = information.LocomotiveVersion.BranchVersion;
            welcomeMessage.Major = (int)localBranchVersion.Major;
            welcomeMessage.Minor = (int)localBranchVersion.Minor;

            // CPUs and GPUs are numbered separately from 0 in the order the server lists them: for
            // CPU, GPU, CPU, GPU the ids become CPU 0, GPU 0, CPU 1, GPU 1.
            int cpuCount = 0;
            int gpuCount = 0;

            foreach (var device in information.DevicesInformation.AvailableDevices)
            {
                if (device.InformationOneofCase ==
                    DeviceInformation.InformationOneofOneofCase.CpuInformation)
                {
                    var cpu = new TallaRo.Data.Dialogs.DeepLearning.Communication.Cpu
                    {
                        Name = device.CpuInformation.Name, Id = cpuCount
                    };
                    welcomeMessage.Devices.Add(cpu);
                    cpuCount++;
                }
                else
                {
                    // Any device whose case is not CpuInformation is read as a GPU, with its
                    // compute capability turned into text.
                    var gpu = new TallaRo.Data.Dialogs.DeepLearning.Communication.Gpu
                    {
                        Name = device.GpuInformation.Name,
                        ComputeCapability = device.GpuInformation.ComputeCapability.ToString(),
                        Id = gpuCount
                    };
                    welcomeMessage.Devices.Add(gpu);
                    gpuCount++;
                }
            }

            // Called only after every device has been added, so the receiver sees the full device
            // list.
            server.OnWelcomeDataReceived(welcomeMessage);
        }
    }

    /// <summary>
    /// Collects the server's configuration as key/text pairs in Result.
    /// </summary>
    class GetConfigRequest : BaseProtoRequest
    {
        public TallaRo.Data.Dialogs.DeepLearning.ObtainedModelInformation Result { get; private set; }

        public GetConfigRequest()
        {
            var getConfigCommand = new CommandGetConfig();
            Message.GetConfig = getConfigCommand;
        }

        protected override void ProcessAnswer(ServerMessage message)
        {
            base.ProcessAnswer(message);
            // Result is replaced on each answer, so it holds only the entries of the latest
            // answer.
            Result = new TallaRo.Data.Dialogs.DeepLearning.ObtainedModelInformation();

            foreach (var configEl in message.GetConfig.Config)
            {
                ConfigValue val = configEl.Value;
                object valObj = null;
                // Only int, double and string values are read; any other case, such as a bool or
                // an unset value, leaves valObj null and is stored as "-". For example ConfigInt 5
                // is stored as "5".
                switch (val.ConfigValueOneofCase)
                {
                    case ConfigValue.ConfigValueOneofOneofCase.ConfigInt:
                        valObj = val.ConfigInt;
                        break;
                    case ConfigValue.ConfigValueOneofOneofCase.ConfigDouble:
                        valObj = val.ConfigDouble;
                        break;
                    case ConfigValue.ConfigValueOneofOneofCase.ConfigString:
                        valObj = val.ConfigString;
                        break;
                }

                Result.AddToConfig(configEl.Key, valObj?.ToString() ?? "-");
            }
        }
    }

    class AutoAssignSamplesRequest : BaseProtoRequest
    {
        /// <summary>
        /// Lets the server pick the split itself, with count giving the number of validation
        /// samples.
        /// </summary>
        public AutoAssignSamplesRequest(int count)
        {
            var autoAssignSamplesCommand = new CommandAutoAssignSamples
            {
                ValidationSamplesNumber = count
            };
            Message.AutoAssignSamples = autoAssignSamplesCommand;
        }
    }

    class GetSampleAssignmentsRequest : BaseProtoRequest
    {
        /// <summary>
        /// Result starts empty and answers add to it; a second answer on the same instance would
        /// append its samples again.
        /// </summary>
        public TallaRo.Data.Dialogs.DeepLearning.SerializedSampleSet Result { get; set; } =
            new TallaRo.Data.Dialogs.DeepLearning.SerializedSampleSet();

        public GetSampleAssignmentsRequest()
        {
            var getSampleAssignmentsCommand = new CommandGetSampleAssignments();
            Message.GetSampleAssignments = getSampleAssignmentsCommand;
        }

        protected override void ProcessAnswer(ServerMessage message)
        {
            base.ProcessAnswer(message);
            var result = message.GetSampleAssignments;

            // Training ids are added before validation ids; each new sample carries only its id
            // and set type.
            foreach (string trainId in result.TrainSet)
            {
                var sample = new TallaRo.Data.Dialogs.DeepLearning.SerializedSample()
                {
                    Id = trainId,
                    Set = TallaRo.Data.Dialogs.DeepLearning.TypeOfSet.Training
                };

                Result.Add(sample);
            }

            foreach (string validationId in result.ValidationSet)
            {
                var sample = new TallaRo.Data.Dialogs.DeepLearning.SerializedSample
                {
                    Id = validationId,
                    Set = TallaRo.Data.Dialogs.DeepLearning.TypeOfSet.Validation
                };

                Result.Add(sample);
            }
        }
    }

    /// <summary>
    /// Carries the element and its training config into InferRawRequest; Heatmaps starts empty and
    /// is the list the config fills when it parses the answer.
    /// </summary>
    public class InferRawRequestParameters
    {
        public TallaRo.Data.Dialogs.DeepLearning.Config.TrainingElement Element { get; set; }
        public TallaRo.Data.Dialogs.DeepLearning.Config.TrainingConfig Config { get; set; }

        public List<BravaRex.Image> Heatmaps { get; set; } = new List<BravaRex.Image>();

        public InferRawRequestParameters(TallaRo.Data.Dialogs.DeepLearning.Config.TrainingElement element, TallaRo.Data.Dialogs.DeepLearning.Config.TrainingConfig config)
        {
            Element = element;
            Config = config;
        }
    }

    class InferRawRequest : BaseProtoRequest
    {
        InferRawRequestParameters input;
        /// <summary>
        /// Builds a raw inference command for one element, including its inference parameters and
        /// region of interest.
        /// </summary>
        public InferRawRequest(InferRawRequestParameters parameters)
        {
            input = parameters;
            var AVElem = input.Element;

            // FullPath must form an absolute URI, or the System.Uri constructor throws before the
            // command is built.
            var uri = new System.Uri(AVElem.FullPath);
            var inferCmd = new CommandInferRaw();
            Message.InferRaw = inferCmd;
            // InferRaw is set on the message before GetInferenceParameters fills InferParams; both
            // refer to the same command object.
            parameters.Config.GetInferenceParameters(inferCmd.InferParams);

            var sample = new Locomotive.CommunicationProtocol.Sample { Uri = uri.ToString() };
            sample.Roi = new Locomotive.CommunicationProtocol.Roi();

            // The element's parent prepares the ROI; a rectangle is sent as angle, size and
            // origin, and any other shape is rendered into a run-length region.
            var avRoi = AVElem.Parent.PrepareRoiForLocomotive(AVElem);

            if (avRoi.CurrentType == TallaRo.Data.Dialogs.DeepLearning.RoiShape.Type.Rectangle)
            {
                var roi = new Rectangle2D();
                roi.Angle = avRoi.Rectangle.Angle;
                roi.Width = avRoi.Rectangle.Width;
                roi.Height = avRoi.Rectangle.Height;
                roi.Origin = new Point2D();
                roi.Origin.X = avRoi.Rectangle.X;
                roi.Origin.Y = avRoi.Rectangle.Y;
                sample.Roi.Rectangle2D = roi;
            }
            else
            {
                var region = new BravaRex.Region();
                // The shape is rendered at the element's image width and height, so the region's
                // frame matches the image.
                avRoi.Render(AVElem.ImageSize.Width, AVElem.ImageSize.Height, region);
                sample.Roi.Region = RegionConverter.ToLocomotive(region);
            }

            inferCmd.Sample = sample;
        }

        protected override void ProcessAnswer(ServerMessage message)
        {
            base.ProcessAnswer(message);
            // Parsing goes through the same parameters object, so the caller reads the heatmaps
            // from the InferRawRequestParameters it passed in.
            input.Config.ParseSolvingResults(input.Element, input.Heatmaps, message.InferRaw);
        }
    }

    public static class RegionConverter
    {
        /// <summary>
        /// Copies the frame size and then one PointRun per run, in index order, with X, Y and
        /// Length unchanged; a region of Size 0 gives a frame with no runs.
        /// </summary>
        public static Locomotive.CommunicationProtocol.Region ToLocomotive(this BravaRex.Region region)
        {
            var result = new Locomotive.CommunicationProtocol.Region();
            result.FrameWidth = region.FrameWidth;
            result.FrameHeight = region.FrameHeight;
            for (int el = 0; el < region.Size; el++)
            {
                var pt = region[el];
                var ptLoc = new Locomotive.CommunicationProtocol.PointRun();
                ptLoc.X = pt.X;
                ptLoc.Y = pt.Y;
                ptLoc.Length = pt.Length;
                result.PointRuns.Add(ptLoc);
            }

            return result;
        }
    }

    class GetTrainStatsRequest : BaseProtoRequest
    {
        /// <summary>
        /// Filled with training time and, when the server sends one, the training end time.
        /// </summary>
        public TallaRo.Data.Dialogs.DeepLearning.ObtainedModelInformation Result { get; set; }

        public GetTrainStatsRequest()
        {
            var getStatsCommand = new CommandGetTrainStats();
            Message.GetTrainStats = getStatsCommand;
        }

        protected override void ProcessAnswer(ServerMessage message)
        {
            base.ProcessAnswer(message);
            // A Result set by the caller beforehand is updated in place rather than replaced.
            if (Result == null)
            {
                Result = new TallaRo.Data.Dialogs.DeepLearning.ObtainedModelInformation();
            }
            var teCounter = message.GetTrainStats;
            Result.TrainingTimeMs = teCounter.TrainingTimeMs;
            if (teCounter.TrainingEndTime != null)
            {
                // Only the Seconds part of the end timestamp is kept, so any fractional part is
                // lost.
                Result.TrainingEndDate = teCounter.TrainingEndTime.Seconds;
            }
        }
    }

    class GetPostprocessingParamsRequest : BaseProtoRequest
    {
        /// <summary>
        /// Target objects for the parameters, looked up by class name.
        /// </summary>
        TallaRo.Data.Dialogs.DeepLearning.Config.PostProcessingConfig dictionary;
        public GetPostprocessingParamsRequest(TallaRo.Data.Dialogs.DeepLearning.Config.PostProcessingConfig dictionary)
        {
            Message.GetPostprocessingParams = new CommandGetPostprocessingParams();
            this.dictionary = dictionary;
        }

        protected override void ProcessAnswer(ServerMessage message)
        {
            base.ProcessAnswer(message);

            // Maps wire names to the properties of a class's post-processing data by their MapAs
            // attribute; a later property with the same name replaces an earlier one.
            var properties = typeof(TallaRo.Data.Dialogs.DeepLearning.Config.Supervised.ClassPostProcessingData).GetProperties();

            Dictionary<string, System.Reflection.PropertyInfo> mapping = new Dictionary<string, System.Reflection.PropertyInfo>();

            foreach (var prop in properties)
            {
                var attr = prop.GetCustomAttributes(true)
                    .OfType<TallaRo.Data.Dialogs.DeepLearning.Config.Common.MapAsAttribute>().
                    FirstOrDefault();
                if (attr != null)
                {
                    mapping[attr.MappingName] = prop;
                }
            }

            if (message.GetPostprocessingParams == null)
            {
                return;
            }

            // With an empty dictionary there is no object to write into, so the answer is ignored.
            if (!dictionary.Values.Any())
            {
                return;
            }

            foreach (var param in message.GetPostprocessingParams.Params)
            {
                string name = param.Id.ClassName;
                object classBasedPostProcessingData;
                if (!dictionary.TryGetValue(name, out classBasedPostProcessingData))
                {
                    // Unknown class names fall back to the first dictionary entry as the target
                    // object.
                    classBasedPostProcessingData = dictionary.First();
                }

                System.Reflection.PropertyInfo prop;
                // Parameters whose name matches no MapAs property are skipped.
                if (mapping.TryGetValue(param.Id.ParamName, out prop))
                {
                    object val = null;
                    // Only int, double and string are read; any other case leaves val null and the
                    // property is set with null.
                    switch (param.Param.ConfigValueOneofCase)
                    {
                        case ConfigValue.ConfigValueOneofOneofCase.ConfigInt:
                            val = param.Param.ConfigInt;
                            break;
                        case ConfigValue.ConfigValueOneofOneofCase.ConfigDouble:
                            val = param.Param.ConfigDouble;
                            break;
                        case ConfigValue.ConfigValueOneofOneofCase.ConfigString:
                            val = param.Param.ConfigString;
                            break;
                    }

                    // Convert.ChangeType adapts the wire type to the property type, so ConfigInt 3
                    // sets a double property to 3.0; a conversion that cannot be made throws here,
                    // after earlier parameters have already been written.
                    prop.SetValue(classBasedPostProcessingData, val == null ? null : Convert.ChangeType(val, prop.PropertyType));
                }
            }
        }
    }

    class GetPostprocessingParamsSchemaRequest : BaseProtoRequest
    {
        /// <summary>
        /// Grows with each answer; callers see it only through the read-only SupportedTypes view.
        /// </summary>
        private List<ConfigSchemaValue> modelTypes = new List<ConfigSchemaValue>();

        public System.Collections.Generic.IList<ConfigSchemaValue> SupportedTypes => modelTypes.AsReadOnly();

        public GetPostprocessingParamsSchemaRequest()
        {
            Message.GetPostprocessingParamsSchema = new CommandGetPostprocessingParamsSchema();
        }

        protected override void ProcessAnswer(ServerMessage message)
        {
            base.ProcessAnswer(message);

            if (message.GetPostprocessingParamsSchema == null)
            {
                return;
            }

            // Keeps the schema value of each parameter in answer order.
            foreach (var p in message.GetPostprocessingParamsSchema.ParamsSchema)
            {
                modelTypes.Add(p.Param);
            }
        }
    }

    class ExportWeaverModelRequest : BaseProtoRequest
    {
        /// <summary>
        /// Exports to the given file as a URI, with Overwrite set so that an existing file at that
        /// path may be replaced.
        /// </summary>
        public ExportWeaverModelRequest(System.IO.FileInfo path)
        {
            var cmd = new CommandExportWeaverModel();
            cmd.Uri = path.ToUri().ToString();
            cmd.Overwrite = true;
            Message.ExportWeaverModel = cmd;
        }
    }

    class ClearModelRequest : BaseProtoRequest
    {
        public ClearModelRequest()
        {
            var clearModelCommand = new CommandClearModel();
            Message.ClearModel = clearModelCommand;
        }
    }

    class RemoveSamplesRequest : BaseProtoRequest
    {
        public RemoveSamplesRequest()
        {
            // ClearAll asks for every sample to be removed instead of a listed subset.
            var removeSamplesCommand = new CommandRemoveSamples { ClearAll = true };
            Message.RemoveSamples = removeSamplesCommand;
        }
    }

    class GetModelFlavoursRequest : BaseProtoRequest
    {
        /// <summary>
        /// The model type is derived from the config through SetModelTypeAndFlavourRequest's
        /// mapping; the override below only calls the base, so the flavours in the answer are not
        /// kept.
        /// </summary>
        public GetModelFlavoursRequest(TallaRo.Data.Dialogs.DeepLearning.Config.TrainingConfig config)
        {
            var getModelFlavoursCommand = new CommandGetModelFlavours
            {
                ModelType = SetModelTypeAndFlavourRequest.MapConfigToProtoAlgorithm(config)
            };
            Message.GetModelFlavours = getModelFlavoursCommand;
        }

        protected override void ProcessAnswer(ServerMessage message)
        {
            base.ProcessAnswer(message);
        }
    }

    class SaveModelRequest : BaseProtoRequest
    {
        /// <summary>
        /// Saves to the given file with overwrite on and no download requested.
        /// </summary>
        public SaveModelRequest(System.IO.FileInfo statePath)
        {
            var saveModelCommand = new CommandSaveModel
            {
                Uri = statePath.ToUri(),
                RequestDownload = false,
                Overwrite = true
            };
            Message.SaveModel = saveModelCommand;
        }
    }

    class LoadModelRequest : BaseProtoRequest
    {
        /// <summary>
        /// Loads the model state from the given file's URI.
        /// </summary>
        public LoadModelRequest(System.IO.FileInfo statePath)
        {
            var loadModelCommand = new CommandLoadModel
            {
                Uri = statePath.ToUri()
            };
            Message.LoadModel = loadModelCommand;
        }
    }

    class ConfigureRequest : BaseProtoRequest
    {
        /// <summary>
        /// Every public property of dataToSet with a MapAs attribute becomes one entry of the
        /// config map, keyed by its mapping name.
        /// </summary>
        public ConfigureRequest(object dataToSet, bool isContinuation)
        {
            var configureCommand = new CommandConfigure();
            Message.Configure = configureCommand;
            var ccfg = new Config();
            configureCommand.Config = ccfg;

            var properties = dataToSet.GetType().GetProperties();
            foreach (var prop in properties)
            {
                var attrs = prop.GetCustomAttributes(true).ToList();
                var mappedAttribute = attrs.OfType<TallaRo.Data.Dialogs.DeepLearning.Config.Common.MapAsAttribute>().FirstOrDefault();

                if (mappedAttribute != null)
                {
                    // ScaleInt multiplies int values only: 5 with Scale 1000 is sent as 5000.
                    int scale = 1;
                    var scaleIntAttribute = attrs.OfType<TallaRo.Data.Dialogs.DeepLearning.Config.Common.ScaleIntAttribute>().FirstOrDefault();
                    if (scaleIntAttribute != null)
                        scale = scaleIntAttribute.Scale;

                    // IsPercent divides double and float values by 100, so 25 is sent as 0.25; int
                    // values are not affected by it.
                    bool isPercent = attrs.OfType<TallaRo.Data.Dialogs.DeepLearning.Config.Common.IsPercentAttribute>().FirstOrDefault() != null;

                    // On a continuation, properties marked NotInContinuation are left out of the
                    // map entirely.
                    if (!isContinuation || !attrs.OfType<TallaRo.Data.Dialogs.DeepLearning.Config.Common.NotInContinuationAttribute>().Any())
                    {
                        ConfigValue cval = new ConfigValue();
                        var val = prop.GetValue(dataToSet);
                        // A null property value still adds an entry, carrying an empty
                        // ConfigValue.
                        if (val != null)
                        {
                            // Types are tested in this order: int, double, float, string, bool,
                            // then LocalNetworkDensity sent as its integer value; anything else is
                            // sent as its ToString text.
                            if (val is int intValue)
                            {
                                cval.ConfigInt = intValue * scale;

                            }
                            else if (val is double doubleValue)
                            {
                                cval.ConfigDouble = isPercent ? doubleValue / 100d : doubleValue;
                            }
                            else if (val is float floatValue)
                            {
                                cval.ConfigDouble = isPercent ? floatValue / 100d : floatValue;
                            }
                            else if (val is string)
                            {
                                cval.ConfigString = val as string;
                            }
                            else if (val is bool boolValue)
                            {
                                cval.ConfigBool = boolValue;
                            }
                            else if (val is TallaRo.Data.Dialogs.DeepLearning.Config.LocalNetworkDensity)
                            {
                                cval.ConfigInt = (int)((TallaRo.Data.Dialogs.DeepLearning.Config.LocalNetworkDensity)val);
                            }
                            else
                            {
                                cval.ConfigString = val.ToString();
                            }
                        }

                        // A later property with the same mapping name replaces the earlier entry.
                        ccfg.Map[mappedAttribute.MappingName] = cval;
                    }
                }
            }
        }
    }

    class GetConfigSchemaRequest : BaseProtoRequest
    {
        /// <summary>
        /// Filled from the answer; a repeated key keeps the last value.
        /// </summary>
        public readonly Dictionary<string, ConfigSchemaValue> Config = new Dictionary<string, ConfigSchemaValue>();

        public GetConfigSchemaRequest()
        {
            var cmd = new CommandGetConfigSchema();
            Message.GetConfigSchema = cmd;
        }

        protected override void ProcessAnswer(ServerMessage message)
        {
            base.ProcessAnswer(message);
            foreach (var el in message.GetConfigSchema.ConfigSchema)
            {
                Config[el.Key] = el.Value;
            }
        }
    }

    class AssignSamplesToSetRequest : BaseProtoRequest
    {
        /// <summary>
        /// Sends the split as sample ids; samples whose set is neither Training nor Validation are
        /// not sent.
        /// </summary>
        public AssignSamplesToSetRequest(TallaRo.Data.Dialogs.DeepLearning.SerializedSampleSet samples)
        {
            var assignSamplesCommand = new CommandAssignSamplesToSet();
            foreach (var sample in samples)
            {
                //For unsupervised: filter out bad samples from the training set
                if (sample.Element.Parent is TallaRo.Data.Dialogs.DeepLearning.Config.UnsupervisedBaseTrainingConfig &&
                    sample.Set == TallaRo.Data.Dialogs.DeepLearning.TypeOfSet.Training &&
                    sample.Annotations.Any(a => a.Class?.ToLower() == "bad"))
                {
                    continue;
                }

                string id = sample.Id;
                if (sample.Set == TallaRo.Data.Dialogs.DeepLearning.TypeOfSet.Training)
                {
                    assignSamplesCommand.TrainSet.Add(id);
                }
                else if (sample.Set == TallaRo.Data.Dialogs.DeepLearning.TypeOfSet.Validation)
                {
                    assignSamplesCommand.ValidationSet.Add(id);
                }
            }
            Message.AssignSamplesToSet = assignSamplesCommand;
        }
    }

    /// <summary>
    /// Base of every request: holds the outgoing message, runs the subclass answer hook and lets
    /// one caller wait for the answer or a drop.
    /// </summary>
    class BaseProtoRequest : TallaRo.Data.Dialogs.DeepLearning.IRequest, IDisposable
    {
        /// <summary>
        /// Starts at 0 with a maximum of 1: a waiter blocks until an answer arrives or the request
        /// is dropped, and a second Release before a wait throws SemaphoreFullException.
        /// </summary>
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(0, 1);

        /// <summary>
        /// Set by Drop and read after the wait, which tells a drop apart from a real answer.
        /// </summary>
        private bool dropped;

        /// <summary>
        /// Always null; this class carries no error text.
        /// </summary>
        public string ErrorMessage => null;

        /// <summary>
        /// Set only when the wait ends with OperationCanceledException, from either the token or a
        /// drop.
        /// </summary>
        public bool IsCancelled { get; private set; } = false;

        /// <summary>
        /// Each subclass constructor sets one command case here; Serialize sends whatever the
        /// message holds at that time.
        /// </summary>
        public ClientMessage Message = new ClientMessage();
       
        /// <summary>
        /// Runs before the semaphore is released, so anything an override stores is visible once
        /// WaitForFinishAsync returns.
        /// </summary>
        protected virtual void ProcessAnswer(ServerMessage message) { }

        public void ProcessAnswer(byte[] data)
        {
            // The answer is parsed into a fresh ServerMessage, then handed to the override, and
            // only then is the waiter woken.
            ServerMessage serverAnswer = new ServerMessage();
            serverAnswer.DeserializeFromBytes(data);

            ProcessAnswer(serverAnswer);
            semaphore.Release();
        }

        public byte[] Serialize()
        {
            return Message.SerializeToBytes();
        }

        public async Task WaitForFinishAsync(CancellationToken cancellation)
        {
            try
            {
                // Waits up to ServerCommunication.AsyncExecutionWaitTimeout; a timeout throws
                // TimeoutException, which the catch below does not handle, so IsCancelled stays
                // false for it.
                if (!await semaphore.WaitAsync(TallaRo.Data.Dialogs.DeepLearning.ServerCommunication.AsyncExecutionWaitTimeout, cancellation))
                    throw new System.TimeoutException();
                // A dropped request gets no answer; its wait ends as a cancelled one.
                if (dropped)
                    throw new OperationCanceledException();
            }
            catch(OperationCanceledException)
            {
                // Reached for token cancellation and for drops; IsCancelled is set before the
                // exception is rethrown to the caller.
                IsCancelled = true;
                throw;
            }
        }

        /// <summary>
        /// Ends the wait of a request that the communication drops without an answer. A request
        /// whose waiter has already ended, and disposed it, needs no release.
        /// </summary>
        public void Drop()
        {
            // Set before the release so the waiter it wakes already sees the drop.
            dropped = true;
            try
            {
                semaphore.Release();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// After disposal, Drop's release throws ObjectDisposedException, which Drop catches.
        /// </summary>
        public virtual void Dispose()
        {
            semaphore?.Dispose();
        }
    }

    class GetSupportedModelTypesRequest : BaseProtoRequest
    {
        /// <summary>
        /// Grows with each answer; callers see it through the read-only SupportedTypes view, in
        /// answer order.
        /// </summary>
        private List<ModelType> modelTypes = new List<ModelType>();
        public System.Collections.Generic.IList<ModelType> SupportedTypes => modelTypes.AsReadOnly();
        public GetSupportedModelTypesRequest()
        {
            Message.GetSupportedModelTypes = new CommandGetSupportedModelTypes();
        }
        
        protected override void ProcessAnswer(ServerMessage message)
        {
            base.ProcessAnswer(message);
            foreach (var modelType in message.GetSupportedModelTypes.ModelTypes)
            {
                modelTypes.Add(modelType);
            }
        }
    }

    class SetPostProcessingRequest : BaseProtoRequest
    {

        /// <summary>
        /// Sends the same empty command as SetPostprocessingParamsRequest.
        /// </summary>
        public SetPostProcessingRequest()
        {
            var cmd = new CommandSetPostprocessingParams();
            Message.SetPostprocessingParams = cmd;
        }
    }

    class StopTrainRequest : BaseProtoRequest
    {
        /// <summary>
        /// Only Abort sets Force; every other reason asks for a stop that is not forced.
        /// </summary>
        public StopTrainRequest(TallaRo.Data.Dialogs.DeepLearning.StopReason cancelReason)
        {
            var stopTrainCommand = new CommandStopTrain
            {
                Force = cancelReason == TallaRo.Data.Dialogs.DeepLearning.StopReason.Abort,
            };

            Message.StopTrain = stopTrainCommand;
        }
    }

    class TrainRequest : BaseProtoRequest
    {
        public TrainRequest()
        {
            // Status is set to true on the command.
            var trainCommand = new CommandTrain
            {
                Status = true
            };
            Message.Train = trainCommand;
        }
    }
}
