/*
 * Draws a rectangle frame in frame and shadow colors chosen by the caller, using the display's pen
 * widths, with the shadow pass first; the single-argument Paint draws with the graphics transform
 * removed.
 */
namespace TallaRo.Data.Dialogs.DeepLearning
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using TallaRo.Data;
	using WelreVio.Data;

	internal class FrameRectangle:TallaRo.Shapes.Rectangle, IDisposable
	{
		private readonly Pen shadowPen;
		private readonly Pen linePen;

		public FrameRectangle(IDisplay display, Color frame, Color shadow) : base(display)
		{
			shadowPen = new Pen(shadow, Display.ShadowPen.Width);
			linePen = new Pen(frame, Display.ShapePen.Width);
		}

		public override void Paint(PaintEventArgs e)
		{
			// The current transform is saved so that base.Paint draws in untransformed coordinates
			// and later drawing keeps its transform.
			var tempMatrix = e.Graphics.Transform;
			e.Graphics.ResetTransform();
			base.Paint(e);
			e.Graphics.Transform = tempMatrix;
		}

		public override void Paint(PaintEventArgs e, CoordinateSystemResource system)
		{
			Paint(e, shadowPen, system);
			Paint(e, linePen, system);
		}

		public void Dispose()
		{
			shadowPen.Dispose();
			linePen.Dispose();
		}
	}
}
