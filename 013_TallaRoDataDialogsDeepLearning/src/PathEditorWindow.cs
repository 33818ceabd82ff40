/*
 * Opens the host's PathArray data editor as a modal dialog and, on OK, converts the edited data
 * into a new Paths list. The dialog starts from InitialPaths, or from an empty path array when
 * none are given, and can show a background image. Paths is replaced only on OK; any other result
 * leaves the previous list as it was. The window owns Paths and disposes it in Dispose.
 */
using TallaRo.Data.Dialogs.DeepLearning;
using BravaRex;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    class PathEditorWindow : IPathArrayEditorWindow, IDisposable
    {
        /// <summary>
        /// The paths returned from the dialog
        /// </summary>
        public SafeList<Path> Paths { get; private set; }

        /// <summary>
        /// Optional bacground image for the paths editor
        /// </summary>
        public Image BackgroundImage { get; set; }

        /// <summary>
        /// Initial paths to display in the editor
        /// </summary>
        public List<Path> InitialPaths { private get; set; }

        public DialogResult ShowDialog(Control parent)
        {
            // The editor is looked up by the type name PathArray, the same name used to create the
            // empty initial data, and is disposed when the method returns.
            using (IDataDialog dialog = WelreVio.Data.DataHandlerManager.Instance.GetDialogEditor("PathArray"))
            {
                // Every call supplies an absolute coordinate system and a closed-path resource;
                // the image resource is added only when a background is set.
                var resources = new List<WelreVio.Data.IDataResource>
                {
                    WelreVio.Data.CoordinateSystemResource.GetAbsoluteSystem(),
                    new WelreVio.Data.ClosedPathResource(true)
                };

                if(BackgroundImage != null)
                {
                    var tmpResource = new WelreVio.Data.BackgroundImageResource();
                    // The background is converted again on every call and marked as enabled and
                    // default.
                    tmpResource.Image = BravaRex.Amr.Convert.ToAmr(BackgroundImage).asStruct();
                    tmpResource.Enabled = true;
                    tmpResource.IsDefault = true;
                    resources.Add(tmpResource);
                }

                Amr.Data initialData;
                if (InitialPaths == null)
                {
                    initialData = Amr.Type.Env.GetType("PathArray").NewData();
                }
                else
                {
                    initialData = BravaRex.Amr.Convert.ToAmr(InitialPaths);
                }
                dialog.SetData(initialData, Translator.Tr("Adding Heatmap region"));
                dialog.SetResources(resources);
                ((WelreVio.Data.IAttributeContainer)dialog).SetAttribute("HIDE_ALIGNMENT_AND_IMAGES", "true", null);

                var result = dialog.ShowDialog(parent);

                if (result != DialogResult.OK)
                {
                    return result;
                }
                Amr.Data outPath = dialog.GetData() as Amr.Data;
                // A fresh list is created on each OK and filled by ToPathList.
                Paths = new SafeList<Path>();
                BravaRex.Amr.Convert.ToPathList(outPath, true, Paths);
                return result;
            }
        }

        public void Dispose()
        {
            Paths?.Dispose();
        }
    }

}
