// Stand-in for the training service service.exe that the deep-learning plug-in (013) starts and
// talks to: a NetMQ router on the loopback address, one protobuf frame a message (ClientMessage in,
// ServerMessage out, protocol of 020). It trains no network: it keeps per-class statistics of the
// sample images (Model.cs) and answers from them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Locomotive.CommunicationProtocol;
using NetMQ;
using NetMQ.Sockets;

[assembly: AssemblyVersion("1.0.0.0")]

namespace DeepLearningService
{
    internal static class Program
    {
        public const string Address = "tcp://127.0.0.1:31337";

        private static RouterSocket socket;
        private static readonly Model model = new Model();
        private static byte[] trainingClient;

        // The named mutexes 021's DlStartupService opens: held while the service runs, and once it serves.
        private const string MutexAppName = @"Global\TallaRoDeepLearningServerApp";
        private const string MutexReadyName = @"Global\TallaRoDeepLearningServerReady";

        private static int Main(string[] args)
        {
            using (new System.Threading.Mutex(true, MutexAppName))
            using (socket = new RouterSocket())
            {
                // A service that is closing may still hold the address for a moment.
                for (int attempt = 0; ; attempt++)
                {
                    try
                    {
                        socket.Bind(args.Length > 0 ? args[0] : Address);
                        break;
                    }
                    catch (NetMQ.AddressAlreadyInUseException) when (attempt < 50)
                    {
                        System.Threading.Thread.Sleep(200);
                    }
                }
                Console.WriteLine("service: listening on " + (args.Length > 0 ? args[0] : Address));
                var ready = new System.Threading.Mutex(true, MutexReadyName);
                bool running = true;
                while (running)
                {
                    var frames = new List<byte[]>();
                    // While a training runs, one batch is done between two reads.
                    if (socket.TryReceiveMultipartBytes(TimeSpan.FromMilliseconds(model.Training ? 1 : 100), ref frames) && frames.Count >= 2)
                    {
                        var request = ClientMessage.Parser.ParseFrom(frames[frames.Count - 1]);
                        ServerMessage answer;
                        try
                        {
                            answer = Answer(request, frames[0]);
                        }
                        catch (Exception e)
                        {
                            answer = new ServerMessage { DomainError = new ResponseDomainError { ErrorMessage = e.Message, ErrorId = 1 } };
                        }
                        Send(frames[0], answer);
                        running = request.ClientMessageOneofCase != ClientMessage.ClientMessageOneofOneofCase.Close;
                    }
                    if (model.Training)
                    {
                        foreach (var progress in model.TrainStep())
                            Send(trainingClient, progress);
                    }
                }
                ready.Dispose();
            }
            NetMQConfig.Cleanup(false);
            // NetMQ may leave a worker thread behind; the process ends with the session all the same.
            Environment.Exit(0);
            return 0;
        }

        private static void Send(byte[] client, ServerMessage message)
        {
            socket.SendMoreFrame(client).SendFrame(message.ToByteArray());
        }

        private static ServerMessage Answer(ClientMessage m, byte[] client)
        {
            var a = new ServerMessage();
            switch (m.ClientMessageOneofCase)
            {
                case ClientMessage.ClientMessageOneofOneofCase.GetSupportedModelTypes:
                    a.GetSupportedModelTypes = new ResponseGetSupportedModelTypes();
                    a.GetSupportedModelTypes.ModelTypes.AddRange(Model.Supported);
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.GetModelFlavours:
                    a.GetModelFlavours = new ResponseGetModelFlavours { ModelType = m.GetModelFlavours.ModelType };
                    a.GetModelFlavours.ModelFlavours.AddRange(Flavours(m.GetModelFlavours.ModelType));
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.SetModelTypeAndFlavour:
                    model.Type = m.SetModelTypeAndFlavour.ModelType;
                    model.Flavour = m.SetModelTypeAndFlavour.ModelFlavour;
                    a.SetModelTypeAndFlavour = new ResponseSetModelTypeAndFlavour { Status = Flavours(model.Type).Contains(model.Flavour.ToLowerInvariant()) };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.GetCurrentNetwork:
                    a.GetCurrentNetwork = new ResponseGetCurrentNetwork { ModelType = model.Type, ModelFlavour = model.Flavour };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.GetConfigSchema:
                    a.GetConfigSchema = new ResponseGetConfigSchema();
                    a.GetConfigSchema.ConfigSchema.Add(Model.Schema());
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.Configure:
                    foreach (var entry in m.Configure.Config.Map)
                        model.Config[entry.Key] = entry.Value;
                    a.Configure = new ResponseConfigure { Status = true };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.GetConfig:
                    a.GetConfig = new ResponseGetConfig();
                    a.GetConfig.Config.Add(model.DescribeConfig());
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.AddSamples:
                    foreach (var s in m.AddSamples.Sample)
                        model.Samples[s.Sample.Id] = s;
                    a.AddSamples = new ResponseAddSamples { Status = true };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.RemoveSamples:
                    model.RemoveSamples(m.RemoveSamples.ClearAll ? model.Samples.Keys.ToList() : m.RemoveSamples.SampleIds.ToList());
                    a.RemoveSamples = new ResponseRemoveSamples { Status = true };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.AssignSamplesToSet:
                    model.Assign(m.AssignSamplesToSet.TrainSet, m.AssignSamplesToSet.ValidationSet);
                    a.AssignSamplesToSet = new ResponseAssignSamplesToSet { Status = true };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.AutoAssignSamples:
                    model.AutoAssign((int)m.AutoAssignSamples.ValidationSamplesNumber);
                    a.AutoAssignSamples = new ResponseAutoAssignSamples();
                    a.AutoAssignSamples.TrainSet.AddRange(model.IdsOf(SampleSet.Train));
                    a.AutoAssignSamples.ValidationSet.AddRange(model.IdsOf(SampleSet.Validation));
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.GetSampleAssignments:
                    a.GetSampleAssignments = new ResponseGetSampleAssignments();
                    a.GetSampleAssignments.TrainSet.AddRange(model.IdsOf(SampleSet.Train));
                    a.GetSampleAssignments.ValidationSet.AddRange(model.IdsOf(SampleSet.Validation));
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.Train:
                    model.StartTraining();
                    trainingClient = client;
                    a.Train = new ResponseTrain { Status = true };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.StopTrain:
                    a.StopTrain = new ResponseStopTrain { Status = model.Training };
                    model.StopRequested = true;
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.GetPostprocessingParamsSchema:
                    a.GetPostprocessingParamsSchema = new ResponseGetPostprocessingParamsSchema();
                    foreach (var p in model.PostprocessingParams())
                        a.GetPostprocessingParamsSchema.ParamsSchema.Add(new PostprocessingParamSchema { Id = p.Id, Param = new ConfigSchemaValue { ConfigInt = new ConfigSchemaInt { Def = p.Param.ConfigInt, Min = 0, Max = 255, Step = 1 } } });
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.GetPostprocessingParams:
                    a.GetPostprocessingParams = new ResponseGetPostprocessingParams();
                    a.GetPostprocessingParams.Params.AddRange(model.PostprocessingParams());
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.SetPostprocessingParams:
                    foreach (var p in m.SetPostprocessingParams.Params)
                        model.Thresholds[p.Id.ClassName] = (int)p.Param.ConfigInt;
                    a.SetPostprocessingParams = new ResponseSetPostprocessingParams { Status = true };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.GetTrainStats:
                    a.GetTrainStats = model.TrainStats();
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.ExportWeaverModel:
                    a.ExportWeaverModel = new ResponseExportWeaverModel { Model = Store(m.ExportWeaverModel.Uri, m.ExportWeaverModel.Overwrite, m.ExportWeaverModel.RequestDownload, FileOnWire.Types.Type.WeaverOnnx, ByteString.Empty) };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.SaveModel:
                    a.SaveModel = new ResponseSaveModel { Model = Store(m.SaveModel.Uri, m.SaveModel.Overwrite, m.SaveModel.RequestDownload, FileOnWire.Types.Type.LocomotiveModel, m.SaveModel.Metadata) };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.LoadModel:
                    var bytes = m.LoadModel.ModelFileOneofCase == CommandLoadModel.ModelFileOneofOneofCase.FileOnWire
                        ? m.LoadModel.FileOnWire.Data.ToByteArray()
                        : File.ReadAllBytes(LocalPath(m.LoadModel.Uri));
                    a.LoadModel = new ResponseLoadModel { Metadata = model.Load(bytes) };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.ClearModel:
                    model.Clear();
                    a.ClearModel = new ResponseClearModel { Status = true };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.InferRaw:
                    a.InferRaw = new ResponseInferRaw();
                    a.InferRaw.Annotations.AddRange(model.Infer(m.InferRaw.Sample, m.InferRaw.InferParams));
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.Infer:
                    a.Infer = new ResponseInfer { InferResult = model.InferResult(m.Infer.Sample, m.Infer.InferParams, null) };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.InferAndGrade:
                    a.InferAndGrade = new ResponseInferAndGrade { InferResult = model.InferResult(m.InferAndGrade.Sample.Sample, m.InferAndGrade.InferParams, m.InferAndGrade.Sample.Annotations) };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.GetInfo:
                    a.GetInfo = new ResponseGetInformation { Information = MachineInformation.Describe() };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.GetServerLaunchType:
                    a.GetServerLaunchType = new ResponseGetServerLaunchType { ServerLaunchType = ServerLaunchType.FrozenExecutable };
                    break;
                case ClientMessage.ClientMessageOneofOneofCase.Close:
                    a.Close = new ResponseClose { Status = true };
                    break;
                default:
                    throw new InvalidOperationException("Unknown request " + m.ClientMessageOneofCase);
            }
            return a;
        }

        /// <summary>The flavour names of a model type: the names of its protocol flavour enum, lower case.</summary>
        private static List<string> Flavours(ModelType type)
        {
            var flavourEnum = typeof(ModelType).Assembly.GetType(typeof(ModelType).Namespace + "." + type + "FlavourType");
            if (flavourEnum == null)
                return new List<string>();
            return flavourEnum.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => (int)f.GetValue(null) != 0)
                .Select(f => f.GetCustomAttribute<OriginalNameAttribute>().Name.ToLowerInvariant())
                .ToList();
        }

        public static string LocalPath(string uri)
        {
            return System.Uri.TryCreate(uri, UriKind.Absolute, out var u) && u.IsFile ? u.LocalPath : uri;
        }

        /// <summary>Writes the model where the client asked and hands its bytes back when it asked to download them.</summary>
        private static FileOnWire Store(string uri, bool overwrite, bool download, FileOnWire.Types.Type type, ByteString metadata)
        {
            var data = model.Save(metadata);
            if (!string.IsNullOrEmpty(uri))
            {
                var path = LocalPath(uri);
                if (File.Exists(path) && !overwrite)
                    throw new IOException("File exists: " + path);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllBytes(path, data);
            }
            return new FileOnWire { Type = type, Data = download ? ByteString.CopyFrom(data) : ByteString.Empty };
        }
    }
}
