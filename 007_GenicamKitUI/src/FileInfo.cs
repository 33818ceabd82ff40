/*
 * Holds file-system helpers: one locates the GenICam XML directory through GevService and prepares
 * it, the other makes a string usable as a file name.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace GenicamKit.UI
{
  static class FileInfo
  {
    private const string GenicamDirectoryReadme =
      "This directory is intended for GenICam device description XML files.\r\n" +
      "\r\n" +
      "Please copy here description files provided by device manufacturer, " +
      "without changing its name or content. You can also copy here updated by manufacturer files to force its " +
      "loading over default ones, signaled by device.\r\n" +
      "\r\n" +
      "For example, a typical device description file can be named " +
      "\u0022" + "Acme_Titan_Version_1_0.xml" + "\u0022" + ", when device name is " +
      "\u0022" + "Titan" + "\u0022" + " manufactured by " + "\u0022" + "Acme" + "\u0022" + ".";

    /// <summary>
    /// Returns null when the service reports no directory or when any step throws, so callers must
    /// handle a missing path. The directory and readme are created only when absent, and an
    /// existing readme is never overwritten.
    /// </summary>
    public static string PrepareAndGetGenicamXmlPath()
    {
      try
      {
        string genicamDir;
        using (GevService service = GevService.CreateService())
          genicamDir = service.GetGenApiXmlDir();
        if (String.IsNullOrEmpty(genicamDir))
          return null;
        if (!Directory.Exists(genicamDir))
          Directory.CreateDirectory(genicamDir);
        var readmePath = Path.Combine(genicamDir, "readme.txt");
        if (!File.Exists(readmePath))
          File.WriteAllText(readmePath, GenicamDirectoryReadme);
        return genicamDir;
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// Replaces each platform-invalid file name character with '_', for example "a/b" becomes
    /// "a_b". A string with nothing to replace is returned as the same instance. A null argument
    /// throws from IndexOfAny.
    /// </summary>
    public static string EscapeFileName(string fileName)
    {
      var invalids = Path.GetInvalidFileNameChars();
      if (-1 == fileName.IndexOfAny(invalids))
        return fileName;
      var chars = fileName.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
      {
        for (int j = 0; j < invalids.Length; j++)
        {
          if (chars[i] == invalids[j])
          {
            chars[i] = '_';
            break;
          }
        }
      }
      return new String(chars);
    }
  }
}
