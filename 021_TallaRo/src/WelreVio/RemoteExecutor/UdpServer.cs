using ZENLEVIO.Common;
using ZENLEVIO.Common.Source;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace WelreVio.RemoteExecutor
{
    /// <summary>
    /// This code handles UDP messages and notify when there is a new message (DataReceived)
    /// </summary>
    internal class DeviceFinder
    {
        #region Properties

        private string MachineName { get; set; }
        private DataProvider DataProvider { get; set; }
        #endregion

        #region Variables    

        private readonly UdpManager _udpManager;

        #endregion

        #region Methods

        public DeviceFinder(DataProvider dataProvider)
        {
            DataProvider = dataProvider;

            MachineName = Environment.MachineName;

            if (MachineName.Length > 16)
            {
                MachineName = MachineName.Substring(0, 16);
            }

            _udpManager = new UdpManager();
            _udpManager.UdpDataReceived += UdpDataReceived;
        }

        public void StartListening()
        {
            _udpManager.StartListening();
        }

        public void StopListening()
        {
            _udpManager.StopListening();
        }

        private void UdpDataReceived(object sender, UdpDataEventArgs e)
        {
            var ip = e.EndPoint.Address;
            var data = GetIntroduceData();
            _udpManager.SendData(ip, data);
        }

        private byte[] GetIntroduceData()
        {
            return Serializer.Serialize(new List<object>
            {
                RemoteControlConsts.BroadcastMagicNumber, 
                2, //Introduce
                DataProvider.ExecutorVersion,
                DataProvider.IsClientConnected,
                (byte)DataProvider.ApplicationStatus,
                MachineName,
                DataProvider.ClientAddress
            });
        }
        #endregion
    }

    public class UdpDataEventArgs : DataEventArgs
    {
        private readonly IPEndPoint _ip;

        public UdpDataEventArgs(byte[] data, IPEndPoint ip) : base(data)
        {
            this._ip = ip;
        }

        public IPEndPoint EndPoint
        {
            get { return this._ip; }
        }
    }

    public class UdpManager
    {
        public event UdpDataReceivedEventHandler UdpDataReceived;

        private UdpClient _udpClient;
        private volatile bool _isListeningStarted;

        private readonly int _sendPort = 6342; 
        private readonly int _receivePort = 6343;
        private readonly int _requestedMessageId = 1;

        private readonly object _lockObject = new object();
        private bool IsListeningStarted
        {
            get { return _isListeningStarted; }
            set { _isListeningStarted = value; }
        }

        public UdpManager()
        {
            _isListeningStarted = false;
        }

        public void StartListening()
        {
            if (IsListeningStarted)
            {
                return;
            }

            if (CreateUdpClient())
            {
                IsListeningStarted = true;
                StartReceivingMessages();
            }
        }

        public void StopListening()
        {
            try
            {
                IsListeningStarted = false;
                if (_udpClient == null)
                {
                    return;
                }

                lock (_lockObject)
                {
                    _udpClient.Close();
                    _udpClient = null;
                }
            }
            catch (SocketException)
            {
            }
        }

        public void SendData(IPAddress ipAddress, byte[] data)
        {
            var udpClient = new UdpClient();

            var endPoint = new IPEndPoint(ipAddress, _sendPort);

            udpClient.Send(data, data.Length, endPoint);
            udpClient.Close();
        }

        private void StartReceivingMessages()
        {
            if (!IsListeningStarted)
            {
                return;
            }

            try
            {
                lock (_lockObject)
                {
                    _udpClient?.BeginReceive(Receive, _udpClient);
                }              
            }
            catch (Exception)
            {
                try
                {
                    StopListening();
                    if (CreateUdpClient())
                    {
                        IsListeningStarted = true;
                        lock (_lockObject)
                        {
                            _udpClient.BeginReceive(Receive, _udpClient);
                        }
                    }
                }
                catch (SocketException)
                {
                }
            }
        }

        private bool CreateUdpClient()
        {
            if (_udpClient == null || _udpClient.Client == null)
            {
                try
                {
                    lock (_lockObject)
                    {
                        var endPoint = new IPEndPoint(IPAddress.Any, _receivePort);
                        _udpClient = new UdpClient(endPoint);
                    }

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }               
            }
            else
            {
                return false;
            }
        }

        //callback function of the UDP
        private void Receive(IAsyncResult result)
        {
            // the receive of a client that StopListening closed ends here, also when listening has started again
            if (result.AsyncState != _udpClient)
            {
                return;
            }

            var udpClient = _udpClient;
            if (udpClient != null)
            {
                if (udpClient.Client != null)
                {
                    try
                    {
                        var endPoint = new IPEndPoint(IPAddress.Any, _receivePort);

                        byte[] data = null;

                        lock (_lockObject)
                        {
                            if (_udpClient != null)
                            {
                                data = _udpClient.EndReceive(result, ref endPoint);
                            }
                        }

                        if (data != null)
                        {
                            if (CheckMessageHeader(data))
                            {
                                OnUdpDataReceived(new UdpDataEventArgs(data, endPoint));
                            }
                        }
                    }
                    catch (SocketException)
                    {
                    }
                }
            }

            StartReceivingMessages();
        }

        private void OnUdpDataReceived(UdpDataEventArgs e)
        {
            if (UdpDataReceived != null)
            {
                UdpDataReceived(this, e);
            }
        }

        private bool CheckMessageHeader(byte[] data)
        {
            byte[] header = Serializer.Serialize(new List<object>
            {
                RemoteControlConsts.BroadcastMagicNumber,
                _requestedMessageId
            });

            if (data.Length < header.Length)
            {
                return false;
            }

            for (int i = 0; i < header.Length; ++i)
            {
                if (header[i] != data[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
