namespace ZENLEVIO.Common;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Amr;

/// <summary>
/// Reads project description files whose root is TallaRoProject or AuroraVisionProject;
/// every path query below accepts either root name.
/// </summary>
public class CommonUtils
{
    ///<summary>
    /// Extract paths to hmi document, macrofilters file etc. from avp project
    ///</summary>
    public static void ExtractProjectPaths(string projectFile, out XmlDocument hmiDocument, out string autoPreview,
        out string programVersion, out List<UserFiltersLibraryDescription> localDllLibraries,
        out Struct localMacrofilterLibraries, ref string startUpMacro)
    {
        // Relative code and HMI paths are resolved against this folder, not the working directory.
        var projectFolder = System.IO.Path.GetDirectoryName(projectFile);
        string hmiPath = null;
        string codeFilePath = null;
        hmiDocument = null;
        localDllLibraries = new List<UserFiltersLibraryDescription>();
        localMacrofilterLibraries = Amr.Type.Env.NewData("FileList").asStruct();
        XmlDocument projectDoc = new XmlDocument();

        using (var sr = new System.IO.StreamReader(projectFile))
            projectDoc.Load(sr);

        var projXmlNode = projectDoc.DocumentElement;

        // Version is mandatory: a missing attribute throws before anything else is read.
        programVersion = projXmlNode.Attributes!["Version"]!.Value;

        if (projXmlNode.HasAttribute("Product"))
        {
            string product = projXmlNode.Attributes["Product"]!.Value;
            // Edition names are compared case-insensitively, so "lite" is refused like "Lite".
            foreach (string unavailableProject in new[] { "Lite", "OpenCV" })
                if (product.ToLower() == unavailableProject.ToLower())
                    throw new InvalidEditionException(Translator.Tr("This project was created in {0} edition, it cannot be loaded in {1}", unavailableProject,
                                                         "Aurora Vision Studio Runtime"));
        }

        // startUpMacro is passed by ref, so the caller's value stays when the attribute is absent.
        if (projXmlNode.Attributes!["StartUpProgramName"] != null)
            startUpMacro = projXmlNode.Attributes["StartUpProgramName"]!.Value;

        //find code file
        XmlNodeList codeNode = projectDoc.SelectNodes("(TallaRoProject|AuroraVisionProject)/Files/Program");

        if (codeNode!.Count > 0)
        {
            // Only the first Program entry is used; a blank path counts as no code file.
            codeFilePath = codeNode[0]!.Attributes!["Path"]!.Value.Trim();
            if (codeFilePath == string.Empty)
                codeFilePath = null;
        }

        XmlNodeList userFilters = projectDoc.SelectNodes("(TallaRoProject|AuroraVisionProject)/Files/UserFilters");
        if (userFilters!.Count > 0)
        {
            foreach (XmlNode userFilter in userFilters)
            {
                // Each UserFilters entry is resolved against the project file's parent folder.
                localDllLibraries.Add(
                    UserFiltersLibraryDescription.FromXmlNode(userFilter, TallaRo.IO.SystemPath.Parse(projectFile).GetParentPath()));
            }
        }

        XmlNodeList macrofilterLibraries = projectDoc.SelectNodes("(TallaRoProject|AuroraVisionProject)/Files/Lib");
        if (macrofilterLibraries != null)
        {
            for (int i = 0; i < macrofilterLibraries.Count; ++i)
            {
                XmlNode xl = macrofilterLibraries[i]!;
                // Entries without attributes are skipped, but an entry with attributes and no Path
                // attribute throws.
                if (xl is not { Attributes: not null })
                    continue;

                string libraryPath = xl.Attributes["Path"]!.Value.Trim();
                if (!string.IsNullOrEmpty(libraryPath))
                    localMacrofilterLibraries["Files"].asList().Add(new Amr.String(libraryPath));
            }
        }

        //find hmi file
        XmlNodeList hmiNode = projectDoc.SelectNodes("(TallaRoProject|AuroraVisionProject)/Files/HMI");

        if (hmiNode!.Count > 0)
        {
            // Unlike Program, the last HMI entry wins when several are listed.
            hmiPath = hmiNode[hmiNode.Count - 1]!.Attributes!["Path"]!.Value.Trim();
            if (hmiPath == string.Empty)
                hmiPath = null;
        }

        var autoPreviewNode = projectDoc.DocumentElement["AutoPreview"];
        if (autoPreviewNode != null)
            autoPreview = autoPreviewNode!.InnerText;
        else
            autoPreview = null;

        // A rooted code path also lands in the else branch, so only relative code paths are
        // accepted.
        if (codeFilePath != null && !System.IO.Path.IsPathRooted(codeFilePath))
        {
            codeFilePath = System.IO.Path.Combine(projectFolder!, codeFilePath);
            if (!System.IO.File.Exists(codeFilePath))
                throw new ApplicationException(string.Format(Translator.Tr("Code file: \"{0}\" does not exist."), codeFilePath));

            // The code file is appended after the Lib entries, so it always ends the file list.
            localMacrofilterLibraries["Files"].asList().Add(new Amr.String(codeFilePath));
        }
        else
            throw new ApplicationException(Translator.Tr("Required path to AVCODE file is unknown."));


        if (hmiPath != null)
        {
            // A rooted HMI path is kept but not loaded, leaving hmiDocument null.
            if (!System.IO.Path.IsPathRooted(hmiPath))
            {
                hmiPath = System.IO.Path.Combine(projectFolder!, hmiPath);
                if (System.IO.File.Exists(hmiPath))
                {
                    hmiDocument = new XmlDocument();
                    using (var sr = new System.IO.StreamReader(hmiPath))
                        hmiDocument!.Load(sr);
                }
                else
                    throw new ApplicationException(string.Format(Translator.Tr("The HMI definition file {0} doesn't exist!"), hmiPath));
            }
        }
    }
}
