using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WelreVio.Data;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.CalibrationV2
{
    /// <summary>
    /// The calibration designer, found by DataHandlerManager for a rectification map: joins its
    /// window, model and controller, and keeps its configuration as the PLUGINCONFIG attribute,
    /// upgraded from older versions when it is set.
    /// </summary>
    class PluginDialogCalibration : IAttributeContainer, IDataDialog
    {
        private const string SupportedType = "RectificationMap";
        private const string ConfigAttribute = "PLUGINCONFIG";
        private object data;
        private string currentFileName;
        private DialogResult result = DialogResult.Cancel;

        internal CalibrationWindow Window { get; } = new CalibrationWindow();
        internal Model Model { get; } = new Model(PluginType.SpatialMap);
        internal Controller Controller { get; } = new Controller();

        public PluginDialogCalibration()
        {
            Controller.SetModel(Model);
            Controller.SetView(Window);
        }

        public string[] DataTypes => new[] { SupportedType };

        public IEditorState State
        {
            get { return null; }
            set { }
        }

        public void SetData(object data, string displayName)
        {
            this.data = data;
            Window.Text = string.Format(Translator.Tr("{0} - Calibration Editor"), displayName);
        }

        /// <summary>The rectification map created here, else the data the dialog was given.</summary>
        public object GetData()
        {
            var map = Model.SpatialMapData;
            if (map == null)
            {
                return data;
            }

            var value = Amr.Type.Env.NewData(SupportedType).asStruct();
            value["Data"] = new Amr.Blob(map);
            return value;
        }

        public DialogResult ShowDialog(Control owner)
        {
            Controller.InitializeView();
            result = Window.ShowDialog(owner);
            return result;
        }

        public void SetResources(List<IDataResource> resources)
        {
            Controller.SetResources(resources?.OfType<BackgroundImageResource>().ToList() ?? new List<BackgroundImageResource>());
        }

        public List<IDataResource> GetResources()
        {
            return null;
        }

        public void SetAttribute(string name, string fileName, byte[] config)
        {
            if (name != ConfigAttribute || config == null || config.Length == 0)
            {
                return;
            }

            if (Controller.ApplyBackwardCompability(ref config, Window))
            {
                Controller.MarkChangedAfterBackwardFixing();
            }

            Model.Load(config);
            Controller.RestoreDataAfterDeserialization();
            currentFileName = fileName;
        }

        /// <summary>Every name yields the configuration; a new name is made when none was set.</summary>
        public Tuple<string, byte[]> GetAttribute(string name)
        {
            if (string.IsNullOrEmpty(currentFileName))
            {
                currentFileName = Guid.NewGuid().ToString().Substring(0, 8) + "." + SupportedType + ".avconfig";
            }

            return new Tuple<string, byte[]>(currentFileName, Model.Save());
        }

        public IEnumerable<Tuple<string, string, byte[]>> Attributes()
        {
            var attribute = GetAttribute(ConfigAttribute);
            yield return new Tuple<string, string, byte[]>(ConfigAttribute, attribute.Item1, attribute.Item2);
        }

        public void Dispose()
        {
            Controller.Dispose();
            Window.Dispose();
        }
    }
}
