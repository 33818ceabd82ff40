/*
 * Runs GigE Vision-style device discovery on a BackgroundWorker thread, raising DeviceFound for
 * each acknowledgement received until the time limit passes or cancellation is requested.
 * EnumerateAsync packs the time limit and optional target address into WorkerArguments, and
 * OnDoWork unpacks them. Discovery is re-sent about once a second, so slow devices get several
 * chances to answer. DeviceFound handlers run on the worker thread, not the UI thread.
 */
using System;
using System.ComponentModel;

namespace GenicamKit.UI
{
  class BackgroundEnumerator : BackgroundWorker
  {
    public delegate void DeviceFoundHandler(object sender, DeviceFoundEventArgs e);
    public event DeviceFoundHandler DeviceFound;

    public class DeviceFoundEventArgs : EventArgs
    {
      private GevDeviceDescriptor description;

      internal DeviceFoundEventArgs(GevDeviceDescriptor desc)
      {
        description = desc;
      }

      public GevDeviceDescriptor Description => description;
    }

    private class WorkerArguments
    {
      public int Time;
      public uint IpAddress;
    }

    public BackgroundEnumerator() : base()
    {
      WorkerSupportsCancellation = true;
    }

    public void EnumerateAsync(int time, uint ipAddress = 0)
    {
      RunWorkerAsync(new WorkerArguments() { Time = time, IpAddress = ipAddress });
    }

    protected override void OnDoWork(DoWorkEventArgs e)
    {
      // With no subscriber the search is skipped entirely and no discovery command is sent.
      if (DeviceFound == null)
        return;

      var arg = (WorkerArguments)e.Argument;

      using (var service = GevService.CreateService())
      using (var ep = service.CreateEnumerator())
      {
        // A zero address selects the parameterless discovery call; any other value targets that
        // address.
        if (arg.IpAddress != 0)
          ep.SendDiscoveryCmd(arg.IpAddress);
        else
          ep.SendDiscoveryCmd();
        DateTime start = DateTime.Now;
        int seconds = 1;
        while (true)
        {
          // Setting e.Cancel lets RunWorkerCompleted report the run as cancelled.
          if (e.Cancel || CancellationPending)
          {
            e.Cancel = true;
            break;
          }
          TimeSpan timePassed = DateTime.Now - start;
          if (timePassed.TotalMilliseconds > arg.Time)
            break;
          // With Time = 3000, commands go out at start, after 1000 and after 2000 ms; the loop
          // ends before a fourth.
          if (timePassed.TotalMilliseconds > 1000 * seconds)
          {
            if (arg.IpAddress != 0)
              ep.SendDiscoveryCmd(arg.IpAddress);
            else
              ep.SendDiscoveryCmd();
            seconds++;
          }
          var desc = ep.ReceiveDiscoveryAck(100);
          if (desc != null)
            DeviceFound(this, new DeviceFoundEventArgs(desc));
        }
      }
    }
  }
}
