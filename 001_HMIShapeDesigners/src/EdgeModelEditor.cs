/*
 * Defines five plugin-based editors for edge and gray models on top of ModelEditorBase, each with
 * the same Value pattern. Outside code sees null for an unset model, while the base is given an
 * instance: the getter returns null when the base value IsDefault, and the setter stores a freshly
 * constructed model for null. GetTextValue shows "Nil" in that same default case. Writes to Value
 * are ignored while the editor is open, and every class takes its toolbox bitmap from
 * EdgeModelEditor's resources.
 */
using System.Windows.Forms;
using Amr;
using Amr.Base;
using AmrLibrary.Editors;
using HMI.UI.Designers;
using HMI.Serialization;
using WelreVio.Data;
using System.ComponentModel;
using HMI.UI.Base;
using System.IO.Compression;
using System.Drawing;

namespace HMI.ShapeDesigners
{
    [ToolboxBitmap(typeof(EdgeModelEditor), "CreateModel_16.png")]
    [HMIToolbox("Advanced Editors")]
    [Description("Control allows to edit an Edge Model.")]
    class EdgeModelEditor : ModelEditorBase<AmrEdgeModel>
    {
        /// <summary>
        /// Only the type name and title vary; ModelEditorBase supplies the model icon.
        /// </summary>
        public EdgeModelEditor()
            : base("EdgeModel", "EdgeModel Editor")
        {
        }

        /// <summary>
        /// This Value hides the inherited one rather than overriding it, so code holding the editor
        /// as its base type reads the default instance instead of null.
        /// </summary>
        [HMIStatePort]
        [Browsable(true)]
        [HMIBrowsable(true)]
        [AmrType("EdgeModel", IsNillable = true)]
        [HMIPortProperty(HMIPortDirection.CanConnectToOut)]
        public AmrEdgeModel Value
        {
            // When the stored model IsDefault, for example after null was assigned, this returns
            // null, matching IsNillable = true on the port.
            get { return base.Value.IsDefault() ? null : base.Value; }
            set
            {
                if (base.IsEditorOpened) return;

                // Null becomes a new default model, which the getter turns back into null, so null
                // round-trips without base.Value being set to null.
                base.Value = value ?? new AmrEdgeModel();
            }
        }

        protected override string GetTextValue()
        {
            // Shows "Nil" for a default model instead of the base's text.
            return (base.Value.IsDefault() ? "Nil" : base.GetTextValue());
        }
    }

    /// <summary>
    /// Same pattern as EdgeModelEditor for AmrEdgeModel2; ToolboxBitmap still names
    /// EdgeModelEditor, so the icon comes from that type's resources.
    /// </summary>
    [ToolboxBitmap(typeof(EdgeModelEditor), "CreateModel_16.png")]
    [HMIToolbox("Advanced Editors")]
    [Description("Control allows to edit an Edge Model 2.")]
    class EdgeModel2Editor : ModelEditorBase<AmrEdgeModel2>
    {
        public EdgeModel2Editor()
            : base("EdgeModel2", "EdgeModel2 Editor")
        {
        }

        [HMIStatePort]
        [Browsable(true)]
        [HMIBrowsable(true)]
        [AmrType("EdgeModel2", IsNillable = true)]
        [HMIPortProperty(HMIPortDirection.CanConnectToOut)]
        public AmrEdgeModel2 Value
        {
            get { return base.Value.IsDefault() ? null : base.Value; }
            set
            {
                if (base.IsEditorOpened) return;

                base.Value = value ?? new AmrEdgeModel2();
            }
        }

        protected override string GetTextValue()
        {
            return (base.Value.IsDefault() ? "Nil" : base.GetTextValue());
        }
    }

    /// <summary>
    /// Same pattern again for AmrEdgeModel_Elastic, with the same borrowed bitmap.
    /// </summary>
    [ToolboxBitmap(typeof(EdgeModelEditor), "CreateModel_16.png")]
    [HMIToolbox("Advanced Editors")]
    [Description("Control allows to edit an Edge Model Elastic.")]
    class EdgeModel_ElasticEditor : ModelEditorBase<AmrEdgeModel_Elastic>
    {
        public EdgeModel_ElasticEditor()
            : base("EdgeModel_Elastic", "EdgeModel_Elastic Editor")
        {
        }

        [HMIStatePort]
        [Browsable(true)]
        [HMIBrowsable(true)]
        [AmrType("EdgeModel_Elastic", IsNillable = true)]
        [HMIPortProperty(HMIPortDirection.CanConnectToOut)]
        public AmrEdgeModel_Elastic Value
        {
            get { return base.Value.IsDefault() ? null : base.Value; }
            set
            {
                if (base.IsEditorOpened) return;

                base.Value = value ?? new AmrEdgeModel_Elastic();
            }
        }

        protected override string GetTextValue()
        {
            return (base.Value.IsDefault() ? "Nil" : base.GetTextValue());
        }
    }

    #region Gray Model

    /// <summary>
    /// The gray model editors repeat the edge model pattern, including the EdgeModelEditor toolbox
    /// bitmap.
    /// </summary>
    [ToolboxBitmap(typeof(EdgeModelEditor), "CreateModel_16.png")]
    [HMIToolbox("Advanced Editors")]
    [Description("Control allows to edit a Gray Model.")]
    class GrayModelEditor : ModelEditorBase<AmrGrayModel>
    {
        public GrayModelEditor()
            : base("GrayModel", "GrayModel Editor")
        {
        }

        [HMIStatePort]
        [Browsable(true)]
        [HMIBrowsable(true)]
        [AmrType("GrayModel", IsNillable = true)]
        [HMIPortProperty(HMIPortDirection.CanConnectToOut)]
        public AmrGrayModel Value
        {
            get { return base.Value.IsDefault() ? null : base.Value; }
            set
            {
                if (base.IsEditorOpened) return;

                base.Value = value ?? new AmrGrayModel();
            }
        }

        protected override string GetTextValue()
        {
            return (base.Value.IsDefault() ? "Nil" : base.GetTextValue());
        }
    }

    /// <summary>
    /// Same as GrayModelEditor but for AmrGrayModel2.
    /// </summary>
    [ToolboxBitmap(typeof(EdgeModelEditor), "CreateModel_16.png")]
    [HMIToolbox("Advanced Editors")]
    [Description("Control allows to edit a Gray Model 2.")]
    class GrayModel2Editor : ModelEditorBase<AmrGrayModel2>
    {
        public GrayModel2Editor()
            : base("GrayModel2", "GrayModel2 Editor")
        {
        }

        [HMIStatePort]
        [Browsable(true)]
        [HMIBrowsable(true)]
        [AmrType("GrayModel2", IsNillable = true)]
        [HMIPortProperty(HMIPortDirection.CanConnectToOut)]
        public AmrGrayModel2 Value
        {
            get { return base.Value.IsDefault() ? null : base.Value; }
            set
            {
                if (base.IsEditorOpened) return;

                base.Value = value ?? new AmrGrayModel2();
            }
        }

        protected override string GetTextValue()
        {
            return (base.Value.IsDefault() ? "Nil" : base.GetTextValue());
        }
    }

    #endregion Gray Model
}
