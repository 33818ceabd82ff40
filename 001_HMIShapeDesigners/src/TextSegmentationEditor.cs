/*
 * Provides a toolbox button that edits a text segmentation through a plugin, feeding it a region
 * of interest and that region's alignment as inputs. Both inputs start as default objects and fall
 * back to new defaults when set to null. FillAdditionalResources first lets the base add its
 * resources, then adds a one-rectangle collection captioned inRoi and a coordinate system
 * captioned inRoiAlignment, and renames the background image resource to inImage. Unlike the other
 * model editors, Value is not nillable and is passed through unchanged.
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
using System.Linq;

namespace HMI.ShapeDesigners
{
    [ToolboxBitmap(typeof(TextSegmentationEditor), "SegmentCharacters_16.png")]
    [HMIToolbox("Advanced Editors")]
    [Description("Allows to edit text segmentation model")]
    class TextSegmentationEditor : ButtonDesignerWithPluginConfiguration<AmrTextSegmentation>
    {

        #region Variables

        /// <summary>
        /// Kept non-null by the constructor and Roi setter, since FillAdditionalResources reads its
        /// AmrValue without a check.
        /// </summary>
        private AmrRectangle2D roi;
        /// <summary>
        /// Starts as a default coordinate system and is set only through RoiAlignment; FillAdditionalResources reads it
        /// directly.
        /// </summary>
        private AmrCoordinateSystem2D roiAlignment;

        #endregion Variables

        public TextSegmentationEditor()
            : base("TextSegmentation", "TextSegmentation Editor", "SegmentCharacters_16.png")
        {

            roi = new AmrRectangle2D();
            roiAlignment = new AmrCoordinateSystem2D();
        }

        #region Properties

        [Browsable(false)]
        [HMIBrowsable(false)]
        [AmrType("Rectangle2D", IsNillable = true)]
        [HMIPortProperty(HMIPortDirection.CanConnectToIn)]
        public AmrRectangle2D Roi
        {

            get { return roi; }
            set
            {
                if (base.IsEditorOpened) return;

                roi = value ?? new AmrRectangle2D();
            }
        }

        [Browsable(false)]
        [HMIBrowsable(false)]
        [AmrType("CoordinateSystem2D", IsNillable = true)]
        [HMIPortProperty(HMIPortDirection.CanConnectToIn)]
        public AmrCoordinateSystem2D RoiAlignment
        {

            get { return roiAlignment; }
            set
            {
                if (base.IsEditorOpened) return;

                roiAlignment = value ?? new AmrCoordinateSystem2D();
            }
        }

        #endregion Resources
        protected override void FillAdditionalResources(List<IDataResource> resources)
        {
            base.FillAdditionalResources(resources);

            // Rois
            Rectangle2DCollectionResource roiRes = new Rectangle2DCollectionResource();
            // The collection is typed for Rectangle2D and holds exactly one entry, the current
            // roi.
            roiRes.Rectangles = new Amr.List(new TypeRef("Rectangle2D"));
            roiRes.Rectangles.asList().Add(roi.AmrValue.CloneDepth());
            roiRes.Caption = "inRoi";
            resources.Add(roiRes);

            // Roi alignment

            CoordinateSystemResource alignment = new CoordinateSystemResource();
            alignment.Transform = roiAlignment.AmrValue.CloneDepth().asStruct();
            alignment.Caption = "inRoiAlignment";
            resources.Add(alignment);

            // Image

            IDataResource image = resources.FirstOrDefault(i => i is BackgroundImageResource);

            // Only the first background image resource is renamed, and only if the base added one;
            // this must stay after the base call.
            if (image != null)
                image.Identifier = "inImage";

        }

        #region Value

        [HMIStatePort]
        [Browsable(true)]
        [HMIBrowsable(true)]
        [AmrType("TextSegmentation", IsNillable = false)]
        [HMIPortProperty(HMIPortDirection.CanConnectToOut)]
        public AmrTextSegmentation Value
        {
            // No nil mapping here: a default segmentation is returned as is, matching IsNillable =
            // false.
            get { return base.Value; }
            set
            {
                if (base.IsEditorOpened) return;

                // Null is still replaced with a new default segmentation.
                base.Value = value ?? new AmrTextSegmentation();
            }
        }

        #endregion Value

    }
}
