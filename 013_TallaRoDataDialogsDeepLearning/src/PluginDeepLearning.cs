/*
 * Hosts the deep learning editor as a data dialog. The host passes in a model directory string
 * through SetData, a project location and custom values through SetResources, and stored plugin
 * bytes through SetAttribute. ShowDialog hands all of these to DeepLearningController.Run, which
 * gets the model directory by reference, and GetData and GetResources return the results
 * afterwards. A system-wide named mutex stops a second ShowDialog from opening the editor while
 * one is already open. The accepted data types come from a static list that trunk builds extend
 * once per process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
#pragma warning disable CS0618 // Type or member is obsolete
using System.Xml.Serialization;
#pragma warning restore CS0618 // Type or member is obsolete
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using WelreVio.Data;
using Amr;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Deep Learning plugin 
    /// </summary>
    internal class PluginDeepLearning : IDataDialog, IDisposable, IAttributeContainer
    {
        #region Constructor

        /// <summary>
        /// Static field initializers run before this body, so SupportedTypes already holds its four
        /// base names here; a trunk build adds three more, giving seven.
        /// </summary>
        static PluginDeepLearning()
        {
            if (VersionInformation.IsTrunk)
            {
                var types = new List<string>(SupportedTypes);
                types.Add("DetectAnomalies1ModelDirectory");
                types.Add("SegmentInstancesModelDirectory");
                types.Add("LocateObjectsModelDirectory");
                SupportedTypes = types.ToArray();
            }
        }

        public PluginDeepLearning()
        {
            Logger.Init();
        }
        #endregion

        #region Public methods

        public void Dispose()
        {
        }

        /// <summary>
        /// The same list instance is passed to DeepLearningController.Run and returned by
        /// GetResources, so whatever the editor adds to it is what the host reads back.
        /// </summary>
        private List<IDataResource> storedResources = new List<IDataResource>();
        private List<CustomAttribute> customAttributes = new List<CustomAttribute>();

        public void SetData(object data, string displayName)
        {
            // A null value or any object that is not an Amr.String is ignored, and the previous
            // mode and directory stay as they were.
            if (!(data is Amr.String amrString))
            {
                return;
            }

            // The Amr type name chooses the mode the editor opens in, and the string value becomes
            // the model directory.
            startingMode = ConfigurationFactory.GetModeFromType(amrString.TypeName);
            modelDirectory = amrString.Value;
        }

        internal IDeepLearningPluginCreator PluginCreator { get; set; }

        public DialogResult ShowDialog(Control owner)
        {
            // createdNew stays false if the Mutex constructor throws, so the finally block then
            // only disposes and never releases.
            Mutex mutex = null;
            bool createdNew = false;
            Logger.Log("Openning Deep Learning editor");
            try
            {
                //Do not allow running multiple instnaces of plugin
                mutex = new Mutex(true, "Global\\TallaRoDeepLearningEditor", out createdNew);
                // When createdNew is false, another process or call already holds the named mutex;
                // this call does not own it, so it only warns and returns Cancel.
                if (!createdNew)
                {
                    ZENLEVIO.Forms.MessageBox.Show(owner,
                        Translator.Tr("Deep Learning Editor"),
                        Translator.Tr("Deep Learning Editor is already running"),
                        Translator.Tr("Only one instance of Deep Learning Editor is allowed at a time."),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return DialogResult.Cancel;
                }

                // A creator assigned through PluginCreator takes the place of the default one.
                IDeepLearningPluginCreator creator = PluginCreator ?? new DeepLearningPluginCreator();

                // modelDirectory is passed by reference, so a directory chosen in the editor is
                // what GetData returns afterwards.
                var result = DeepLearningController.Run(owner, creator, workingDirectory, ref modelDirectory,
                    startingMode, pluginData, customAttributes, storedResources);
                // Forces a full collection and waits for pending finalizers before the result goes
                // back to the caller.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                return result;
            }
            finally
            {
                // The owner releases the mutex before disposing the handle, in both the normal and
                // exception paths, letting a later call create the mutex again.
                if (createdNew)
                    mutex.ReleaseMutex();
                mutex?.Dispose();
            }
        }

        public object GetData()
        {
            // Wraps the current model directory, which may still be null if neither SetData nor
            // the editor set it.
            return new Amr.String(modelDirectory);
        }

        public void SetResources(List<IDataResource> resources)
        {
            // Only the first project location resource is used; the working directory is the
            // folder that holds its path.
            var projResource = resources.OfType<ProjectLocationResource>().FirstOrDefault();
            if (projResource != null)
            {
                workingDirectory = System.IO.Path.GetDirectoryName(projResource.Path);
            }

            // Each call appends to customAttributes without clearing it, so calling SetResources
            // twice with the same resources lists each custom value twice.
            foreach (var r in resources.OfType<CustomResource>())
            {
                this.customAttributes.Add(new CustomAttribute(r.Name, r.Value));
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy.
        /// </summary>
        public List<IDataResource> GetResources()
        {
            return storedResources;
        }

        private string modelDirectory;
        private string workingDirectory;
        /// <summary>
        /// Raw configuration bytes from the PLUGINCONFIG attribute, passed unchanged to the editor
        /// run.
        /// </summary>
        private byte[] pluginData;
        private TrainingMode startingMode;

        public string[] DataTypes => SupportedTypes;

        /// <summary>
        /// Exact type names this dialog accepts; Contains compares them case-sensitively.
        /// </summary>
        private static string[] SupportedTypes = new string[] {
            "ClassifyObjectModelDirectory",
            "DetectAnomalies2ModelDirectory",
            "DetectFeaturesModelDirectory",
            "LocatePointsModelDirectory"
        };

        public IEditorState State { get; set; }

        /// <summary>
        /// True only for an exact match against the list, including the trunk-only names when
        /// VersionInformation.IsTrunk was true at type initialization.
        /// </summary>
        public static bool IsTypeSupported(string typeName)
        {
            return SupportedTypes.Contains(typeName);
        }

        #endregion

        #region IAttributeContainer Members

        /// <summary>
        /// Only the PLUGINCONFIG name is stored; all other names are ignored and data may be null.
        /// </summary>
        public void SetAttribute(string name, string value, byte[] data)
        {
            if (name == "PLUGINCONFIG")
            {
                pluginData = data;
            }
        }

        /// <summary>
        /// No attribute is ever returned by name, so callers always get null.
        /// </summary>
        public Tuple<string, byte[]> GetAttribute(string name)
        {
            return null;
        }

        /// <summary>
        /// Returns a new empty list on every call, so no attributes are reported back to the host.
        /// </summary>
        public IEnumerable<Tuple<string, string, byte[]>> Attributes()
        {
            return new List<Tuple<string, string, byte[]>>();
        }

        #endregion
    }
}
