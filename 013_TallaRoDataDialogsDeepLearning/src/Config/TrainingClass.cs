/*
 * A named training class with a display color, serializable to XML. It provides shared read-only
 * Good, Bad and Not set instances that map to and from nullable booleans by reference comparison.
 * The name and color setters throw once IsReadonly is set. Because the constructor sets IsReadonly
 * after Name and Color, the read-only instances can still be built.
 */
using BravaRex;
using Common;
using Google.Protobuf;
using NetMQ;
using NetMQ.Sockets;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
  public class TrainingClass
  {
    private Pixel color;

    private string name;

    public static readonly System.Drawing.Color[] SuggestedColors = new System.Drawing.Color[]
    {
        System.Drawing.Color.FromArgb(24, 168, 254),
        System.Drawing.Color.FromArgb(byte.MaxValue, 139, 23),
        System.Drawing.Color.FromArgb(0, 187, 47),
        System.Drawing.Color.FromArgb(194, 106, 242),
        System.Drawing.Color.FromArgb(138, byte.MaxValue, byte.MaxValue),
        System.Drawing.Color.FromArgb(byte.MaxValue, 94, 94),
        System.Drawing.Color.FromArgb(242, 214, 13),
        System.Drawing.Color.FromArgb(78, 40, byte.MaxValue),
        System.Drawing.Color.FromArgb(199, 131, 63),
        System.Drawing.Color.FromArgb(102, byte.MaxValue, 167),
        System.Drawing.Color.FromArgb(145, 15, 15),
        System.Drawing.Color.FromArgb(254, 0, byte.MaxValue),
        System.Drawing.Color.FromArgb(0, 191, 168),
        System.Drawing.Color.FromArgb(115, 180, 64),
        System.Drawing.Color.FromArgb(177, 62, 143),
        System.Drawing.Color.FromArgb(65, 80, 242),
        System.Drawing.Color.FromArgb(238, 111, 90),
        System.Drawing.Color.FromArgb(9, 71, 19),
        System.Drawing.Color.FromArgb(byte.MaxValue, 242, 216),
        System.Drawing.Color.FromArgb(96, 96, 19),
        System.Drawing.Color.FromArgb(18, 96, 96),
        System.Drawing.Color.FromArgb(64, 8, 39),
        System.Drawing.Color.FromArgb(128, 129, 128)
    };

    public static readonly TrainingClass TrueClass = new TrainingClass("Good", System.Drawing.Color.Green, isReadonly: true);

    public static readonly TrainingClass FalseClass = new TrainingClass("Bad", System.Drawing.Color.Red, isReadonly: true);

    public static readonly TrainingClass None = new TrainingClass("Not set", System.Drawing.Color.Gray, isReadonly: true);

    [DisplayName("Color")]
    [Description("Color used to visualize a class.")]
    [XmlElement("Pixel")]
    public Pixel Color
    {
      get
      {
        return color;
      }
      set
      {
        if (IsReadonly)
        {
          throw new InvalidOperationException();
        }
        color = value;
      }
    }

    /// <summary>
    /// Reads the Pixel's X, Y and Z as red, green and blue, clamped to 0..255 and fully opaque; X =
    /// 300 becomes 255 and -5 becomes 0.
    /// </summary>
    public System.Drawing.Color AsColor => System.Drawing.Color.FromArgb(255, Math.Max(0, Math.Min(255, (int)Color.X)), Math.Max(0, Math.Min(255, (int)Color.Y)), Math.Max(0, Math.Min(255, (int)Color.Z)));

    [Description("Name used to identify classes.")]
    public string Name
    {
      get
      {
        return name;
      }
      set
      {
        if (IsReadonly)
        {
          throw new InvalidOperationException();
        }
        name = value;
      }
    }



    /// <summary>
    /// Reference comparison with None, so only that shared instance has an empty key; another class
    /// named "Not set" keys as "Not set".
    /// </summary>
    public string Key => (this == None) ? String.Empty : Name;



    [XmlIgnore]
    public bool IsReadonly { get; }

    public TrainingClass()
    {
      Name = String.Empty;
      Color = Pixel.Black;
    }

    public TrainingClass(string name, System.Drawing.Color c, bool isReadonly = false)
    {
      Name = name;
      Color = new Pixel(c.R, c.G, c.B, 0f);
      IsReadonly = isReadonly;
    }

    public override string ToString()
    {
      return Name;
    }

    [XmlIgnore]
    public string ShortClassName
    {
      get
      {
        // Names over 15 characters keep their first 15 and gain "..", for 17 characters in all.
        if (Name.Length <= 15)
        {
          return Name;
        }
        return Name.Substring(0, 15) + "..";
      }
    }

    public void Serialize(XmlElement node)
    {
      XmlElement xmlElement = node.OwnerDocument.CreateElement("Class");
      xmlElement.AddNode("Name", Name);
      // Each channel is truncated to an int and joined with ';', for example "24;168;254".
      xmlElement.AddNode("Color", $"{(int)Color.X}{';'}{(int)Color.Y}{';'}{(int)Color.Z}");
      node.AppendChild(xmlElement);
    }

    public static TrainingClass FromBool(bool b)
    {
      return b ? TrueClass : FalseClass;
    }

    public static bool? ToBoolConditional(TrainingClass result)
    {
      // Comparison is by reference, so only the shared TrueClass and FalseClass map to true and
      // false; any other instance gives null.
      if (result == TrueClass)
      {
        return true;
      }

      if (result == FalseClass)
      {
        return false;
      }

      return null;
    }

    public static bool IsClassNameValid(string text)
    {
      // Letters, digits, '_' and '-' pass, and anything above U+0080 fails, so "part_1-a" is valid
      // while "a b" and accented letters are not; an empty string passes because no character
      // fails.
      return !text.Any((char c) => !char.IsLetterOrDigit(c) && c != '_' && c != '-' || c > '\u0080');
    }
  }

}
