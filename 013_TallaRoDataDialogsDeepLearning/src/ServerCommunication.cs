/*
 * Keeps a NetMQ dealer-socket session open to a local training service on a BackgroundWorker
 * thread, and connects again in a loop until the worker is cancelled. Public request methods may
 * be called from any thread: they add an IRequest to a queue under a shared lock and await it. The
 * worker loop sends queued requests one at a time and waits for the single answer frame, sending
 * progress frames to ProcessProgress and error frames to ProcessError while it waits. Results and
 * notifications reach callers as events raised on the SynchronizationContext captured by Start,
 * mostly with a blocking Send. Start must run before any request can be answered, and Stop cancels
 * the loop and waits up to three seconds for it to exit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.DeepLearning.Communication.Debug;
using TallaRo.DeepLearning.Communication.Requests;
using Common;
using Locomotive.CommunicationProtocol;
using Locomotive.CommunicationProtocol.Extensions;
using NetMQ;
using NetMQ.Monitoring;
using NetMQ.Sockets;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// One instance owns at most one socket, monitor and monitor thread at a time; the worker
    /// thread creates and tears them down, while the monitor runs on its own thread.
    /// </summary>
    public class ServerCommunication : IServerCommunication, IDisposable
    {
        /// <summary>
        /// Guards status and the commands queue; TryGetStatus takes it with a 25 ms limit instead
        /// of blocking.
        /// </summary>
        private readonly object locker = new object();
        private ServerStatus status = ServerStatus.Unknown;
        /// <summary>
        /// First-in first-out queue of requests not yet sent: AddRequest appends, and the talk loop
        /// removes from index 0.
        /// </summary>
        private readonly List<IRequest> commands = new List<IRequest>();
        private readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Set when the worker loop ends by cancellation, letting Stop return before its 3 s limit.
        /// </summary>
        private readonly ManualResetEvent waitForWorker = new ManualResetEvent(false);
        /// <summary>
        /// Set by OnElementSolved and left set until ResetSolutionEvent, so WaitForSolution returns
        /// at once for an element solved before the wait began.
        /// </summary>
        private readonly ManualResetEvent solvingEventReset = new ManualResetEvent(false);
        /// <summary>
        /// Starts set, so a wait made before any session opens returns at once.
        /// </summary>
        private readonly ManualResetEvent disconnectWait = new ManualResetEvent(true);
        /// <summary>
        /// Waited on for up to 50 ms in each pass of the talk loop, which sets how often the queue
        /// is checked.
        /// </summary>
        private readonly ManualResetEvent messageWait = new ManualResetEvent(false);
        private Thread workerThread;
        private Thread monitorThread;
        /// <summary>
        /// Captured in Communicate from the worker argument; every Send and Post callback goes
        /// through it, so it must be set before any event fires.
        /// </summary>
        private SynchronizationContext context;

        private DealerSocket socket;
        private NetMQMonitor monitor;

        /// <summary>
        /// Set from the monitor thread by OnDisconnected and read by the talk loop at the start of
        /// each pass; Communicate clears it before each new session.
        /// </summary>
        private bool disconnected;

        private const int HelloWaitTime = 5;

        /// <summary>
        /// Connected, ElementSolved, ProgressReceived, AskForReplaceModelRequested,
        /// AdditionalPostTrainingDataReceived, ErrorOccurred and WelcomeMessageReceived are raised
        /// with the context's Send, which blocks the worker until handlers return.
        /// TrainingFinished, Disconnected and ServerStatusChanged use Post. The post-training
        /// events and PreviousResultReceived are invoked directly on the calling thread.
        /// </summary>
        public event Action<StatusChangedEventArgs> ServerStatusChanged;
        public event Action<ProgressReceivedEventArgs> ProgressReceived;
        public event Action<string> ErrorOccurred;
        public event Action<ServerAnswerEventArgs> PreviousResultReceived;
        public event Action<RequestEventArgs> AskForReplaceModelRequested;
        public event Action<ElementSolvedEventArgs> ElementSolved;
        public event Action<XmlNode> AdditionalPostTrainingDataReceived;
        public event Action<ObtainedModelInformation> PostTrainingModelInformationReceived;
        public event Action<CloseEventArgs> TrainingFinished;
        public event Action<bool> PostTrainingResolutionFinished;
        public event Action<WelcomeMessage> WelcomeMessageReceived;
        public event Action Disconnected;
        public event Action<bool> BeforePostTrainingDataSend;
        public event Action Connected;

        /// <summary>
        /// Names the path that ended a session. GratefullClose, ServerClosedConnection and
        /// NoAnswerTimeout come from TalkWithServer; MainLoopEnded, UnableToConnect and
        /// UnexpectedClose come from Communicate; ConnectionInitError comes from an exception in
        /// TryConnect.
        /// </summary>
        public enum DisconnectionReason
        {
            NoAnswerTimeout,
            MainLoopEnded,
            UnableToConnect,
            UnexpectedClose,
            ConnectionInitError,
            ServerClosedConnection,
            GratefullClose,
        }

        /// <summary>
        /// Static, so a change applies to every instance. It is compared with a stopwatch started
        /// when a request is sent: with 100, a request still unanswered 100 s after sending is
        /// dropped, even if progress frames kept arriving.
        /// </summary>
        public static int NoRequestAnswerTimeout = 100; // duration in seconds of max waiting time for answer from the service for request
        public static int LastReportTimeout = 300000; 
        public static int AsyncExecutionWaitTimeout = 120000;

        /// <summary>
        /// Set by ProcessError only when an error frame carries a non-empty message; nothing in
        /// this class sets it back to false.
        /// </summary>
        public bool AnyErrorOccured { get; set; }

        /// <summary>
        /// Set by DisconnectClient only when a session that had reached Online ends.
        /// </summary>
        public bool DisconnectionOccured{ get; set; }

        /// <summary>
        /// True for as long as Communicate runs, including the gaps between connection attempts.
        /// </summary>
        public bool IsWorking => worker != null && worker.IsBusy;

        public static int EditorProtocolVersion => 59;
        public int ServiceProtocolVersion { get; private set; }

        public string ServiceBranch { get; private set; }

        /// <summary>
        /// Checked at the start of each talk-loop pass and cleared when a session starts, so
        /// setting it before a session opens has no effect. It ends only the current session;
        /// Communicate then tries to connect again.
        /// </summary>
        public bool DisconnectRequested { get; set; }

        /// <summary>
        /// Reads take the lock. The setter compares outside the lock, then stores the value inside
        /// it and posts ServerStatusChanged only when the value changes, so repeated ClearStatus
        /// calls raise a single Offline notification.
        /// </summary>
        public ServerStatus Status
        {
            get
            {
                lock (locker)
                {
                    return status;
                }
            }
            private set
            {
                if (value != status)
                {
                    lock (locker)
                    {
                        status = value;
                        if (ServerStatusChanged != null)
                            context.Post(ServerStatusChanged, new StatusChangedEventArgs(value));
                    }
                }
            }
        }

        /// <summary>
        /// Read for callers that must not block: it gives up after 25 ms if the lock is held and
        /// returns false, with readStatus left as Unknown.
        /// </summary>
        public bool TryGetStatus(out ServerStatus readStatus)
        {
            readStatus = ServerStatus.Unknown;
            if (!System.Threading.Monitor.TryEnter(locker, 25))
                return false;
            readStatus = status;
            System.Threading.Monitor.Exit(locker);
            return true;
        }

        /// <summary>
        /// While true, each connection attempt sleeps 100 ms and fails without opening a socket, so
        /// the worker keeps cycling through DisconnectClient without reaching the server.
        /// </summary>
        public bool SuppressConnecting { get; set; }

        /// <summary>
        /// Goes through the Status setter, so it notifies only when the status was not already
        /// Offline.
        /// </summary>
        public void ClearStatus()
        {
            Status = ServerStatus.Offline;
        }

        /// <summary>
        /// Runs one session until it disconnects or the worker is cancelled. Each outer pass checks
        /// the two disconnect flags and sends at most one queued request. The inner loop then reads
        /// frames in 50 ms slices until that request's answer arrives. With nothing sent, the first
        /// empty read ends the pass, so an idle session checks the queue about every 100 ms.
        /// </summary>
        private void TalkWithServer()
        {
            DisconnectRequested = false;
            while (!worker.CancellationPending)
            {
                if (DisconnectRequested)
                {
                    DisconnectClient(DisconnectionReason.GratefullClose);
                    return;
                }

                if (disconnected)
                {
                    DisconnectClient(DisconnectionReason.ServerClosedConnection);
                    return;
                }

                IRequest request = null;
                // The request is taken out under the lock so that AddRequest calls on other
                // threads cannot interleave with it; only one request is in flight per pass.
                if (messageWait.WaitOne(50) || commands.Count > 0)
                {
                    lock (locker)
                    {
                        request = commands[0];
                        commands.RemoveAt(0);
                    }

                    socket.Send(request as BaseProtoRequest);
                }

                // The answer timeout counts from here and is not restarted by progress or error
                // frames received while waiting.
                var sw = System.Diagnostics.Stopwatch.StartNew();
                while (!worker.CancellationPending)
                {
                    if (request != null && sw.Elapsed.TotalSeconds > NoRequestAnswerTimeout)
                    {
                        (request as BaseProtoRequest)?.Drop();
                        DisconnectClient(DisconnectionReason.NoAnswerTimeout);
                        return;
                    }

                    // No frame within 50 ms: with nothing sent, the pass ends; for a cancelled
                    // request, waiting stops so the next request can go; otherwise waiting goes on
                    // until the timeout above.
                    if (!socket.TryReceiveFrameBytes(TimeSpan.FromMilliseconds(50), out var received))
                    {
                        if (request == null)
                            break;

                        if (request.IsCancelled)
                            break;
                        continue;
                    }

                    // This parse only feeds the debug record; a failure here is ignored and the
                    // frame is still classified below.
                    try
                    {
                        var message = new ServerMessage();
                        message.DeserializeFromBytes(received);
                        DebugMonitor.RecordEvent(message);
                    }
                    catch
                    {

                    }

                    // Any frame kind other than progress or error counts as the answer; one that
                    // arrives with no request in flight is discarded.
                    if (IsAnswerMessage(received, out bool isError))
                    {
                        if (request == null)
                            break;

                        // The request parses its own answer; break then returns to the outer loop
                        // so the next queued request can be sent.
                        request.ProcessAnswer(received);
                        break;
                    }

                    // Progress and error frames leave the current request still waiting.
                    if (isError)
                    {
                        ProcessError(received);
                    }
                    else
                    {
                        ProcessProgress(received);
                    }
                }
            }
        }

        /// <summary>
        /// Turns a progress frame into events. A finished frame first raises
        /// AskForReplaceModelRequested, whose Send blocks until handlers return, then posts
        /// TrainingFinished and returns. The iteration, batch and finalization parts are checked
        /// independently, and each one present produces its own ProgressReceived call.
        /// </summary>
        private void ProcessProgress(byte[] bytes)
        {
            ServerMessage serverMessage = new ServerMessage();
            serverMessage.DeserializeFromBytes(bytes);

            if (serverMessage.ProgressTrainFinished != null)
            {
                var args = new RequestEventArgs();
                OnAskForReplaceModelRequested(args);
                var closeEventArgs = new CloseEventArgs(true, true);
                OnTrainingFinished(closeEventArgs);
                return;
            }

            // Example: iteration 4 of 20 gives Step 4/20, with the training and validation metrics
            // attached.
            var iteration = serverMessage.ProgressTrainIteration;
            if (iteration != null)
            {
                var stageProgress = new ProgressInfo(TrainingStages.Training, 1, 1);
                stageProgress.Step = new Advancement
                {
                    Total = (int)iteration.NumIterations,
                    Current = (int)iteration.Iteration
                };
                stageProgress.Training = iteration.TrainMetric;
                stageProgress.Validation = iteration.ValidationMetric;
                stageProgress.Type = AdvancementType.Iteration;
                OnProgressReceived(new ProgressReceivedEventArgs(stageProgress, false));
            }

            // Example: batch 3 of 50 in iteration 2 gives Step 3/50, CurrentIteration 2 and the
            // batch loss.
            var batch = serverMessage.ProgressTrainBatch;
            if (batch != null)
            {
                var stageProgress = new ProgressInfo(TrainingStages.Training, 1, 1);
                stageProgress.Step = new Advancement
                {
                    Total = (int)batch.NumBatchesPerIteration,
                    Current = (int)batch.Batch
                };
                stageProgress.CurrentIteration = (int)batch.Iteration;
                stageProgress.Loss = batch.Loss;
                stageProgress.Type = AdvancementType.Batch;
                OnProgressReceived(new ProgressReceivedEventArgs(stageProgress, false));
            }

            // Finalization reports a percentage on a 0–100 step, so PercentDone 40 becomes 40/100;
            // it is tagged as an Iteration advancement.
            var finalization = serverMessage.ProgressTrainFinalization;
            if (finalization != null)
            {
                var stageProgress = new ProgressInfo(TrainingStages.Training, 1, 1);
                stageProgress.Step = new Advancement
                {
                    Total = 100,
                    Current = finalization.PercentDone
                };
                stageProgress.Type = AdvancementType.Iteration;
                OnProgressReceived(new ProgressReceivedEventArgs(stageProgress, false));
            }
        }

        /// <summary>
        /// When both fatal and domain messages are present, the domain one is reported because it
        /// is assigned second. A frame in which neither message is non-empty is ignored and does
        /// not set AnyErrorOccured.
        /// </summary>
        private void ProcessError(byte[] bytes)
        {
            ServerMessage message = new ServerMessage();
            message.DeserializeFromBytes(bytes);

            string error = "";
            if (!string.IsNullOrEmpty(message.FatalError?.ErrorMessage))
            {
                error = message.FatalError.ErrorMessage;
            }

            if (!string.IsNullOrEmpty(message.DomainError?.ErrorMessage))
            {
                error = message.DomainError.ErrorMessage;
            }

            if (string.IsNullOrEmpty(error))
                return;

            // The flag is set before ErrorOccurred is sent, so handlers already see it as true.
            AnyErrorOccured = true;
            OnErrorOccurred(error);
        }

        private void AssertNotInCommunicationThread()
        {
        }

        /// <summary>
        /// Worker body: each pass makes one connection attempt and, on success, runs a whole
        /// session; every path ends in DisconnectClient, so the next pass starts with the socket
        /// torn down. ok is false only while a pass is under way, so an exception in the middle of
        /// a pass reaches the finally block with ok false and is reported as UnexpectedClose.
        /// </summary>
        private void Communicate(object o, DoWorkEventArgs args)
        {
            // This is the context Start passed to RunWorkerAsync; it is null when Start got no
            // argument and the calling thread had no current context.
            context = (SynchronizationContext)args.Argument;
            bool ok = false;
            try
            {
                workerThread = Thread.CurrentThread;
                while (!worker.CancellationPending)
                {
                    ok = false;
                    if (TryConnect("tcp://127.0.0.1:31337"))
                    {
                        // disconnectWait is reset for each live session and set again by
                        // DisconnectClient when the session ends.
                        disconnectWait.Reset();
                        disconnected = false;
                        TalkWithServer();
                        // TalkWithServer may already have called DisconnectClient; this second
                        // call then only clears state again, because monitor is null and Status is
                        // no longer Online.
                        DisconnectClient(DisconnectionReason.MainLoopEnded);
                        ok = true;
                    }
                    else
                    {
                        // Also runs after a failed or suppressed attempt, tearing down any socket
                        // and monitor that TryConnect left open before the next attempt.
                        DisconnectClient(DisconnectionReason.UnableToConnect);
                        ok = true;
                    }
                }

                // Reached only when the loop exits by cancellation; when an exception escapes
                // instead, Stop waits its full 3 s.
                waitForWorker.Set();
            }
            catch (ThreadAbortException)
            {
                // Resetting the abort lets Communicate finish normally, with the work marked as
                // cancelled.
                args.Cancel = true;
                Thread.ResetAbort();
            }
            finally
            {
                if (!ok)
                    DisconnectClient(DisconnectionReason.UnexpectedClose);

                // Leaves Status Offline however the worker ends.
                ClearStatus();
            }
        }

        /// <summary>
        /// Ends the session: notifies the UI once if the status was Online, drops all queued
        /// requests, whose waits end as cancelled, then tears down the monitor and socket.
        /// </summary>
        private void DisconnectClient(DisconnectionReason reason)
        {
            if (Status == ServerStatus.Online)
            {
                DisconnectionOccured = true;
                context.Post(Disconnected);
            }

            ClearStatus();
            ClearRequests();
            disconnectWait.Set();
            // A null monitor means teardown has already happened, so later calls for the same
            // session stop here after clearing the status and the queue.
            if (monitor == null)
                return;
            monitor.Disconnected -= Monitor_Disconnected;
            monitor.Connected -= Monitor_Connected;
            try
            {
                monitor?.Dispose();
            }
            catch
            {
            }
            monitor = null;
            socket?.Dispose();
            // Waits for the monitor thread to end before NetMQ cleanup, so the next attempt starts
            // with no monitor thread still running.
            monitorThread.Join();
            // With block set to true, cleanup waits for NetMQ's sockets to close before returning.
            NetMQConfig.Cleanup(true);
        }

        /// <summary>
        /// Passes the given context, or the caller's current one, to Communicate as the worker
        /// argument, so events are raised on the starting thread when that thread has a
        /// SynchronizationContext.
        /// </summary>
        public void Start(SynchronizationContext newContext = null)
        {
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += Communicate;
            worker.RunWorkerAsync(newContext??SynchronizationContext.Current);
        }

        /// <summary>
        /// Cancellation is noticed between the loop's 50 ms reads, but teardown or a pending 5 s
        /// handshake can take longer; the 3 s wait only limits how long Stop blocks, and Stop may
        /// return while the worker is still running.
        /// </summary>
        public void Stop()
        {
            if (worker.IsBusy)
            {
                worker.CancelAsync();
                waitForWorker.WaitOne(3000);
            }
        }

        /// <summary>
        /// Used by TryConnect to check the type of the handshake reply.
        /// </summary>
        private ServerMessage.ServerMessageOneofOneofCase GetMessageType(byte[] bytes)
        {
            ServerMessage serverMessage = new ServerMessage();
            serverMessage.DeserializeFromBytes(bytes);
            return serverMessage.ServerMessageOneofCase;
        }

        /// <summary>
        /// Classifies a frame by its oneof case: the five progress cases and the two error cases
        /// are not answers, and every other case, including one with no field set, counts as an
        /// answer.
        /// </summary>
        private bool IsAnswerMessage(byte[] bytes, out bool isError)
        {
            ServerMessage serverMessage = new ServerMessage();
            serverMessage.DeserializeFromBytes(bytes);
            var messageType = serverMessage.ServerMessageOneofCase;
            var isAnswer = true;
            isError = false;

            switch (messageType)
            {
                case ServerMessage.ServerMessageOneofOneofCase.ProgressTrainInitialized:
                case ServerMessage.ServerMessageOneofOneofCase.ProgressTrainIteration:
                case ServerMessage.ServerMessageOneofOneofCase.ProgressTrainBatch:
                case ServerMessage.ServerMessageOneofOneofCase.ProgressTrainFinalization:
                case ServerMessage.ServerMessageOneofOneofCase.ProgressTrainFinished:
                    isAnswer = false;
                    break;
                case ServerMessage.ServerMessageOneofOneofCase.DomainError:
                case ServerMessage.ServerMessageOneofOneofCase.FatalError:
                    isAnswer = false;
                    isError = true;
                    break;
            }

            return isAnswer;
        }

        /// <summary>
        /// Opens the socket with 1 s TCP keepalive, starts the monitor on its own thread, and runs
        /// a handshake. A GetSupportedModelTypesRequest must be answered within 5 s by a reply of
        /// the same type that the request can process. Only then is Connected raised, Status set to
        /// Online and a GetInformationRequest queued. Failures return false and leave teardown to
        /// the caller's DisconnectClient.
        /// </summary>
        private bool TryConnect(string address)
        {
            try
            {
                if (SuppressConnecting)
                {
                    Thread.Sleep(100);
                    return false;
                }
                socket = new DealerSocket();
                socket.Options.TcpKeepalive = true;
                socket.Options.TcpKeepaliveIdle = TimeSpan.FromSeconds(1);
                socket.Options.TcpKeepaliveInterval = TimeSpan.FromSeconds(1);

                // Watches only connect and disconnect events; Monitor_Disconnected is what sets
                // the flag the talk loop checks.
                monitor = new NetMQMonitor(socket, "inproc://#monitor", SocketEvents.Disconnected | SocketEvents.Connected);
                monitor.Timeout = TimeSpan.FromMilliseconds(100);
                monitor.Disconnected += Monitor_Disconnected;
                monitor.Connected += Monitor_Connected;
                monitorThread = new Thread(() => monitor.Start());
                monitorThread.Start();
                socket.Connect(address);

                var getModelTypesRequest = new GetSupportedModelTypesRequest();
                socket.Send(getModelTypesRequest);

                // On timeout the monitor is stopped and its thread joined here; disposing the
                // socket and monitor is left to DisconnectClient.
                if (!socket.TryReceiveFrameBytes(TimeSpan.FromSeconds(5), out byte[] bytes))
                {
                    monitor.Disconnected -= Monitor_Disconnected;
                    monitor.Connected -= Monitor_Connected;
                    monitor.Stop();
                    monitorThread.Join();
                    ClearStatus();
                    return false;
                }

                if (GetMessageType(bytes) != ServerMessage.ServerMessageOneofOneofCase.GetSupportedModelTypes)
                {
                    DebugMonitor.RecordEvent($"Got invalid message type.");
                    return false;
                }

                try
                {
                    getModelTypesRequest.ProcessAnswer(bytes);
                }
                catch
                {
                    return false;
                }

                // Connected handlers run, through a blocking Send, before Status becomes Online.
                OnConnected();
                Status = ServerStatus.Online;

                // Queued rather than sent: the talk loop sends it ahead of any request added after
                // this point.
                AddRequest(new GetInformationRequest(this));

                return true;
            }
            catch
            {
                // The caller's later DisconnectClient call then finds the monitor null and only
                // clears state.
                DisconnectClient(DisconnectionReason.ConnectionInitError);
            }
            return false;
        }


        private void Monitor_Connected(object sender, NetMQMonitorSocketEventArgs e)
        {
            DebugMonitor.RecordEvent("Connected");
        }

        /// <summary>
        /// Runs on the monitor thread and only sets the flag; the worker ends the session on its
        /// next pass.
        /// </summary>
        private void Monitor_Disconnected(object sender, NetMQMonitorSocketEventArgs e)
        {
            DebugMonitor.RecordEvent("Disconnected");
            OnDisconnected();
        }

        /// <summary>
        /// Returns true when no session is live or the current session ends within timeout
        /// milliseconds.
        /// </summary>
        public bool WaitForDisconnect(int timeout)
        {
            return disconnectWait.WaitOne(timeout);
        }

        /// <summary>
        /// Releases only the context and the worker; Stop is what ends the communication loop.
        /// </summary>
        public void Dispose()
        {
            context = null;
            worker.Dispose();
        }

        /// <summary>
        /// Requests are sent in the order they were added, one at a time; a request added while
        /// disconnected is dropped by the next ClearRequests, which ends its wait as cancelled.
        /// </summary>
        public void AddRequest(IRequest request)
        {
            lock (locker)
            {
                commands.Add(request);
            }
        }

        /// <summary>
        /// Dropping under the lock means a request added at the same moment is either dropped here
        /// or stays queued for the next session.
        /// </summary>
        private void ClearRequests()
        {
            lock (locker)
            {
                foreach (var command in commands)
                    (command as BaseProtoRequest)?.Drop();
                commands.Clear();
            }
        }

        #region Server requests methods

        /// <summary>
        /// Every request method follows one pattern: queue the request, await its completion with
        /// the caller's token, then dispose it when the using scope ends, whether the await
        /// completed or threw. Requests run in queue order, so awaiting one before queuing the next
        /// keeps calls sequential.
        /// </summary>
        public async Task AddSamples(SerializedSampleSet samples, TrainingConfig config, CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var addRequest = new AddSamplesRequest(samples, config);
            AddRequest(addRequest);
            await addRequest.WaitForFinishAsync(cancellation);
        }

        public async Task AssignSamplesToSet(SerializedSampleSet samples, CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var assignRequest = new AssignSamplesToSetRequest(samples);
            AddRequest(assignRequest);
            await assignRequest.WaitForFinishAsync(cancellation);
        }

        public async Task SetModelTypeAndFlavour(TrainingConfig config, CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var selectModelAndFlavors = new SetModelTypeAndFlavourRequest(config);
            AddRequest(selectModelAndFlavors);
            await selectModelAndFlavors.WaitForFinishAsync(cancellation);
        }

        public async Task GetModelTypeAndFlavour(TrainingConfig config, CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var getModelAndFlavors = new GetModelFlavoursRequest(config);
            AddRequest(getModelAndFlavors);
            await getModelAndFlavors.WaitForFinishAsync(cancellation);
        }

        public async Task Train(CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var start = new TrainRequest();
            AddRequest(start);
            await start.WaitForFinishAsync(cancellation);
        }

        public async Task StopTrain(StopReason cancelReason, CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var stop = new StopTrainRequest(cancelReason);
            AddRequest(stop);
            await stop.WaitForFinishAsync(cancellation);
        }

        public async Task GetConfigSchema(CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var getSchema = new GetConfigSchemaRequest();
            AddRequest(getSchema);
            await getSchema.WaitForFinishAsync(cancellation);
        }

        public async Task Configure(object facade, bool isContinuation, CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var configure = new ConfigureRequest(facade, isContinuation);
            AddRequest(configure);
            await configure.WaitForFinishAsync(cancellation);
        }

        public async Task LoadModel(FileInfo file, CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var load = new LoadModelRequest(file);
            AddRequest(load);
            await load.WaitForFinishAsync(cancellation);
        }

        public async Task SaveModel(FileInfo file, CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var save = new SaveModelRequest(file);
            AddRequest(save);
            await save.WaitForFinishAsync(cancellation);
        }

        public async Task ClearModel(CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var clear = new ClearModelRequest();
            AddRequest(clear);
            await clear.WaitForFinishAsync(cancellation);
        }

        public async Task RemoveSamples(CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var clear = new RemoveSamplesRequest();
            AddRequest(clear);
            await clear.WaitForFinishAsync(cancellation);
        }

        /// <summary>
        /// The answer is read from the request's Result once its wait ends.
        /// </summary>
        public async Task<ObtainedModelInformation> GetConfig(CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var getConfig = new GetConfigRequest();
            AddRequest(getConfig);
            await getConfig.WaitForFinishAsync(cancellation);
            return getConfig.Result;
        }

        /// <summary>
        /// Unlike GetConfig, the caller supplies the ObtainedModelInformation as Result before the
        /// request is queued, and the method returns nothing.
        /// </summary>
        public async Task GetTrainStats(ObtainedModelInformation model, CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var getStats = new GetTrainStatsRequest();
            getStats.Result = model;
            AddRequest(getStats);
            await getStats.WaitForFinishAsync(cancellation);
        }

        public async Task GetPostprocessingParamsSchema(CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var getPostProcessing = new GetPostprocessingParamsSchemaRequest();
            AddRequest(getPostProcessing);
            await getPostProcessing.WaitForFinishAsync(cancellation);
        }

        public async Task GetPostprocessingParams(PostProcessingConfig postProcessing, CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var getPostProcessing = new GetPostprocessingParamsRequest(postProcessing);
            AddRequest(getPostProcessing);
            await getPostProcessing.WaitForFinishAsync(cancellation);
        }

        public async Task ExportWeaverModel(FileInfo path, CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var exportRequest = new ExportWeaverModelRequest(path);
            AddRequest(exportRequest);
            await exportRequest.WaitForFinishAsync(cancellation);
        }

        public async Task InferRaw(InferRawRequestParameters request, CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var infer = new InferRawRequest(request);
            AddRequest(infer);
            await infer.WaitForFinishAsync(cancellation);
        }

        public async Task InferAndGrade(System.Uri fileUrl, SerializedSample sample, CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var infer = new InferAndGradeRequest(fileUrl, sample);
            AddRequest(infer);
            await infer.WaitForFinishAsync(cancellation);
        }

        public async Task SendQuitMessage()
        {
            AssertNotInCommunicationThread();
            await Task.FromResult(0);
        }

        public async Task AutoAssignSamples(int count, CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var addRequest = new AutoAssignSamplesRequest(count);
            AddRequest(addRequest);
            await addRequest.WaitForFinishAsync(cancellation);
        }

        public async Task<SerializedSampleSet> GetSampleAssignments(CancellationToken cancellation)
        {
            AssertNotInCommunicationThread();
            using var addRequest = new GetSampleAssignmentsRequest();
            AddRequest(addRequest);
            await addRequest.WaitForFinishAsync(cancellation);
            // As with GetConfig, the value comes from the request's Result once its wait ends.
            return addRequest.Result;
        }

        public void SendPostTrainingDataStore(Dictionary<string, string> data)
        {
            AssertNotInCommunicationThread();
        }

        #endregion

        #region Client callback methods

        /// <summary>
        /// Send blocks the worker until Connected handlers finish, so TryConnect completes the
        /// handshake only after they return.
        /// </summary>
        private void OnConnected()
        {
            context.Send(Connected);
        }

        /// <summary>
        /// The event is set before handlers run, so a thread in WaitForSolution is released even
        /// while ElementSolved handlers are still running on the context.
        /// </summary>
        public void OnElementSolved(ElementSolvedEventArgs elementSolvedEventArgs)
        {
            solvingEventReset.Set();
            context.Send(ElementSolved, elementSolvedEventArgs);
        }

        public void OnProgressReceived(ProgressReceivedEventArgs progressReceivedEventArgs)
        {
            context.Send(ProgressReceived, progressReceivedEventArgs);
        }

        /// <summary>
        /// Posted rather than sent, so the worker does not wait for TrainingFinished handlers.
        /// </summary>
        public void OnTrainingFinished(CloseEventArgs closeEventArgs)
        {
            context.Post(TrainingFinished, closeEventArgs);
        }

        /// <summary>
        /// Invoked directly on the calling thread, not through the context; the same holds for
        /// OnBeforePostTrainingDataSend, OnPostTrainingModelInformationReceived and
        /// OnPreviousResultReceived.
        /// </summary>
        public void OnPostTrainingResolutionFinished(bool terminatedByUser)
        {
            PostTrainingResolutionFinished?.Invoke(terminatedByUser);
        }

        public void OnBeforePostTrainingDataSend(bool terminated)
        {
            BeforePostTrainingDataSend?.Invoke(terminated);
        }

        private void OnAskForReplaceModelRequested(RequestEventArgs args)
        {
            context.Send(AskForReplaceModelRequested, args);
        }

        public void OnAdditionalPostTrainingDataReceived(XmlNode node)
        {
            context.Send(AdditionalPostTrainingDataReceived, node);
        }

        public void OnErrorOccurred(string errorMessage)
        {
            context.Send(ErrorOccurred, errorMessage);
        }

        public void OnWelcomeDataReceived(WelcomeMessage message)
        {
            context.Send(WelcomeMessageReceived, message);
        }

        public void OnPostTrainingModelInformationReceived(ObtainedModelInformation data)
        {
            PostTrainingModelInformationReceived?.Invoke(data);
        }

        /// <summary>
        /// Wraps the model in ServerAnswerEventArgs.Data before invoking the event.
        /// </summary>
        public void OnPreviousResultReceived(ObtainedModelInformation data)
        {
            var eventArgs = new ServerAnswerEventArgs();
            eventArgs.Data = data;
            PreviousResultReceived?.Invoke(eventArgs);
        }

        /// <summary>
        /// Called from Monitor_Disconnected on the monitor thread.
        /// </summary>
        private void OnDisconnected()
        {
            disconnected = true;
        }

        #endregion

        /// <summary>
        /// Waits up to timeout milliseconds for OnElementSolved; returns true at once if an element
        /// was solved since the last ResetSolutionEvent.
        /// </summary>
        public bool WaitForSolution(int timeout)
        {
            return solvingEventReset.WaitOne(timeout);
        }

        /// <summary>
        /// Call before starting the work whose solution will be awaited, so an earlier solve does
        /// not satisfy the next wait.
        /// </summary>
        public void ResetSolutionEvent()
        {
            solvingEventReset.Reset();
        }
    }
}
