/*
 * Per-element statistics type for point localization; it adds nothing to ElementConfigStatistics
 * and behaves exactly like that base.
 */
using BravaRex;
using Common;
using Google.Protobuf;
using NetMQ;
using NetMQ.Sockets;
using Newtonsoft.Json;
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
  public class PointLocalizationElementConfigStatistics : ElementConfigStatistics
  {
  }

}
