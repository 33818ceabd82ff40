using ZENLEVIO.Common;
using ZENLEVIO.Common.Source;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using WelreVio.RemoteExecutor;

namespace WelreVio
{
    internal class RemoteControl : DataProvider, IDisposable
    {
        #region Properties

        public string Password { get; set; }

        #endregion

        #region Variables

        private readonly Dictionary<int, BaseCommand> _commands = new Dictionary<int, BaseCommand>();

        private readonly DeviceFinder _deviceFinder;
        private readonly TcpCommunication _tcpServer;

        private bool _clientLoggedProperly;

        #endregion

        #region Methods

        public RemoteControl(
            ProgramControl startProgramDelegate, 
            ProgramControl iterateProgramDelegate, 
            ProgramControl stopProgramDelegate, 
            GetConsoleLog consoleLogDelegate, 
            LoadProgram loadProgramDelegate) 
            : base(startProgramDelegate, iterateProgramDelegate, stopProgramDelegate, consoleLogDelegate, loadProgramDelegate)
        {
            _clientLoggedProperly = false;

            _deviceFinder = new DeviceFinder(this);
            
            _tcpServer = new TcpCommunication();
            _tcpServer.TcpDataReceived += TcpServerOnTcpDataReceived;
            _tcpServer.TcpConnectionAccepted += TcpConnectionAccepted;
            _tcpServer.TcpConnectedClientChanged += TcpServerOnTcpConnectedClientChanged;

            RegisterCommands();
        }

        public void StartRemoteControl()
        {
            _deviceFinder.StartListening();
            _tcpServer.StartServer();
        }

        public void StopRemoteControl()
        {
            _deviceFinder.StopListening();
            _tcpServer.StopServer();
        }

        public override void SendData(byte[] data)
        {
            _tcpServer.SendData(data);
        }

        private void RegisterCommands()
        {
            BaseCommand[] commands =
            {
                new ScreenshotCommand(this),
                new BasicProgramControlCommand(this),
                new LogCommand(this),
                new ProgramInfoCommand(this),
                new ProgramManagerCommand(this),
                new FileCommands(this),
            };

            foreach (var command in commands)
            {
                foreach (int supCmd in command.SupportedCommands())
                {
                    _commands[supCmd] = command;
                }
            }
        }

        #region Events
        private void TcpServerOnTcpConnectedClientChanged(bool connected, string clientAddress)
        {
            IsClientConnected = connected;
            ClientAddress = clientAddress;
        }
        private void TcpConnectionAccepted()
        {
            _clientLoggedProperly = false;
        }

        private void NewClientLogging(int commandId, Deserializer reader)
        {
            switch (commandId)
            {
                case 21://check password
                case 23:
                    if (commandId == 23)
                    {
                        bool status = !string.IsNullOrEmpty(Password);
                        var data = Serializer.Serialize(new List<object>
                        {
                            24, 
                            status, 
                            ExecutorVersion
                        });

                        _tcpServer.SendData(data);
                        return;
                    }
                    if (commandId == 21)
                    {
                        string clientPassword = reader.ReadString();
                        if (clientPassword == Password)
                        {
                            _clientLoggedProperly = true;
                        }

                        var data = Serializer.Serialize(new List<object>
                        {
                            22, 
                            _clientLoggedProperly
                        });

                        _tcpServer.SendData(data);

                        if (!_clientLoggedProperly)
                        {
                            _tcpServer.CloseCurrentConnection();
                        }
                        else
                        {
                            _commands[7].Invoke(7, null);
                        }
                    }
                    return;        
            }

            _tcpServer.CloseCurrentConnection();
        }
        private void TcpServerOnTcpDataReceived(object sender, DataEventArgs tcpDataEventArgs)
        {
            Deserializer reader = new Deserializer(tcpDataEventArgs.Data, 0);

            if (tcpDataEventArgs.Data.Length >= 4)
            {
                int commandId = reader.ReadInt32();
                if (!_clientLoggedProperly)
                {
                    NewClientLogging(commandId, reader);
                    return;
                }

                if (_commands.ContainsKey(commandId))
                {
                    _commands[commandId].Invoke(commandId, reader);
                }
            }
        }

        public void Dispose()
        {
            _tcpServer.Dispose();
        }
        #endregion

        #region Classes


        private delegate void TcpDataReceivedEventHandler(object sender, DataEventArgs e);
        private delegate void TcpConnectionAcceptedEventHandler();
        private delegate void TcpConnectedClientChangedEventHandler(bool connected, string address);

        private sealed class TcpCommunication : IDisposable
        {
            private const int TcpIpPort = 6342;
            // a message holds at most one whole file (deployed program or uploaded file): 1 GB is above any of them, and below what one array can hold
            private const int MaxMessageSize = 1 << 30;
            private Thread _serverThread;
            private TcpListener _listener;
            private TcpClient _client;
            private NetworkStream _stream;
            private static readonly ManualResetEvent TcpClientConnected = new ManualResetEvent(false);

            public event TcpDataReceivedEventHandler TcpDataReceived;

            public event TcpConnectionAcceptedEventHandler TcpConnectionAccepted;
            public event TcpConnectedClientChangedEventHandler TcpConnectedClientChanged;
            private bool IsClientConnected { get; set; }
            private string ConnectedClientName { get; set; }

            private readonly object _lockObject = new object();
            #region Constructors
            
            public TcpCommunication()
            {
                IsClientConnected = false;
                ConnectedClientName = string.Empty;
            }

            #endregion
            #region Methods

            #region Send Data

            public void SendData(byte[] data)
            {
                // send data size
                if (IsClientConnected)
                {
                    if (_stream != null)
                    {
                        var dataSize = BitConverter.GetBytes(data.Length);
                        var newData = new byte[data.Length + dataSize.Length];
                        dataSize.CopyTo(newData, 0);
                        data.CopyTo(newData, dataSize.Length);

                        // send all the data
                        lock (_lockObject)
                        {
                            _stream.Write(newData, 0, newData.Length);
                        }
                    }
                }
            }

            public void CloseCurrentConnection()
            {
                if (IsClientConnected)
                {
                    if (_client != null)
                    {
                        // close the socket and the client
                        _client.Client.Shutdown(SocketShutdown.Both);
                        _client.Close();
                    }
                }
            }
            #endregion

            public void StopServer()
            {
                // make sure the server is not running when app is closing and close connection
                try
                {
                    _listener.Server.Close();
                    _listener.Stop();

                    if (_client != null)
                    {
                        _client.Client.Shutdown(SocketShutdown.Both);
                        _client.Close();
                    }

                    if (_serverThread.IsAlive)
                    {
                        _serverThread.Interrupt();
                        // once its client is closed the thread listens again: stopped when it has ended
                        _serverThread.Join(1000);
                        _listener.Stop();
                    }
                }
                catch (Exception)
                {
                }

                ConnectedClientChanged(false, string.Empty);
            }

            public void StartServer()
            {
                if (_serverThread == null || !_serverThread.IsAlive)
                {
                    // create a new thread
                    _serverThread = new Thread(StartListening)
                    {
                        Name = "RemoteControlServer"
                    };

                    _serverThread.Start();
                }
            }

            #region Private
            private void AcceptConnection(IAsyncResult ar)
            {
                var listener = (TcpListener)ar.AsyncState; // retrieve the object state (the listener we passed in the BeginAcceptTcpClient() overload)
                if (listener != _listener)
                {
                    return; // an accept of a listener that StopServer closed, when listening has started again
                }

                try
                {
                    _client = listener.EndAcceptTcpClient(ar); // finalize the pending connection-accepting operation
                }
                catch (SocketException)
                {
                    _client = null;
                    ConnectedClientName = string.Empty;
                }
                catch (ObjectDisposedException)
                {
                    _client = null;
                    ConnectedClientName = string.Empty;
                }

                TcpClientConnected.Set(); // signal the caller thread that we're done
            }

            private bool ReadData(NetworkStream stream, int len, out byte[] outData)
            {
                outData = new byte[len];
                stream.ReadTimeout = 200;
                int offset = 0;

                while (offset != len)
                {
                    try
                    {
                        int numberOfBytesRead = stream.Read(outData, offset, len - offset);
                        offset += numberOfBytesRead;
                        if (numberOfBytesRead == 0)
                        {
                            return false;
                        }
                    }
                    catch (System.IO.IOException)
                    {
                        if (!IsConnected(_client.Client))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }

            #region Listening
            private void StartListening() // The method that will be called when the thread is started
            {
                #region Start listening
                try
                {
                    var endPoint = new IPEndPoint(IPAddress.Any, TcpIpPort);

                    _listener = new TcpListener(endPoint);
                    _listener.Start();
                }
                catch (SocketException)
                {
                    return;
                }
                #endregion      

                // run this code until the thread is closed
                try
                {
                    while (true)
                    {
                        ConnectedClientChanged(false, string.Empty); // client disconnected

                        TcpClientConnected.Reset();

                        _listener.BeginAcceptTcpClient(AcceptConnection, _listener); // accepts the incoming connection attempt, asynchronously

                        TcpClientConnected.WaitOne(); // waits until a connection is available. 
                                             
                        if (_client != null)
                        {
                            _listener.Stop();

                            OnConnectionAccepted();

                            // extract the connected client address from the client socket
                            string status = string.Empty;
                            var ep = _client.Client.RemoteEndPoint as IPEndPoint;
                            if (ep != null)
                            {
                                status = ep.Address.ToString();
                            }

                            ConnectedClientChanged(true, status); //client connected

                            using (var stream = _stream = _client.GetStream())
                            {
                                // if we are connected
                                while (IsConnected(_client.Client))
                                {
                                    try
                                    {
                                        byte[] buffer;
                                        if (ReadData(_stream, 4, out buffer))
                                        {
                                            int dataSize = BitConverter.ToInt32(buffer, 0);       // get the response's size
                                            if (dataSize < 0 || dataSize > MaxMessageSize)
                                            {
                                                // no message is this long: the rest of the stream cannot be read, so the client is dropped
                                                CloseCurrentConnection();
                                                break;
                                            }

                                            if (ReadData(_stream, dataSize, out buffer))
                                            {
                                                // raise the dataReceived event
                                                OnTcpDataReceived(new DataEventArgs(buffer));
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // connection error (disconnected)
                                    }
                                }
                            }

                            _client = null;
                            _stream = null;
                            ConnectedClientName = string.Empty;

                            // start listening for another clients
                            _listener.Start();
                        }
                    }
                }
                catch (Exception e) when (e is ThreadInterruptedException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    // StopServer interrupts the thread or closes the listener under it
                }
            }

            private static bool IsConnected(Socket socket)
            {
                try
                {
                    return !(socket.Poll(1, SelectMode.SelectRead) && socket.Available == 0);
                }
                catch (SocketException)
                {
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            #endregion
            #endregion

            #region Event Invoking
            private void ConnectedClientChanged(bool connected, string connectedClientName)
            {
                if (IsClientConnected == connected)
                {
                    if (ConnectedClientName == connectedClientName)
                    {
                        return;
                    }
                }

                IsClientConnected = connected;
                ConnectedClientName = connectedClientName;

                if (TcpConnectedClientChanged != null)
                {
                    TcpConnectedClientChanged(IsClientConnected, ConnectedClientName);
                }
            }

            private void OnConnectionAccepted()
            {
                if (TcpConnectionAccepted != null)
                {
                    TcpConnectionAccepted();
                }
            }

            private void OnTcpDataReceived(DataEventArgs e)
            {
                TcpDataReceivedEventHandler handler = TcpDataReceived;
                if (handler != null)
                {
                    handler(this, e);
                }
            }

            public void Dispose()
            {
                StopServer();
            }
            #endregion
            #endregion
        }
        #endregion
        #endregion
    }
}
