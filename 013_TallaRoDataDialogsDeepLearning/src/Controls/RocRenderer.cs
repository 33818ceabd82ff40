/*
 * Draws a two-metric classifier curve chart onto a GDI+ surface. The mode picks which point
 * metrics go on X and Y. The origin is shifted inward, then the code draws axes with arrowheads,
 * five labelled ticks per axis, each series as a sorted polyline with dots, and finally larger
 * markers for points whose T equals the threshold. All world-to-screen mapping reads one Context
 * passed by ref, and threshold markers are queued during the series loop so they are painted over
 * every curve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    public static class RocRenderer
    {
        /// <summary>
        /// Pixel diameter of the threshold marker; it also sets tick length (MarkSize - 2 = 6) and
        /// the gap below X-axis labels.
        /// </summary>
        private const int MarkSize = 8;

        /// <summary>
        /// Normal shares Enabled's value; only Disabled changes anything, turning axes and labels
        /// gray.
        /// </summary>
        public enum ROCControlState
        {
            Enabled,
            Disabled,
            Normal = Enabled
        }

        /// <summary>
        /// Holds the chosen X/Y metrics and the world window: world minX..minX+rangeX maps to
        /// 0..width, and minY..minY+rangeY maps to height..0.
        /// </summary>
        private struct Context
        {
            public Config.RocPoint.ValueX vx;
            public Config.RocPoint.ValueY vy;
            public double minX;
            public double rangeX;
            public double minY;
            public double rangeY;
            public int width;
            public int height;
        }

        /// <summary>
        /// Unpacks the parameter object into the full overload; any exception thrown while drawing
        /// is caught and discarded here, so the caller gets no signal.
        /// </summary>
        public static void Paint(Graphics g, RocRendererParameters p)
        {
            try
            {
                Paint(g, p.Width, p.Height, p.Border, p.Threshold, p.Mode, p.Series, p.Font, p.State, p.RangeX, p.RangeY, p.MinX, p.MinY);
            }
            catch { }
        }

        public static void Paint(Graphics g, int width, int height, int border, float? threshold, ROCGraph.ROCMode mode, List<RocSeries> series,
            Font font, ROCControlState state, double rangeX, double rangeY, double minX, double minY)
        {
            // F1/NMCC is the default, so a mode matched by none of the branches below is drawn as
            // NMCC against F1.
            Context ctx = new Context(){
                minX = minX, rangeX = rangeX, minY = minY, rangeY = rangeY,
                width = width, height = height,
                vx = Config.RocPoint.ValueX.F1, vy = Config.RocPoint.ValueY.NMCC,
            };
            if (mode == ROCGraph.ROCMode.NMCC_F1)
            {
                ctx.vx = Config.RocPoint.ValueX.F1;
                ctx.vy = Config.RocPoint.ValueY.NMCC;
            }
            else if (mode == ROCGraph.ROCMode.Recall_FPR)
            {
                ctx.vx = Config.RocPoint.ValueX.FPR;
                ctx.vy = Config.RocPoint.ValueY.Recall;
            }
            else if (mode == ROCGraph.ROCMode.Precision_Recall)
            {
                ctx.vx = Config.RocPoint.ValueX.Recall;
                ctx.vy = Config.RocPoint.ValueY.Precision;
            }
            else if (mode == ROCGraph.ROCMode.Recall_NFPR)
            {
                ctx.vx = Config.RocPoint.ValueX.NFPR;
                ctx.vy = Config.RocPoint.ValueY.Recall;
            }
            else if (mode == ROCGraph.ROCMode.TPR_NPrecision)
            {
                ctx.vx = Config.RocPoint.ValueX.NPrecision;
                ctx.vy = Config.RocPoint.ValueY.Recall;
            }
            // 以下參數可以讓繪圖較平滑
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            // Moves the origin right by border + 5 and down by border - 5; with border 20, world
            // drawing starts at (25, 15).
            g.TranslateTransform(border + 5, border - 5);
            // ROC mode gets a light diagonal from world (0,0) to (1,1), the chance line.
            if (mode == ROCGraph.ROCMode.Recall_FPR)
            {
                int x1, y1, x2, y2;
                WorldToScreen(0, 0, out x1, out y1, ref ctx);
                WorldToScreen(1, 1, out x2, out y2, ref ctx);
                g.DrawLine(Pens.LightGray, x1, y1, x2, y2);
            }
            else if (mode == ROCGraph.ROCMode.Precision_Recall)
            {
                int x1, y1, x2, y2;
                // Precision/recall mode gets a light horizontal reference at precision 0.5.
                WorldToScreen(0, 0.5, out x1, out y1, ref ctx);
                WorldToScreen(1, 0.5, out x2, out y2, ref ctx);
                g.DrawLine(Pens.LightGray, x1, y1, x2, y2);
            }
            // 繪製座標軸
            int axisLength = global::TallaRo.Controls.HighDPIHelper.Rescale(2);
            Pen axisColor = Pens.Black;
            if(state == ROCControlState.Disabled){
                axisColor = Pens.Gray;
            }
            g.DrawLine(axisColor, 0, height, width, height);
            g.DrawLine(axisColor, axisLength, axisLength, 0, 0);
            g.DrawLine(axisColor, -axisLength, axisLength, 0, 0);
            g.DrawLine(axisColor, 0, 0, 0, height);
            g.DrawLine(axisColor, width - axisLength, height + axisLength, width, height);
            g.DrawLine(axisColor, width - axisLength, height - axisLength, width, height);
            // Light gray top and right edges close the plot frame.
            g.DrawLine(Pens.LightGray, 0, 0, width, 0);
            g.DrawLine(Pens.LightGray, width, 0, width, height);
            // Labels use a font one unit smaller than the given one, disposed after both axes are
            // labelled.
            using (var f = new Font(font.FontFamily, font.Size - 1, FontStyle.Regular, font.Unit))
            {
                Brush textColor = Brushes.Black;
                if (state == ROCControlState.Disabled)
                {
                    textColor = Brushes.Gray;
                }
                // Y ticks are height/4 apart; only i = 1..3 get a tick mark, while all five get
                // labels.
                int unit = height / 4;
                for (int i = 0; i < 5; i++)
                {
                    int y = unit * i;
                    int x = -3;
                    if (i != 4 && i != 0)
                    {
                        g.DrawLine(axisColor, x, y, x + MarkSize - 2, y);
                    }
                    // Label is 1 - rangeY/4*i, ignoring minY; with rangeY 1 this gives 1, 0.75,
                    // 0.5, 0.25, and the bottom is forced to "0". G2 keeps two significant digits,
                    // so 0.125 prints as "0.13".
                    string s = (1 - ctx.rangeY / 4 * i).ToString("G2");
                    if(i == 4)
                    {
                        s = "0";
                    }
                    var size = g.MeasureString(s, f);
                    // Right-aligns the text just left of the tick and centres it vertically on the
                    // tick's y.
                    g.DrawString(s, f, textColor, x - (int)size.Width, y - (int)(size.Height / 2));
                }
                // X labels are rangeX/4*i, with the first forced to "0"; rangeX 1 gives 0, 0.25,
                // 0.5, 0.75, 1, each centred under its tick.
                unit = width / 4;
                for (int i = 0; i < 5; i++)
                {
                    int x = unit * i;
                    int y = height - 3;
                    if (i != 4 && i != 0)
                    {
                        g.DrawLine(axisColor, x, y, x, y + MarkSize - 2);
                    }
                    string s = (ctx.rangeX / 4 * i).ToString("G2");
                    if (i == 0)
                    {
                        s = "0";
                    }
                    var size = g.MeasureString(s, f);
                    g.DrawString(s, f, textColor, x - (int)size.Width / 2, y + MarkSize - 1);
                }
            }
            // 繪製曲線
            var markersToDraw = new List<Tuple<Point, Color>>();
            foreach (var collection in series)
            {
                var points = collection.Points;
                if (points != null && points.Count > 0)
                {
                    // 先將所有點轉換為畫面座標
                    var screenPoints = new List<Tuple<float?, Point>>();
                    Point? thresholdPoint = null;
                    for (int i = 0; i < points.Count; i++)
                    {
                        var point = points[i];
                        int px, py;
                        // Points whose chosen X or Y metric is null are skipped entirely.
                        if (RocToScreen(point, out px, out py, ref ctx))
                        {
                            screenPoints.Add(Tuple.Create<float?, Point>(threshold, new Point(px, py)));
                            // With float.Epsilon as tolerance this is effectively exact equality;
                            // if several points match, the last one in the list is kept.
                            if (threshold != null && Math.Abs(point.T - (float)threshold) <= float.Epsilon)
                            {
                                thresholdPoint = new Point(px, py);
                            }
                        }
                    }
                    // 依序連接所有曲線資料點
                    if (screenPoints.Any())
                    {
                        // Every tuple carries the same threshold, so Distinct removes duplicate
                        // screen positions; sorting by X then Y makes the polyline run left to
                        // right.
                        var pts = screenPoints.Distinct().OrderBy(p => p.Item2.X).ThenBy(p => p.Item2.Y).ToArray();
                        if (pts.Any())
                        {
                            // Curve uses the series colour at alpha 200 with a DPI-scaled 1px
                            // width.
                            using (var pen = new Pen(Color.FromArgb(200, collection.Color), global::TallaRo.Controls.HighDPIHelper.Rescale(1f)))
                            {
                                // p1 starts at the first point, so the first DrawLine is
                                // zero-length and each later one joins consecutive sorted points.
                                Point p1 = pts[0].Item2;
                                for (int i = 0; i < pts.Length; i++)
                                {
                                    g.DrawLine(pen, p1, pts[i].Item2);
                                    p1 = pts[i].Item2;
                                }
                            }
                        }
                    }
                    using (var brush = new SolidBrush(collection.Color))
                    {
                        // 繪製曲線資料點
                        for (int i = 0; i < screenPoints.Count; i++)
                        {
                            // Dots are drawn in original point order from the unsorted,
                            // undeduplicated list.
                            var p = screenPoints[i].Item2;
                            // m is the DPI-scaled radius; the circle is 2m+1 wide, starting at (X
                            // - m, Y - m) so it is centred on the pixel.
                            float m = 1 * global::TallaRo.Controls.HighDPIHelper.Rescale(1f);
                            var size = new SizeF(2 * m + 1, 2 * m + 1);
                            var point = new PointF(p.X - m, p.Y - m);
                            g.FillEllipse(brush, new RectangleF(point, size));
                        }
                        // Queues the matched point with the fully opaque series colour for the
                        // marker pass.
                        if (thresholdPoint != null)
                        {
                            var color = brush.Color;
                            markersToDraw.Add(Tuple.Create(thresholdPoint.Value, color));
                        }
                    }
                }
            }
            // 繪製目前所選閥值之資料點
            foreach (var item in markersToDraw)
            {
                var p = item.Item1;
                // r1 is an 8x8 box centred on the point; r2 shrinks it by 1 on each side to 6x6,
                // giving a filled dot with a black rim and a light yellow inner ring.
                var r1 = new Rectangle(p.X - (MarkSize / 2), p.Y - (MarkSize / 2), MarkSize, MarkSize);
                var r2 = Rectangle.Inflate(r1, -1, -1);
                using (var brush = new SolidBrush(item.Item2))
                {
                    g.FillEllipse(brush, r1);
                }
                g.DrawEllipse(Pens.Black, r1);
                g.DrawEllipse(Pens.LightYellow, r2);
            }
            // Clears the translation so later drawing on this Graphics is unshifted; this also
            // drops any transform the caller had set.
            g.ResetTransform();
        }

        /// <summary>
        /// Reads the two metrics chosen by the mode from the point and maps them through the shared
        /// window.
        /// </summary>
        private static bool RocToScreen(Config.RocPoint point, out int px, out int py, ref @Context ctx)
        {
            var x = point.GetX(ctx.vx);
            var y = point.GetY(ctx.vy);
            return WorldToScreen(x, y, out px, out py, ref ctx);
        }

        /// <summary>
        /// Nullable arithmetic makes rx or ry null when either input is null, returning false with
        /// px = py = 0. Example: minX 0, rangeX 1, width 200, wx 0.5 gives px 100; minY 0, rangeY
        /// 1, height 200, wy 0.25 gives py 200 - 50 = 150, since screen Y grows downward.
        /// </summary>
        private static bool WorldToScreen(double? wx, double? wy, out int px, out int py, ref @Context ctx)
        {
            px = 0;
            py = 0;
            var rx = (wx - ctx.minX) / ctx.rangeX;
            var ry = (wy - ctx.minY) / ctx.rangeY;
            if (rx == null || ry == null)
            {
                return false;
            }
            var screenX = (float)(rx * ctx.width);
            var screenY = (float)(ctx.height - ry * ctx.height);
            px = (int)Math.Floor(screenX);
            py = (int)Math.Floor(screenY);
            return true;
        }
    }

}
