/*
 * Outlines a box in two passes, a solid shadow stroke and then a dashed stroke, each with its own
 * pen built from the display's colors and widths; Dispose releases both pens.
 */
namespace TallaRo.Data.Dialogs.DeepLearning
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using WelreVio.Data;

	internal class DashedBox:Box, IDisposable
	{
		private readonly Pen shadowPen;
		private readonly Pen linePen;

		public DashedBox(IDisplay display) : base(display)
		{
			shadowPen = new Pen(Display.ShadowPen.Color, Display.ShadowPen.Width);
			linePen = new Pen(Display.ShapePen.Color, Display.ShapePen.Width);
			linePen.DashPattern = new float[] { 4, 4 };
			Brush = null;
		}

		public override void Paint(PaintEventArgs e, CoordinateSystemResource system)
		{
			// The shadow goes first so that the dashed line is drawn on top of it.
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
