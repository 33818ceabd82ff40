/*
 * Declares the event handler signature for events that carry received UDP data.
 */
using System;
using System.Net.Sockets;
using System.Drawing.Imaging;

namespace WelreVio.RemoteExecutor
{
	public delegate void UdpDataReceivedEventHandler(Object sender, UdpDataEventArgs e);
}
