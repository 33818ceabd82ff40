/*
 * Provides a toolbox button that edits a rectification map through a plugin and keeps an opaque
 * byte blob of plugin configuration next to it. FillAdditionalAttributes hands the blob, or an
 * empty array, to the plugin's attribute container under PLUGINCONFIG together with an HMI_MODE
 * flag, and AfterOpenPlugin reads PLUGINCONFIG back and keeps it when non-empty. The blob is also
 * exposed as a hidden state port through PluginConfiguration. Both setters ignore writes while the
 * editor is open.
 */
using Amr;
using Amr.Base;
using AmrLibrary.Editors;
using HMI.UI.Designers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HMI.ShapeDesigners
{
    [HMIToolbox("Advanced Editors")]
    [ToolboxBitmap(typeof(MatrixEditor), "CalibrateCamera_16.png")]
    [Description("Control allows to perform camera calibration.")]
    class CameraCalibrationEditor : BaseButtonPlugin<AmrRectificationMap>
    {
        /// <summary>
        /// Raw plugin configuration; null means none has been stored, and PluginConfiguration then
        /// returns null.
        /// </summary>
        protected byte[] pluginConfigurationData;

        protected override void InitDefaultValue()
        {
            //null is not default value, but initial value
            value = null;
        }


        [Browsable(true)]
        [HMIBrowsable(true)]
        [Category("Data")]
        [HMIStatePort]
        [HMIPortProperty(HMIPortDirection.CanConnectToOut)]
        [AmrType("RectificationMap", IsNillable = true)]
        public override AmrRectificationMap Value
        {
            get { return value; }
            set
            {
                // Writes arriving while the editor is open are dropped, so the value being edited
                // is not replaced underneath it.
                if (IsEditorOpened)
                    return;

                // A null on either side always counts as a change, so assigning null twice raises
                // OnValueChanged twice; only two non-null maps are compared by their AmrValue.
                if (this.value == null || value == null ||
                        !this.value.AmrValue.Equals(value.AmrValue))
                {
                    this.value = value;
                    OnValueChanged();
                }
            }
        }

        [HMIStatePort]
        [Browsable(false)]
        [HMIBrowsable(false)]
        [Description("Plugin configuration data.")]
        public ModelEditorBase<AmrRectificationMap>.PluginConfigurationData PluginConfiguration
        {
            get
            {
                if (pluginConfigurationData == null)
                    return null;

                // Each read wraps the same stored array in a new PluginConfigurationData object.
                return new ModelEditorBase<AmrRectificationMap>.PluginConfigurationData(pluginConfigurationData);
            }
            set
            {
                if (IsEditorOpened)
                    return;

                // A null wrapper clears the stored configuration.
                byte[] val = null;
                if (value != null)
                    val = value.Data;

                pluginConfigurationData = val;
            }
        }


        public CameraCalibrationEditor()
            : base("RectificationMap", "Calibration Editor", "CalibrateCamera_16.png")
        {
        }

        protected override void FillAdditionalAttributes(WelreVio.Data.IAttributeContainer container)
        {
            base.FillAdditionalAttributes(container);
            try
            {
                // An empty array stands in for missing configuration, so the attribute is set even
                // before any configuration exists.
                container.SetAttribute("PLUGINCONFIG", "", pluginConfigurationData ?? new byte[0]);
                // Set HMI flag too
                container.SetAttribute("HMI_MODE", "", new byte[0]);
            }
            catch (Exception e)
            {
                MessageBox.Show(this, string.Format("Could not load plugin configuration. {0}", e.Message), "HMI",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void AfterOpenPlugin(WelreVio.Data.IAttributeContainer container)
        {
            base.AfterOpenPlugin(container);

            if (container == null)
                return;

            try
            {
                Tuple<string, byte[]> attribute = container.GetAttribute("PLUGINCONFIG");
                if (attribute == null)
                    return;

                // A null or empty payload leaves the previous configuration in place; clearing it
                // is only possible through the PluginConfiguration setter.
                if (attribute.Item2 != null && attribute.Item2.Length > 0)
                {
                    pluginConfigurationData = attribute.Item2;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(this, string.Format("Could not save plugin configuration. {0}", e.Message), "HMI",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
