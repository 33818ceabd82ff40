/*
 * Protects a configuration directory during an editing session so that changes can be rolled back.
 * PrepareToOpen first restores any ".bak" backups left behind by a session that never finished. It
 * then records every file under FullLocationDir and may move files that are not whitelisted into
 * backups. PrepareToClose either saves the XML configuration or restores the backups and deletes
 * files added since that record, and then deletes all backups. Backups sit beside the file with
 * ".bak" appended, and copy, move and restore take one static lock shared by all instances.
 * Subclasses supply the whitelist, the message boxes and the XML save.
 */
using BravaRex;
using Common;
using Google.Protobuf;
using NetMQ;
using NetMQ.Sockets;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZENLEVIO.Forms;
using ZENLEVIO.Common;
using Path = System.IO.Path;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
  public abstract class DirectoryBasedConfig
  {
    public const string PluginConfigurationFileName = "pluginconfig.xml";

    [XmlIgnore]
    public static object FileLocker = new object();

    [XmlIgnore]
    private List<string> originalFileList;

    [XmlIgnore]
    public string LocationDir { get; set; }

    [XmlIgnore]
    public string WorkingDir { get; set; }

    [XmlIgnore]
    public bool UpdateModificationTimeWhenRestoring { get; set; }

    [XmlIgnore]
    public string FullLocationDir => Path.GetFullPath(Path.Combine(WorkingDir ?? "", LocationDir));

    public string PluginConfigurationFile => Path.Combine(FullLocationDir, PluginConfigurationFileName);

    protected abstract IEnumerable<string> WhitelistedFiles();

    protected abstract DialogResult ShowMessageBox(string header, string message, MessageBoxButtons buttons, MessageBoxIcon icon);

    protected abstract DialogResult ShowMessageBox(MessageBoxParameters parameters);

    private static string BackupFilePath(string filePath)
    {
      // Appends ".bak" to the existing extension, for example "m/config.xml" becomes
      // "m/config.xml.bak" and "m/data" becomes "m/data.bak".
      return Path.ChangeExtension(filePath, Path.GetExtension(filePath) + ".bak");
    }

    private static string OriginalFilePath(string backupFilePath)
    {
      // Inverse of BackupFilePath: dropping the last extension turns "m/config.xml.bak" back into
      // "m/config.xml".
      return Path.Combine(Path.GetDirectoryName(backupFilePath), Path.GetFileNameWithoutExtension(backupFilePath));
    }

    public void CreateBackupCopy(string filePath)
    {
      lock (FileLocker)
      {
        // Overwriting replaces any earlier backup of the same file with its current content.
        File.Copy(filePath, BackupFilePath(filePath), overwrite: true);
      }
    }

    public void PreservePreviousFile(string filePath)
    {
      lock (FileLocker)
      {
        // If a backup already exists, it already holds the earlier content, so the current file is
        // just deleted; otherwise the file is moved into the backup so RestoreCopy can bring it
        // back.
        if (File.Exists(BackupFilePath(filePath)))
        {
          File.Delete(filePath);
        }
        else if (File.Exists(filePath))
        {
          File.Move(filePath, BackupFilePath(filePath));
        }
      }
    }

    private void RestoreFromBackup(string filePath)
    {
      lock (FileLocker)
      {
        // The target is deleted first because File.Move fails when the destination exists.
        File.Delete(filePath);
        File.Move(BackupFilePath(filePath), filePath);
        if (UpdateModificationTimeWhenRestoring)
        {
          // The moved file keeps the backup's timestamp, so the current time is written only when
          // this option asks for it.
          File.SetLastWriteTime(filePath, DateTime.Now);
        }
      }
    }

    public IReadOnlyCollection<string> OriginalFileList => originalFileList.AsReadOnly();

    private void CreateModelDirectorySnapshot()
    {
      // Taken after any leftover backups are restored, so the list reflects the directory as it
      // stood at opening.
      originalFileList = Directory.EnumerateFiles(FullLocationDir, "*", SearchOption.AllDirectories).ToList();
    }

    private List<string> GetAddedFiles()
    {
      IEnumerable<string> currentState = Directory.EnumerateFiles(FullLocationDir, "*", SearchOption.AllDirectories);
      if (originalFileList == null)
      {
        return new List<string>();
      }

      // Compares full path strings, so a file with a new path counts as added even if its content
      // matches.
      return currentState.Except(originalFileList).ToList();
    }

    public virtual bool PrepareToOpen(bool reopening, ref bool cancel)
    {
      // Leftover backups mean an earlier session did not reach RemoveCopy. On a fresh instance the
      // snapshot is still null, so only the backups are restored and no files are deleted.
      if (Directory.EnumerateFiles(FullLocationDir, "*.bak", SearchOption.AllDirectories).Any())
      {
        RestoreCopy();
      }

      CreateModelDirectorySnapshot();

      bool reload = false;
      if (!reopening)
      {
        // Each step ORs in its result, so the caller reloads if any step changed files; reopening
        // skips all cleaning.
        reload |= CleanUnusedFiles(ref cancel);
        if (cancel)
        {
          // Cancel ends opening at once, and CleanMissingFiles and validation do not run.
          return false;
        }

        reload |= CleanMissingFiles();
        reload |= ValidateElementsBeforeOpen();
      }

      return reload;
    }

    protected virtual bool ValidateElementsBeforeOpen()
    {
      return false;
    }

    internal void RemoveCopy()
    {
      try
      {
        // Deleting the backups makes the session's changes final; any backup that survives a
        // failure is restored by the next PrepareToOpen.
        foreach (string backup in Directory.EnumerateFiles(FullLocationDir, "*.bak", SearchOption.AllDirectories))
        {
          File.Delete(backup);
        }
      }
      catch (Exception ex)
      {
        ShowMessageBox(Translator.Tr("Could not remove file"), Translator.Tr("Application was unable to remove backup copy. It will be removed before next opening of this application.") + Environment.NewLine + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    private void RestoreCopy()
    {
      foreach (string backup in Directory.EnumerateFiles(FullLocationDir, "*.bak", SearchOption.AllDirectories))
      {
        string originalFilePath = OriginalFilePath(backup);
        // Each backup is moved back over its original path.
        RestoreFromBackup(originalFilePath);
      }

      // Runs after the restore, so only files absent from the opening snapshot are deleted.
      foreach (string createdFile in GetAddedFiles())
      {
        File.Delete(createdFile);
      }

      string modelDir = Path.Combine(FullLocationDir, "models");
      if (!Directory.Exists(modelDir))
        return;

      // Only direct subfolders of "models" that are fully empty are removed, so a folder that
      // holds only empty subfolders stays.
      foreach (string dir in Directory.EnumerateDirectories(modelDir))
      {
        // Delete empty directories
        if (!Directory.EnumerateFiles(dir).Any() && !Directory.EnumerateDirectories(dir).Any())
          Directory.Delete(dir);
      }
    }

    private bool CleanUnusedFiles(ref bool cancel)
    {
      bool reload = false;
      // Exact string comparison, so WhitelistedFiles must yield paths in the same full form that
      // EnumerateFiles returns under FullLocationDir.
      List<string> unusedFiles = Directory.EnumerateFiles(FullLocationDir, "*", SearchOption.AllDirectories).Except(WhitelistedFiles()).ToList();
      if (unusedFiles.Any())
      {
        // Integer division truncates to whole megabytes: files totalling 3.9 MB report 3.
        int totalSize = (int)(unusedFiles.Select((string f) => new FileInfo(f).Length).Sum() / 1024L / 1024L);
        string files = string.Join(Environment.NewLine, unusedFiles);
        DialogResult result = DialogResult.Yes;
        // With the setting on, no dialog appears and result stays Yes.
        if (!DLSettings.Instance.AlwaysRemoveUnusedFiles)
        {
          MessageBoxParameters msg = new MessageBoxParameters
          {
            Header = Translator.Tr("Do you want to remove unused files?"),
            Message = Translator.Tr("Unused files were found in selected directory. Usually these files are a result of unexpected closing of Deep Learning Editor and can be safely removed.") + Environment.NewLine + Environment.NewLine + Translator.Tr("Files to be removed:") + " " + Translator.Tr("(total {0} MB in {1} files)", totalSize, unusedFiles.Count) + Environment.NewLine + files + Environment.NewLine + Environment.NewLine,
            Buttons = MessageBoxButtons.YesNoCancel,
            Icon = MessageBoxIcon.Exclamation,
            CustomYesText = Translator.Tr("&Remove"),
            CustomNoText = Translator.Tr("&Keep"),
            CheckboxText = Translator.Tr("Always remove unused files."),
            CheckboxChecked = DLSettings.Instance.AlwaysRemoveUnusedFiles
          };
          result = ShowMessageBox(msg);
          // Only checking the box is saved; the dialog appears only when the setting is already
          // off.
          if (msg.CheckboxChecked)
          {
            DLSettings.Instance.AlwaysRemoveUnusedFiles = true;
            DLSettings.Save();
          }
        }

        if (result == DialogResult.Cancel)
        {
          cancel = true;
          return false;
        }

        if (result == DialogResult.Yes)
        {
          foreach (string unusedFile in unusedFiles)
          {
            // Files are moved into backups rather than deleted, so cancelling the session brings
            // them back and an OK close makes the removal final.
            PreservePreviousFile(unusedFile);
          }

          reload = true;
        }
      }

      return reload;
    }

    protected virtual bool CleanMissingFiles()
    {
      return false;
    }

    internal virtual void PrepareToClose(DialogResult result)
    {
      // OK keeps the changes and Cancel or Abort roll them back; any other result does neither,
      // yet backups are still deleted below.
      if (result == DialogResult.OK)
      {
        SaveXmlConfiguration();
      }
      else if (result == DialogResult.Cancel || result == DialogResult.Abort)
      {
        RestoreCopy();
      }

      RemoveCopy();
    }

    protected abstract void SaveXmlConfiguration();
  }
}
