/*
 * Provides a toolbox button that edits a golden template 2 model through a plugin, combining the
 * nil mapping used by the model editors with a stored plugin configuration blob. Value returns
 * null for a default model and stores a new model for null; PluginConfiguration wraps the blob in
 * ModelEditorBase's PluginConfigurationData type even though this class derives from
 * BaseButtonPlugin. AfterOpenPlugin stores a non-empty PLUGINCONFIG attribute back into the blob.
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
    [ToolboxBitmap(typeof(GoldenTemplate2ModelEditor), "CompareGoldenTemplate_Intensity_16.png")]
    [HMIToolbox("Advanced Editors")]
    [Description("Allows to edit Golden Template 2 Model")]
    class GoldenTemplate2ModelEditor : BaseButtonPlugin<AmrGoldenTemplate2Model>
    {
        /// <summary>
        /// Null until a configuration is set through PluginConfiguration or read back in
        /// AfterOpenPlugin.
        /// </summary>
        protected byte[] pluginConfigurationData;

        public GoldenTemplate2ModelEditor() : base("GoldenTemplate2Model", "Golden Template 2 Model Editor", "CompareGoldenTemplate_Intensity_16.png")
        {
        }

        #region Value

        [HMIStatePort]
        [Browsable(true)]
        [HMIBrowsable(true)]
        [AmrType("GoldenTemplate2Model", IsNillable = true)]
        [HMIPortProperty(HMIPortDirection.CanConnectToOut)]
        public AmrGoldenTemplate2Model Value
        {
            get { 
                return (base.Value.IsDefault() ? null : base.Value); 
            }
            set
            {
                if (base.IsEditorOpened) return;

                // Null is stored as a new default model, which the getter reports as null again.
                base.Value = value ?? new AmrGoldenTemplate2Model();
            }
        }


        protected override string GetTextValue()
        {
            return (base.Value.IsDefault() ? "Nil" : base.GetTextValue());
        }
        #endregion Value

        [HMIStatePort]
        [Browsable(false)]
        [HMIBrowsable(false)]
        [Description("Plugin configuration data.")]
        public ModelEditorBase<AmrGoldenTemplate2Model>.PluginConfigurationData PluginConfiguration
        {
            get
            {
                if (pluginConfigurationData == null)
                    return null;

                return new ModelEditorBase<AmrGoldenTemplate2Model>.PluginConfigurationData(pluginConfigurationData);
            }
            set
            {
                if (base.IsEditorOpened) return;

                // Assigning a null wrapper clears the blob; writes during editing are dropped
                // above.
                byte[] val = null;
                if (value != null)
                    val = value.Data;

                pluginConfigurationData = val;
            }
        }
        protected override void AfterOpenPlugin(WelreVio.Data.IAttributeContainer container)
        {
            base.AfterOpenPlugin(container);

            if (container != null)
            {
                try
                {
                    Tuple<string, byte[]> attribute = container.GetAttribute("PLUGINCONFIG");
                    if (attribute != null)
                    {

                        // A missing, null or empty attribute leaves the existing blob unchanged.
                        if (attribute.Item2 != null && attribute.Item2.Length > 0)
                        {
                            pluginConfigurationData = attribute.Item2;
                        }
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
}
