using System.Drawing;

namespace TallaRo.Data.Dialogs.DeepLearning.SampleEditor
{
    /// <summary>
    /// The layer that shows a heatmap of the service over the image, stretched to the image's size.
    /// </summary>
    public class HeatmapLayer : RegionShape
    {
        public HeatmapLayer() : base(1, 1)
        {
        }

        /// <summary>
        /// True while no heatmap is shown.
        /// </summary>
        public bool Empty { get; private set; } = true;

        public void SetBitmap(Bitmap bitmap)
        {
            DrawShape((g, brush) => g.DrawImage(bitmap, 0, 0, Size.Width, Size.Height), false);
            bitmap.Dispose();
            Empty = false;
        }

        public override void Clear()
        {
            base.Clear();
            Empty = true;
        }
    }
}
