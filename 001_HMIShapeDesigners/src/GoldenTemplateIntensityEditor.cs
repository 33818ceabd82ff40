/*
 * Provides a toolbox button that edits an intensity golden template through a plugin, with an
 * optional alignment input. Value maps a default template to null and null to a new template.
 * FillAdditionalResources adds the absolute coordinate system, then either flags it as default or
 * adds an inAlignment system built from the alignment port value.
 */
using System.Windows.Forms;
using Amr.Base;
using AmrLibrary.Editors;
using HMI.UI.Designers;
using System.Collections.Generic;
using HMI.Serialization;
using WelreVio.Data;
using System.ComponentModel;
using System.Drawing;

namespace HMI.ShapeDesigners
{
    [ToolboxBitmap(typeof(GoldenTemplateIntensityEditor), "CompareGoldenTemplate_Intensity_16.png")]
    [HMIToolbox("Advanced Editors")]
    [Description("Allows to edit Intensity Golden Template")]
    class GoldenTemplateIntensityEditor : ButtonDesignerWithPluginConfiguration<AmrGrayGoldenTemplate>
    {

        #region Variables

        /// <summary>
        /// Starts null because it has no initializer; only the Alignment setter replaces null with
        /// a default system, so the getter can still return null before the first assignment.
        /// </summary>
        private AmrCoordinateSystem2D alignment;

        #endregion

        public GoldenTemplateIntensityEditor()
            : base("GrayGoldenTemplate", "Intensity Golden Template Editor", "CompareGoldenTemplate_Intensity_16.png")
        {
        }

        #region Value

        [HMIStatePort]
        [Browsable(true)]
        [HMIBrowsable(true)]
        [AmrType("GrayGoldenTemplate", IsNillable = true)]
        [HMIPortProperty(HMIPortDirection.CanConnectToOut)]
        public AmrGrayGoldenTemplate Value
        {
            get { return base.Value.IsDefault() ? null : base.Value; }
            set
            {
                if (base.IsEditorOpened) return;

                // Null is stored as a new default template, which the getter reports as null.
                base.Value = value ?? new AmrGrayGoldenTemplate();
            }
        }

        protected override string GetTextValue()
        {
            return (base.Value.IsDefault() ? "Nil" : base.GetTextValue());
        }

        #endregion Value

        #region Behavior

        [Browsable(false)]
        [HMIBrowsable(false)]
        [HMIPortProperty(HMIPortDirection.CanConnectToIn)]
        public AmrCoordinateSystem2D Alignment
        {
            get { return alignment; }

            set
            {
                if (base.IsEditorOpened) return;

                alignment = value ?? new AmrCoordinateSystem2D();
            }
        }

        #endregion

        protected override void FillAdditionalResources(List<IDataResource> resources)
        {
            base.FillAdditionalResources(resources);

            // Absolute alignment
            CoordinateSystemResource abs = CoordinateSystemResource.GetAbsoluteSystem();
            resources.Add(abs);

            // inAlignment
            if (alignment == null || alignment.IsDefault())
            {
                // Covers both the never-set null field and a default system; either way the
                // absolute system becomes the default.
                abs.IsDefault = true;
            }
            else
            {
                // The local shadows the field; this.alignment is the port value.
                CoordinateSystemResource alignment = new CoordinateSystemResource();
                alignment.Transform = this.alignment.AmrValue.CloneDepth().asStruct();
                alignment.Caption = "inAlignment";
                alignment.IsDefault = true;
                resources.Add(alignment);
            }

        }

    }
}
