/*
 * Abstract disposable base for raw object data that TrainingObject.InitFromTrainingObjectData
 * consumes; Dispose does nothing unless overridden.
 */
using BravaRex;
using Common;
using Google.Protobuf;
using NetMQ;
using NetMQ.Sockets;
using Newtonsoft.Json;
using System;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
  public abstract class TrainingObjectData : IDisposable
  {
    public virtual void Dispose()
    {
    }
  }
}
