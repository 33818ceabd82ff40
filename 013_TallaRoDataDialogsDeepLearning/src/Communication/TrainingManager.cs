/*
 * Runs the long server jobs on worker threads: training, solving elements, reading a stored
 * model's information, and automatically assigning samples to sets. Each job makes a new
 * cancellation source. The server's error and disconnect events cancel that source. Training is
 * fire-and-forget: it reports through callbacks sent over the SynchronizationContext given to
 * SetContext, so SetContext must be called first. The other three jobs block their caller on a
 * reset event until the worker signals. Training ends its polling loop when the server raises
 * TrainingFinished, and its watchdog stopwatch is restarted by every progress report.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.DeepLearning.Communication.Requests;
using BravaRex;
using BravaRexKit;

namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{
    /// <summary>
    /// Manager for communication between ServiceHost and Dialog
    /// </summary>
    internal class TrainingManager : IDisposable
    {
        /// <summary>
        /// Every job talks to the server through this object. Its events are subscribed once, in
        /// the constructor.
        /// </summary>
        private readonly IServerCommunication server;

        public class SolveRequest
        {
            public List<TrainingElement> ElementsToSolve { get; set; }
            public TrainingConfig Config { get; set; }
            /// <summary>
            /// Receives the percentage of elements solved so far.
            /// </summary>
            public IProgress<int> Progress { get; set; }
        }

        public class InformationRequestData
        {
            public TrainingConfig Config { get; set; }
        }

        public class AutoAssignRequestParameters
        {
            /// <summary>
            /// Filled by AutoAssignThread with the elements whose set the server changed. The
            /// caller reads it after AutoAssignSets returns.
            /// </summary>
            public List<Tuple<TrainingElement, TypeOfSet>> Mapping { get; set; } = new List<Tuple<TrainingElement, TypeOfSet>>();
            public SerializedSampleSet SamplesSet { get; set; }
            public TrainingConfig Config { get; set; }
        }

        /// <summary>
        /// Raised over the context for each inferred element. The flag is true for the pass that
        /// follows training and false for SolveElements.
        /// </summary>
        public event Action<ElementSolvedEventArgs> ElementSolved;


        /// <summary>
        /// Each event pairs with one blocking call: SolveElements, AutoAssignSets and
        /// GetModelInformation, in that order. The worker sets it, and the waiting caller is
        /// released.
        /// </summary>
        private ManualResetEventSlim elementsSolved = new ManualResetEventSlim();
        private ManualResetEventSlim elementsAssigned = new ManualResetEventSlim();
        private ManualResetEventSlim informationReceived = new ManualResetEventSlim();


        // Private
        private Thread thread;

        /// <summary>
        /// stopRequested and cancelReason are written by StopTraining and read by the training
        /// loop. trainingFinished is set from the server's TrainingFinished event.
        /// </summary>
        private bool stopRequested;
        private StopReason cancelReason;
        private bool trainingFinished;
        // The thread of a training ends at its first await, so this tells that a training runs.
        private bool trainingRunning;

        public Action DeployModel;
        public Action InitModel;
        /// <summary>
        /// Called when samples should obtain set assignment. Returns an initialized object (reference type) with set mode samples
        /// </summary>
        public Action<SerializedSampleSet> SamplesRequested;

        public Action<ProgressReceivedEventArgs> ProgressReceived;
        public Action<CloseEventArgs> TrainingFinished;
        public Action TrainingStarted;
        /// <summary>
        /// Called without a null check, so it must be assigned before training reaches the export
        /// step. Otherwise the training ends in the error path.
        /// </summary>
        public GetExportedPaths ExportPathRequested;
        
        /// <summary>
        /// Stays null until the first training reaches its polling loop, which is why the progress
        /// handler uses a null-conditional restart.
        /// </summary>
        private Stopwatch LastProgressReceived = null;

        /// <summary>
        /// Needed by every context.Send in the workers. Send blocks the worker until the callback
        /// has returned.
        /// </summary>
        private SynchronizationContext context;
        /// <summary>
        /// Each job replaces this, so the error and disconnect handlers cancel only the job that
        /// started most recently.
        /// </summary>
        private CancellationTokenSource cancelationSource;


        public Action<TrainingElement> InferenceFinished;

        /// <summary>
        /// The handler is expected to fill args.Reference, which is then sent to the server as the
        /// postprocessing parameters.
        /// </summary>
        public EventHandler<RefEventArgs<PostProcessingConfig>> PostProcessingConfiguration;

        public TrainingManager(IServerCommunication server)
        {
            this.server = server;
            server.ProgressReceived += e => ServerOnProgressReceived(e);
            server.TrainingFinished += OnTrainingFinished;
            server.ErrorOccurred += OnErrorOccurred;
            server.Disconnected += OnDisconnected;
        }

        /// <summary>
        /// Only joins the last worker thread. That thread ends at its first await, so this does not
        /// wait for the job itself to finish.
        /// </summary>
        public void Dispose()
        {
            thread?.Join();
        }

        private async void PerformTraining(object data)
        {            
            bool errorOccurred = false;
            bool aborted = false;
            bool modelSaved = false;

            // A fresh source means that a cancellation left over from an earlier job does not
            // affect this one.
            cancelationSource = new CancellationTokenSource();
            CancellationToken token = cancelationSource.Token;

            // Created outside the try so that the finally block can dispose every ROI, even when a
            // step fails.
            var samples = new SerializedSampleSet();
            try
            {
                // Clears error flags left from a previous run. Otherwise the polling loop would
                // see them and quit at once.
                ResetServer();
                trainingFinished = false;

                var parameters = data as TrainingParameters;
                var config = parameters.Config;
                               
                // Remove previous samples
                await server.RemoveSamples(token);
                // Set "fresh" model
                await server.ClearModel(token);

                await server.GetModelTypeAndFlavour(config, token); ;

                // InitModel runs on the context thread between reading and setting the model type
                // and flavour. Send waits for it to return.
                context.Send(s => InitModel?.Invoke(), null);

                await server.SetModelTypeAndFlavour(config, token); ;                

                // A continuation loads the saved training state before configuration, and
                // Configure is told about the continuation too.
                if (parameters.IsContinuation)
                {
                    await server.LoadModel(parameters.TrainingStateToContinue, token);
                }

                // Configuration
                var facade = config.GetPropertiesFacade();
                await server.GetConfigSchema(token);               
                await server.Configure(facade, parameters.IsContinuation, token);

                context.Send(s => DeployModel?.Invoke(), null);
                // Resources
                SamplesRequested?.Invoke(samples);

                await server.AddSamples(samples, config, token);
                await server.AssignSamplesToSet(samples, token);
                
                // TrainingStarted is raised only after the Train request has returned.
                await server.Train(token);

                context.Send(s => TrainingStarted?.Invoke(), null);

                // Starts the watchdog here. Every progress report restarts it.
                LastProgressReceived = Stopwatch.StartNew();

                // Polls every 50 ms. The loop leaves when the server reports that training is
                // finished, when an error or disconnect flag is set (this returns with
                // errorOccurred), on an Abort stop, or when the watchdog runs out.
                while(!trainingFinished)
                {
                    if(server.AnyErrorOccured || server.DisconnectionOccured)
                    {
                        errorOccurred = true;
                        return;
                    }

                    if(stopRequested)
                    {
                        // Cleared first so that StopTrain is sent only once per request. A stop
                        // with a reason other than Abort keeps the loop waiting for the server's
                        // finished event, and the model is still exported and saved afterwards.
                        stopRequested = false;
                        await server.StopTrain(cancelReason, token);
                        if(cancelReason == StopReason.Abort)
                        {
                            aborted = true;
                            break;
                        }
                    }

                    Thread.Sleep(50);

                    // Throwing sends the training to the catch block, which marks it as an error
                    // and requests a disconnect.
                    if (LastProgressReceived.ElapsedMilliseconds > ServerCommunication.LastReportTimeout)
                    {
                        throw new Exception("No answer from server.");
                    }
                }

                // An abort skips postprocessing, export and saving, so modelSaved stays false.
                if (aborted)
                {
                    return;
                }

                await server.GetPostprocessingParamsSchema(token);
                config.BeforeSolutionAfterTraining();

                var args = new RefEventArgs<PostProcessingConfig>();
                PostProcessingConfiguration?.Invoke(this, args);
                await server.GetPostprocessingParams(args.Reference, token);

                FileInfo previousModelState;
                FileInfo modelExportLocation;
                // Both paths come from the caller. The model is exported to the first and saved to
                // the second.
                ExportPathRequested(out modelExportLocation, out previousModelState);

                // Inference on training
                await server.ExportWeaverModel(modelExportLocation, token);

                for (int i = 0; i < samples.Count; ++i)
                {
                    // A stop requested after training has finished only cuts this inference pass
                    // short. The model is still saved below.
                    if(stopRequested)
                    {
                        break;
                    }

                    var sample = samples[i];
                    var inferRawParams = new InferRawRequestParameters(sample.Element, config);
                    await server.InferRaw(inferRawParams, token);

                    var solvingArgs = new ElementSolvedEventArgs(sample.Element, inferRawParams.Heatmaps, true);
                    context.Send(s => ElementSolved?.Invoke(solvingArgs), null);
                    // Current runs from 0 to Count-1, so with 20 samples the last report is 19 of
                    // 20. Going through the server also restarts the watchdog.
                    server.OnProgressReceived(new ProgressReceivedEventArgs(
                           new ProgressInfo(TrainingStages.TrainingClassification, currentPhase: 1, totalPhases: 1)
                           { Step = new Advancement { Current = i, Total = samples.Count } }, false));
                }

                await server.SaveModel(previousModelState, token);
                var info = await server.GetConfig(token);

                // Train stats
                await server.GetTrainStats(info, token);
                server.OnPostTrainingModelInformationReceived(info);

                config.PostTrainingSolutionFinished();
                // Set only after every step has succeeded. An early return or an exception leaves
                // it false.
                modelSaved = true;

            }
            catch (Exception e)
            {
                errorOccurred = true;
                // Raises the error only if the server has not already reported one, so the
                // handlers do not get the same failure twice.
                if (!server.AnyErrorOccured)
                {
                    server.OnErrorOccurred(e.Message);
                }
                server.DisconnectRequested = true;
            }                        
            finally
            {
                // Cleared on every exit, including the early returns, so that a new training may
                // start.
                trainingRunning = false;
                foreach (var sample in samples)
                {
                    sample.Roi.Dispose();
                }

                // The reason is whatever StopTraining last set, or None.
                CloseEventArgs closeArgs = new CloseEventArgs(errorOccurred, modelSaved);
                closeArgs.Reason = cancelReason;
                context.Send(s => TrainingFinished?.Invoke(closeArgs), null);
            }
        }

        /// <summary>
        /// Also clears any stop request made before the job started, so such a request is dropped.
        /// </summary>
        private void ResetServer()
        {
            server.AnyErrorOccured = false;
            server.DisconnectionOccured = false;
            cancelReason = StopReason.None;
            stopRequested = false;
        }

        public void StartTraining(TrainingConfig config)
        {
            var parameters = new TrainingParameters();
            parameters.Config = config;
            StartTrainingBase(parameters);            
        }

        public void ContinueTraining(TrainingConfig config, FileInfo previousStatePath)
        {
            var parameters = new TrainingParameters();
            parameters.Config = config;
            parameters.TrainingStateToContinue = previousStatePath;
            StartTrainingBase(parameters);
        }

        /// <summary>
        /// Only one worker thread runs at a time. Training, solving, information and auto-assign
        /// all share the single thread field; a training does not start while another runs.
        /// </summary>
        private void StartTrainingBase(TrainingParameters parameters)
        {
            // trainingRunning is set before the thread starts, so a second call made right away is
            // refused as well.
            if (trainingRunning || (thread != null && thread.IsAlive))
            {
                throw new Exception("Unable to start next training if previous is not finished.");
            }

            trainingRunning = true;
            thread = new Thread(PerformTraining);
            thread.Start(parameters);
        }

        /// <summary>
        /// Only sets flags. The training loop acts on them at its next poll, within about 50 ms, or
        /// before the next inference sample. Abort skips saving, and any other reason waits for the
        /// server to finish.
        /// </summary>
        public void StopTraining(StopReason reason)
        {
            stopRequested = true;
            cancelReason = reason;
        }

        internal void SetContext(SynchronizationContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Loads the stored model, then infers each element in turn and reports progress as a
        /// percentage. With 3 elements the reports are 33, 66 and 100. The first failure, including
        /// a cancellation caused by a server error, stops the remaining elements.
        /// </summary>
        internal async void SolveElementsThread(object rawRequest)
        {
            var request = (SolveRequest)rawRequest;

            cancelationSource = new CancellationTokenSource();
            CancellationToken token = cancelationSource.Token;

            try
            {
                ResetServer();

                await server.LoadModel(request.Config.VersionedServiceStateFile, token);

                int i = 0;
                // A float, so the division below is not integer division, which would report 0
                // until the last element.
                float elementsCount = request.ElementsToSolve.Count;
                foreach (var element in request.ElementsToSolve)
                {
                    var parameters = new InferRawRequestParameters(element, request.Config);
                    await server.InferRaw(parameters, token);

                    var solvingArgs = new ElementSolvedEventArgs(element, parameters.Heatmaps, false);
                    context.Send(s => ElementSolved?.Invoke(solvingArgs), null);

                    i++;
                    request.Progress?.Report((int)((i / elementsCount) * 100));
                }
            }
            catch (Exception e)
            {
                server.OnErrorOccurred(e.Message);
            }
            // Outside the try, so the waiting caller is released on success and on failure alike.
            elementsSolved.Set();           
        }

        /// <summary>
        /// Blocks the calling thread until the worker has solved every element or has failed.
        /// </summary>
        internal void SolveElements(SolveRequest request)
        {
            if (thread != null && thread.IsAlive)
            {
                throw new Exception("Unable to start next training if previous is not finished.");
            }

            elementsSolved.Reset();
            thread = new Thread(SolveElementsThread);
            thread.Start(request);
            elementsSolved.Wait();
        }

        /// <summary>
        /// Loads the stored model, reads its configuration and training statistics, and hands them
        /// to the server's previous-result event.
        /// </summary>
        internal async void GetModelInformationThread(object rawRequest)
        {
            var request = (InformationRequestData)rawRequest;
            cancelationSource = new CancellationTokenSource();
            CancellationToken token = cancelationSource.Token;

            try
            {
                await server.LoadModel(request.Config.VersionedServiceStateFile, token);
                var information = await server.GetConfig(token);
                // Train stats
                await server.GetTrainStats(information, token);
                server.OnPreviousResultReceived(information);              
            }
            catch(Exception e)
            {
                server.OnErrorOccurred(e.Message);
            }
            informationReceived.Set();
        }

        /// <summary>
        /// Blocks until the worker has delivered the information or has reported an error.
        /// </summary>
        internal void GetModelInformation(InformationRequestData request)
        {
            if (thread != null && thread.IsAlive)
            {
                throw new Exception("Unable to start next training if previous is not finished.");
            }

            informationReceived.Reset();
            thread = new Thread(GetModelInformationThread);
            thread.Start(request);
            informationReceived.Wait();
        }

        /// <summary>
        /// Uploads the samples and lets the server assign sets in batches. It then records in
        /// Mapping each sample whose returned set differs from its current one.
        /// </summary>
        internal async void AutoAssignThread(object rawRequest)
        {
            var parameters = (AutoAssignRequestParameters)rawRequest;

            cancelationSource = new CancellationTokenSource();
            CancellationToken token = cancelationSource.Token;

            var config = parameters.Config;
            try
            {
                ResetServer();

                await server.RemoveSamples(token);
                await server.SetModelTypeAndFlavour(config, token);

                var samplesToAnnotate = parameters.SamplesSet;
                await server.AddSamples(samplesToAnnotate, config, token);

                int allSamplesCount = samplesToAnnotate.Count;
                int uniqueClassesCount = parameters.SamplesSet.Classes.Distinct().Count();

                // Determine number of samples for training in one batch.
                int batchTotalSize = (int)Math.Min(10, Math.Max(1, Math.Ceiling(allSamplesCount / Math.Sqrt(allSamplesCount * 2))));

                if (batchTotalSize == 0)
                {
                    batchTotalSize = 1;
                }
                if(uniqueClassesCount > 1)
                {
                    // Rounds up to a multiple of the class count. With a size of 5 and 3 classes
                    // the size becomes 6, and with 10 and 4 classes it becomes 12, above the cap
                    // of 10.
                    batchTotalSize = (int)Math.Ceiling(batchTotalSize / (double)uniqueClassesCount) * uniqueClassesCount;
                }
                // Keeps the batch below the sample count. With a single sample the batch is 0.
                batchTotalSize = Math.Min(samplesToAnnotate.Count - 1, batchTotalSize);

                await server.AutoAssignSamples(batchTotalSize, token);

                // Bach training reassigns training_set to some "Unassigned" samples.
                var reassignedSamples = await server.GetSampleAssignments(token);

                var samplesByName = samplesToAnnotate.ToDictionary(s => s.Id, v => v);
                var decodedSamplesByName = samplesToAnnotate.ToDictionary(s => HttpUtility.UrlDecode(new Uri(s.Image.FullName).AbsoluteUri.ToString()), v => v);


                foreach (var sample in reassignedSamples)
                {
                    bool foundWithGoodId = false;
                    SerializedSample serializedSample;
                    // If samples were given to service with non url encoded names, they are returned with decoded names
                    if (samplesByName.TryGetValue(sample.Id, out serializedSample))
                    {
                        foundWithGoodId = true;
                        // Only a changed set goes into Mapping. Samples that keep their set are
                        // not listed.
                        if(serializedSample.Element.TypeOfSet != sample.Set)
                        {
                            parameters.Mapping.Add(new Tuple<TrainingElement, TypeOfSet>(serializedSample.Element, sample.Set));
                        }
                    }
                    // If samples were given to service with url encoded names coded names, they are returned escaped.
                    if(!foundWithGoodId)
                    {
                        var decodedSampleId = HttpUtility.UrlDecode(sample.Id);
                        if(decodedSamplesByName.TryGetValue(decodedSampleId, out serializedSample) && serializedSample.Element.TypeOfSet != sample.Set)
                        {
                            parameters.Mapping.Add(new Tuple<TrainingElement, TypeOfSet>(serializedSample.Element, sample.Set));
                        }
                    }
                }
            }
            catch(Exception e)
            {
                if(!server.AnyErrorOccured)
                {
                    server.OnErrorOccurred(e.Message);
                }
            }
            // Outside the try, so AutoAssignSets always returns.
            elementsAssigned.Set();
        }

        /// <summary>
        /// Blocks until the worker has filled parameters.Mapping or has reported an error.
        /// </summary>
        internal void AutoAssignSets(AutoAssignRequestParameters parameters)
        {
            if (thread != null && thread.IsAlive)
            {
                throw new Exception("Unable to auto assign sets if previous task is not finished.");
            }

            elementsAssigned.Reset();
            thread = new Thread(AutoAssignThread);
            thread.Start(parameters);
            elementsAssigned.Wait();
        }

        private void ServerOnProgressReceived(ProgressReceivedEventArgs obj)
        {           
            // This handler is also reached outside training, and the first reports of a training
            // may come before PerformTraining starts the timer.
            LastProgressReceived?.Restart();
            ProgressReceived?.Invoke(obj);
        }

        /// <summary>
        /// Ends the training loop at its next poll.
        /// </summary>
        private void OnTrainingFinished(CloseEventArgs obj)
        {
            trainingFinished = true;
        }

        private void OnErrorOccurred(string obj)
        {
            // Cancels the current job's token, so its pending server calls end with an exception.
            cancelationSource?.Cancel();
        }

        private void OnDisconnected()
        {
            cancelationSource?.Cancel();
        }
    }
}
