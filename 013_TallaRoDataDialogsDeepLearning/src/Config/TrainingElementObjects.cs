/*
 * Groups the training objects found on one element together with that element's mean average
 * precision. The element reference is not serialized; only ElementKey is written to XML. Objects
 * starts as an empty list, never null.
 */
using BravaRex;
using Common;
using Google.Protobuf;
using NetMQ;
using NetMQ.Sockets;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics;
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
  [DebuggerDisplay("Element: {Element} Objects: {Objects.Count}")]
  public class TrainingElementObjects
  {
    [XmlIgnore]
    public TrainingElement Element { get; set; }

    public string ElementKey { get; set; }

    public AveragePrecisionResults MeanAveragePrecision { get; set; }

    public List<TrainingObject> Objects { get; set; } = new List<TrainingObject>();

  }
}
