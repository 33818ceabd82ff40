/*
 * Provides a toolbox button that edits an OCR model through a plugin and supplies a region array
 * of reference characters as input. ReferenceCharacters is never left null: the constructor and
 * the setter both fall back to an empty AmrRegionArray. Value maps a default model to null and
 * null to a new model, and GetTextValue shows "Nil" for a default model.
 */
using System.Windows.Forms;
using Amr;
using Amr.Base;
using AmrLibrary.Editors;
using HMI.UI.Designers;
using System.Collections.Generic;
using HMI.Serialization;
using WelreVio.Data;
using System.ComponentModel;
using HMI.UI.Base;
using System.IO.Compression;
using System.Drawing;

namespace HMI.ShapeDesigners
{
    [ToolboxBitmap(typeof(OcrModelEditor), "ReadText_16.png")]
    [HMIToolbox("Advanced Editors")]
    [Description("Allows to edit OCR model")]
    class OcrModelEditor : ButtonDesignerWithPluginConfiguration<AmrOcrModel>
    {

        #region Variables

        private AmrRegionArray referenceCharacters;

        #endregion Variables

        public OcrModelEditor()
            : base("OcrModel", "OcrModel Editor", "ReadText_16.png")
        {

            referenceCharacters = new AmrRegionArray();
        }

        #region Properties

        [Browsable(false)]
        [HMIBrowsable(false)]
        [AmrType("RegionArray", IsNillable = false)]
        [HMIPortProperty(HMIPortDirection.CanConnectToIn)]
        public AmrRegionArray ReferenceCharacters
        {

            get { return referenceCharacters; }
            set
            {
                if (base.IsEditorOpened) return;

                // Writes during editing are dropped; null becomes a new empty array.
                referenceCharacters = value ?? new AmrRegionArray();
            }
        }

        #endregion Resources
        /// <summary>
        /// The region resource is added before calling the base, so it precedes the resources the
        /// base adds.
        /// </summary>
        protected override void FillAdditionalResources(List<IDataResource> resources)
        {
            RegionArrayResource referenceRes = new RegionArrayResource();
            referenceRes.RegionArray = referenceCharacters.AmrValue.CloneDepth().asList(); 
            resources.Add(referenceRes);

            base.FillAdditionalResources(resources);
        }


        #region Value

        [HMIStatePort]
        [Browsable(true)]
        [HMIBrowsable(true)]
        [AmrType("OcrModel", IsNillable = true)]
        [HMIPortProperty(HMIPortDirection.CanConnectToOut)]
        public AmrOcrModel Value
        {
            get { return (base.Value.IsDefault() ? null : base.Value); }
            set
            {
                if (base.IsEditorOpened) return;

                // Null is stored as a new default model, which reads back as null.
                base.Value = value ?? new AmrOcrModel();
            }
        }

        protected override string GetTextValue()
        {
            return (base.Value.IsDefault() ? "Nil" : base.GetTextValue());
        }

        #endregion Value

    }
}
