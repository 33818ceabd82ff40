using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.DeepLearning.Communication.Requests;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Connection to the local training service. Requests return Tasks that take a cancellation
    /// token, and progress, errors and results are delivered through the events.
    /// </summary>
    public interface IServerCommunication : IDisposable
    {
        bool IsWorking { get; }
        /// <summary>
        /// When set, the connection should not try to connect.
        /// </summary>
        bool SuppressConnecting { get; set; }
        ServerStatus Status { get; }

        /// <summary>
        /// AnyErrorOccured and DisconnectionOccured are settable, so callers can reset them.
        /// </summary>
        bool AnyErrorOccured { get; set; }
        bool DisconnectionOccured { get; set; }
        int ServiceProtocolVersion { get; }
        string ServiceBranch { get; }
        bool DisconnectRequested { get; set; }

        event Action<StatusChangedEventArgs> ServerStatusChanged;
        event Action<ProgressReceivedEventArgs> ProgressReceived;
        event Action<string> ErrorOccurred;
        event Action<ServerAnswerEventArgs> PreviousResultReceived;
        event Action<RequestEventArgs> AskForReplaceModelRequested;
        event Action<ElementSolvedEventArgs> ElementSolved;
        event Action<bool> PostTrainingResolutionFinished;
        event Action<ObtainedModelInformation> PostTrainingModelInformationReceived;
        event Action<CloseEventArgs> TrainingFinished;
        event Action Disconnected;
        event Action<XmlNode> AdditionalPostTrainingDataReceived;
        event Action<Communication.WelcomeMessage> WelcomeMessageReceived;
        event Action<bool> BeforePostTrainingDataSend;

        event Action Connected;

        /// <summary>
        /// The given context is where the events are expected to be raised, normally the UI thread.
        /// </summary>
        void Start(SynchronizationContext context);
        void Stop();
        /// <summary>
        /// Queues an IRequest. Its ErrorMessage is empty when the server reported no error.
        /// </summary>
        void AddRequest(IRequest request);
        Task Train(CancellationToken cancellation);
        Task GetConfigSchema(CancellationToken cancellation);
        /// <summary>
        /// The isContinuation flag distinguishes resuming an existing training from starting a new
        /// one.
        /// </summary>
        Task Configure(object facade, bool isContinuation, CancellationToken cancellation);
        Task SendQuitMessage();
        Task SetModelTypeAndFlavour(TrainingConfig config, CancellationToken cancellation);
        /// <summary>
        /// AddSamples must come before GetSampleAssignments, which returns the sets of samples
        /// added here.
        /// </summary>
        Task AddSamples(SerializedSampleSet samples, TrainingConfig config, CancellationToken cancellation);

        /// <summary>
        /// Assigns the samples to their sets. Sets corresponding to split and train/test order.
        /// Empty label can be transformed into non empty one.
        /// </summary>
        /// <param name="samples">The image samples queries.</param>
        /// <param name="cancellation">Token indicating cancellation of operation.</param>
        /// <returns>Task representing asynchronous operation.</returns>
        Task AssignSamplesToSet(SerializedSampleSet samples, CancellationToken cancellation);
        /// <summary>
        /// The stop reason is passed to the service together with the request.
        /// </summary>
        Task StopTrain(StopReason cancelReason, CancellationToken cancellation);
        Task LoadModel(FileInfo path, CancellationToken cancellation);

        /// <summary>
        /// Gets the request parameters for retrieval of all variables controlling postprocessing.
        /// </summary>
        /// <param name="cancellation">The cancellation token.</param>
        /// <returns>Request parameters which contains obtained validation metrics after request is executed.</returns>
        Task GetPostprocessingParamsSchema(CancellationToken cancellation);

        /// <summary>
        /// Gets the defaults of the postprocessing parameters.
        /// </summary>
        /// <param name="cancellation">The cancellation token.</param>
        /// <returns>Request parameters which contains obtained validation metrics after request is executed.</returns>
        Task GetPostprocessingParams(PostProcessingConfig postProcessing, CancellationToken cancellation);

        /// <summary>
        /// These On methods raise the matching events, so other components can forward
        /// notifications through this object.
        /// </summary>
        void OnElementSolved(ElementSolvedEventArgs elementSolvedEventArgs);
        void OnProgressReceived(ProgressReceivedEventArgs progressReceivedEventArgs);
        void OnTrainingFinished(CloseEventArgs closeEventArgs);
        void OnErrorOccurred(string message);
        void OnPostTrainingResolutionFinished(bool graceful);
        void OnBeforePostTrainingDataSend(bool terminated);
        void OnPostTrainingModelInformationReceived(ObtainedModelInformation answer);
        /// <summary>
        /// WaitForSolution blocks for up to timeout and returns false if no solution arrived;
        /// ResetSolutionEvent rearms it before the next wait.
        /// </summary>
        bool WaitForSolution(int timeout);
        void ResetSolutionEvent();
        /// <summary>
        /// Try pattern: the status is valid only when the method returns true.
        /// </summary>
        bool TryGetStatus(out ServerStatus readStatus);
        void SendPostTrainingDataStore(Dictionary<string, string> data);
        void ClearStatus();
        Task RemoveSamples(CancellationToken cancellation);
        Task ClearModel(CancellationToken cancellation);
        Task GetModelTypeAndFlavour(TrainingConfig config, CancellationToken cancellation);
        Task ExportWeaverModel(FileInfo path, CancellationToken cancellation);
        Task InferRaw(InferRawRequestParameters request, CancellationToken cancellation);
        Task SaveModel(FileInfo file, CancellationToken cancellation);
        /// <summary>
        /// Returns model information instead of only completing the task.
        /// </summary>
        Task<ObtainedModelInformation> GetConfig(CancellationToken cancellation);
        Task GetTrainStats(ObtainedModelInformation model, CancellationToken cancellation);
        void OnPreviousResultReceived(ObtainedModelInformation data);

        /// <summary>
        /// Assigns the samples to their appropriate sets.
        /// </summary>
        /// <param name="count">The number of samples to classify.</param>
        /// <param name="cancellation">The cancelaltion token.</param>
        /// <returns>Sampless in their corresponding sets.</returns>
        Task AutoAssignSamples(int count, CancellationToken cancellation);

        /// <summary>
        /// Gets the previous sample assignments. i.e. already existing sets for the samples previously added via <see cref="AddSamples(SerializedSampleSet, TrainingConfig, CancellationToken)"/>.
        /// </summary>
        /// <param name="cancellation">The cancelaltion token.</param>
        /// <returns>Requested samples.</returns>
        Task<SerializedSampleSet> GetSampleAssignments(CancellationToken cancellation);
        /// <summary>
        /// Blocks for up to timeout and returns whether the disconnect completed in that time.
        /// </summary>
        bool WaitForDisconnect(int timeout);
    }
}
