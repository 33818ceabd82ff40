using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZENLEVIO.Common;

namespace TallaRo
{
  /// <summary>
  /// Reads an executable program package (.avexe): the file is <see cref="AVExeEncryptor"/>'s encryption of an XML
  /// document laid out like a project file:
  /// <c>&lt;AVExe Version="5.4.0" StartUpProgramName="Main" ProjectId="7"&gt;&lt;Program&gt;base64 engine program stream&lt;/Program&gt;
  /// &lt;HMI&gt;HMI document&lt;/HMI&gt;&lt;AutoPreview&gt;…&lt;/AutoPreview&gt;&lt;UserFilters …/&gt;&lt;Module Path="…"/&gt;&lt;/AVExe&gt;</c>.
  /// Parts the package does not hold leave their argument as it was.
  /// </summary>
  public static class AVExeExtractor
  {
    public static void ExtractExeFile(string fileName, ref byte[] program, ref XmlDocument hmiDocument, ref string autoPreview,
      ref List<UserFiltersLibraryDescription> userFilterLibraries, ref List<string> modules, ref string version,
      ref string startUpMacro, ref uint? projectId)
    {
      var package = new XmlDocument();
      byte[] data = File.ReadAllBytes(fileName);
      try
      {
        using (var stream = new MemoryStream(AVExeEncryptor.Decrypt(data)))
          package.Load(stream);
      }
      catch (Exception ex)
      {
        throw new InvalidDataException(string.Format("\"{0}\" is not a valid executable program file.", fileName), ex);
      }

      XmlElement root = package.DocumentElement;
      string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
      if (root.HasAttribute("Version"))
        version = root.GetAttribute("Version");
      if (root.HasAttribute("StartUpProgramName"))
        startUpMacro = root.GetAttribute("StartUpProgramName");
      if (root.HasAttribute("ProjectId"))
        projectId = uint.Parse(root.GetAttribute("ProjectId"));
      if (root["Program"] != null)
        program = Convert.FromBase64String(root["Program"].InnerText);
      if (root["HMI"]?.FirstChild is XmlElement hmiRoot)
      {
        hmiDocument = new XmlDocument();
        hmiDocument.AppendChild(hmiDocument.ImportNode(hmiRoot, true));
      }
      if (root["AutoPreview"] != null)
        autoPreview = root["AutoPreview"].InnerText;
      foreach (XmlNode node in root.SelectNodes("UserFilters"))
        (userFilterLibraries ??= new List<UserFiltersLibraryDescription>()).Add(UserFiltersLibraryDescription.FromXmlNode(node, TallaRo.IO.SystemPath.Parse(fileName).GetParentPath()));
      foreach (XmlElement node in root.SelectNodes("Module"))
        (modules ??= new List<string>()).Add(Path.Combine(folder, node.GetAttribute("Path")));
    }
  }
}
