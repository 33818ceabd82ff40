/*
 * Outlines an ellipse with a solid shadow stroke and then a dashed stroke, using its own pens
 * taken from the display's colors and widths; Dispose releases them.
 */
namespace TallaRo.Data.Dialogs.DeepLearning
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using WelreVio.Data;

	internal class DashedEllipse:EllipseRectangle, IDisposable
	{
		private readonly Pen shadowPen;
		private readonly Pen linePen;

		public DashedEllipse(IDisplay display) : base(display)
		{
			shadowPen = new Pen(Display.ShadowPen.Color, Display.ShadowPen.Width);
			linePen = new Pen(Display.ShapePen.Color, Display.ShapePen.Width);
			// GDI+ scales dash entries by pen width, so at width 2 each dash and gap is 8 units
			// long.
			linePen.DashPattern = new float[] { 4, 4 };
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
