/*
 * Abstract base for mask, location and rectangle training objects. XmlInclude lets XmlSerializer
 * write and read these derived types through base-class references. Class and Parent are kept out
 * of XML, so only the class name key and the score are saved. Parent is the owning group whose
 * Objects list points back here.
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
using System.Xml;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
  [XmlInclude(typeof(ObjectMask))]
  [XmlInclude(typeof(LocationObject))]
  [XmlInclude(typeof(RectangleObject))]
  public abstract class TrainingObject : IDisposable
  {
    [XmlIgnore]
    public TrainingClass Class { get; set; }

    [XmlElement("ClassName")]
    public string ClassNameKey { get; set; }

    [XmlIgnore]
    public TrainingElementObjects Parent { get; set; }

    public float Score { get; set; }

    public virtual void Dispose()
    {
    }

    public abstract TrainingObject Clone();

    public abstract void InitFromTrainingObjectData(TrainingObjectData data);

    internal abstract bool ContainsPoint(float x, float y);
  }
}
