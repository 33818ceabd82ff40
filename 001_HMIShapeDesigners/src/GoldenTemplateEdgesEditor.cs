/*
 * Provides a toolbox button that edits an edge golden template through a plugin and passes an
 * optional alignment to it. Value maps a default template to null, and Alignment is an input port
 * replaced by a default coordinate system when set to null. FillAdditionalResources adds the
 * absolute coordinate system and, when the alignment is not default, a second system captioned
 * inAlignment built from it; otherwise the absolute system is flagged as the default one.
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
    [ToolboxBitmap(typeof(GoldenTemplateEdgesEditor), "CompareGoldenTemplate_Edges_16.png")]
    [HMIToolbox("Advanced Editors")]
    [Description("Allows to edit Edge Golden Template")]
    class GoldenTemplateEdgesEditor : ButtonDesignerWithPluginConfiguration<AmrEdgeGoldenTemplate>
    {

        #region Variables

        /// <summary>
        /// Holds a default coordinate system until Alignment is set; FillAdditionalResources calls IsDefault on it.
        /// </summary>
        private AmrCoordinateSystem2D alignment = new AmrCoordinateSystem2D();

        #endregion

        public GoldenTemplateEdgesEditor()
            : base("EdgeGoldenTemplate", "Edge Golden Template Editor", "CompareGoldenTemplate_Edges_16.png")
        {
        }

        #region Value

        [HMIStatePort]
        [Browsable(true)]
        [HMIBrowsable(true)]
        [AmrType("EdgeGoldenTemplate", IsNillable = true)]
        [HMIPortProperty(HMIPortDirection.CanConnectToOut)]
        public AmrEdgeGoldenTemplate Value
        {
            get { return base.Value.IsDefault() ? null : base.Value; }
            set
            {
                if (base.IsEditorOpened) return;

                // Null becomes a new default template, which reads back as null.
                base.Value = value ?? new AmrEdgeGoldenTemplate();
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

                // Substituting a default keeps the field non-null for the IsDefault call in
                // FillAdditionalResources.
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
            if (alignment.IsDefault())
            {
                // A default alignment means no real input, so the absolute system takes the
                // default flag.
                abs.IsDefault = true;
            }
            else
            {
                // This local shadows the field, which is why the transform is read through
                // this.alignment.
                CoordinateSystemResource alignment = new CoordinateSystemResource();
                alignment.Transform = this.alignment.AmrValue.CloneDepth().asStruct();
                alignment.Caption = "inAlignment";
                // Here inAlignment is flagged default and abs keeps whatever flag
                // GetAbsoluteSystem gave it.
                alignment.IsDefault = true;
                resources.Add(alignment);
            }

        }

    }
}
