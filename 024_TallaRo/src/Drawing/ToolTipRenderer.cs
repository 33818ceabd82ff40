/*
 * Lays out and paints ToolTipDocument spans for owner-drawn WinForms tooltips. Bitmaps come from
 * static Bitmap properties registered per type, or from DrawImageSpan delegates passed per call
 * under a resource name. Measure and Draw walk the spans the same way: image spans advance by
 * their size, and text spans are split by SplitSpanToken and sized token by token with
 * TextRenderer, wrapping when the width would be exceeded. GetToolTipMeasurer and
 * GetToolTipRenderer wrap these as closures over a control and its font.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace TallaRo.Drawing
{
    public static class ToolTipRenderer
    {
        /// <summary>
        /// Called with null graphics when only the size is wanted, from GetImageSize. Returning
        /// null makes the span fall back to its alternate text.
        /// </summary>
        public delegate Size? DrawImageSpan(Graphics graphics, Point location, int lineHeight, object tag = null);

        /// <summary>
        /// Global registry filled by RegisterResources and searched by TryGetImage in insertion
        /// order.
        /// </summary>
        private static readonly List<PropertyInfo> imageProperties;

        static ToolTipRenderer()
        {
            imageProperties = new List<PropertyInfo>();
        }

        /// <summary>
        /// Collects the public and non-public static properties of T that are of type Bitmap and
        /// have a parameterless getter. Calling this twice for one type adds them twice.
        /// </summary>
        public static void RegisterResources<T>()
        {
            imageProperties.AddRange(typeof(T).GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(info => info.PropertyType.Equals(typeof(Bitmap)))
                .Where(info => info.GetMethod != null && !info.GetMethod.GetParameters().Any()));
        }
        
        /// <summary>
        /// Removes every property declared on T, including duplicates left by repeated
        /// registration.
        /// </summary>
        public static void UnregisterResources<T>()
        {
            imageProperties.RemoveAll(p => p.DeclaringType == typeof(T));
        }

        public static string SuggestionIconResourceName => "SuggestionStar";

        /// <summary>
        /// Splits text into layout tokens: runs of letters and digits, runs of whitespace other
        /// than '\n', and each other character alone, with '\n' always its own token. An
        /// all-whitespace text comes back whole. Example: "Hi, you\n" yields "Hi", ",", " ", "you",
        /// "\n".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static IEnumerable<string> SplitSpanToken(string text)
        {
            if (string.IsNullOrEmpty(text))
                yield break;

            if (string.IsNullOrWhiteSpace(text))
            {
                yield return text;
                yield break;
            }

            StringBuilder currentContext = new StringBuilder();
            bool isInWhitespaceSection = false;
            for (int i = 0; i < text.Length; i++)
            {
                if (char.IsWhiteSpace(text[i]) && text[i] != '\n')
                {
                    if (currentContext.Length > 0 && !isInWhitespaceSection)
                    {
                        yield return currentContext.ToString();
                        currentContext.Clear();
                    }

                    currentContext.Append(text[i]);
                    isInWhitespaceSection = true;
                    continue;
                }

                // A run ends when whitespace stops, at punctuation or at '\n'; the pending word or
                // space run is yielded before the current character.
                if (isInWhitespaceSection || !char.IsLetterOrDigit(text[i]) || text[i] == '\n')
                {
                    isInWhitespaceSection = false;
                    if (currentContext.Length > 0)
                    {
                        yield return currentContext.ToString();
                        currentContext.Clear();
                    }
                }

                if (!char.IsLetterOrDigit(text[i]))
                    yield return text[i].ToString();
                else
                    currentContext.Append(text[i]);
            }

            if (currentContext.Length > 0)
            {
                yield return currentContext.ToString();
            }
        }

        public static Size Measure(Graphics graphics, ToolTipDocument document, Font font, int maxWidth = int.MaxValue, bool padding = true, params KeyValuePair<string, DrawImageSpan>[] images)
            => Measure(graphics, document.Spans, font, maxWidth, padding, images);

        /// <summary>
        /// size.Width holds the widest finished line and size.Height the sum of finished line
        /// heights. lineHeight starts at the font height and grows to the tallest image on the
        /// current line.
        /// </summary>
        private static Size Measure(Graphics graphics, IEnumerable<ToolTipDocument.Span> spans, Font font, int maxWidth = int.MaxValue, bool padding = true, params KeyValuePair<string, DrawImageSpan>[] images)
        {
            Size size = Size.Empty;
            int currentLineWidth = 0;
            int lineHeight = font.Height;

            foreach (var span in spans)
            {
                var spanSize = span.GetImageSize(out string alternativeText, images);
                if (alternativeText == null)
                    alternativeText = span.Text;

                if (spanSize != null)
                {
                    // An image that would overflow closes the current line and starts the next one
                    // at its own width.
                    if (spanSize.Value.Width + currentLineWidth > maxWidth)
                    {
                        size.Width = Math.Max(size.Width, currentLineWidth);
                        size.Height += lineHeight;
                        currentLineWidth = spanSize.Value.Width;
                        lineHeight = Math.Max(font.Height, spanSize.Value.Height);
                    }
                    else
                    {
                        currentLineWidth += spanSize.Value.Width;
                        lineHeight = Math.Max(lineHeight, spanSize.Value.Height);
                    }
                }
                else if (!string.IsNullOrEmpty(alternativeText))
                {
                    using (Font sfont = new Font(font, span.Style))
                    {
                        foreach (var token in SplitSpanToken(alternativeText))
                        {
                            // A newline token closes the line and adds half a font height of extra
                            // gap, the same gap Draw adds.
                            if (token == "\n")
                            {
                                size.Width = Math.Max(size.Width, currentLineWidth);
                                currentLineWidth = 0;
                                size.Height += lineHeight + sfont.Height / 2; // Newline is sumarrized with the height
                            }
                            else if (token != "\r")
                            {
                                Size tokenSize = TextRenderer.MeasureText(graphics, token, sfont, new Size(int.MaxValue, int.MaxValue),
                                                    TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);

                                // Single-character tokens never wrap here. Example: maxWidth 100,
                                // line at 80, token "word" 30 wide gives 110 > 100. The line
                                // closes at 80 and the next starts at 30 plus the font height,
                                // matching the indent Draw gives wrapped lines.
                                if (tokenSize.Width + currentLineWidth > maxWidth && token.Length > 1)
                                {
                                    size.Width = Math.Max(size.Width, currentLineWidth);
                                    currentLineWidth = tokenSize.Width + sfont.Height;
                                    size.Height += lineHeight;
                                }
                                else currentLineWidth += tokenSize.Width;
                            }
                        }
                    }
                }
            }
            // Closes the last line, so even an empty span list measures one font height tall.
            size.Width = Math.Max(size.Width, currentLineWidth);
            size.Height += lineHeight;

            if (padding)
            {
                // Reserves Rescale(10) on each axis; Draw shifts its origin by Rescale(5) for the
                // same flag.
                size.Width += Controls.HighDPIHelper.Rescale(10);
                size.Height += Controls.HighDPIHelper.Rescale(10);
            }

            return size;
        }

        public static void Draw(Graphics graphics, ToolTipDocument document, Font font, Rectangle rectangle, bool padding = true, params KeyValuePair<string, DrawImageSpan>[] images) => Draw(graphics, document.Spans, font, rectangle, padding, images);

        private static void Draw(Graphics graphics, IEnumerable<ToolTipDocument.Span> spans, Font font, Rectangle rectangle, bool padding, params KeyValuePair<string, DrawImageSpan>[] images)
        {
            // Moves the origin by the padding and shrinks Width by the same amount, so Right stays
            // where it was.
            if (padding)
            {
                int paddingValue = Controls.HighDPIHelper.Rescale(5);
                rectangle.X += paddingValue;
                rectangle.Y += paddingValue;
                rectangle.Width -= paddingValue;
                rectangle.Height -= paddingValue;
            }

            Point location = rectangle.Location;
            int lineHeight = font.Height;
            foreach (var span in spans)
            {
                var spanSize = span.GetImageSize(out string alternativeText, images);
                if (alternativeText == null)
                    alternativeText = span.Text;

                if (spanSize != null)
                {
                    Size sSize = spanSize.Value;
                    // Same wrap rule as Measure, but tested against rectangle.Right. lineHeight is
                    // settled before drawing so a delegate can centre the image in the line.
                    if (sSize.Width + location.X > rectangle.Right)
                    {
                        location.X = rectangle.Left;
                        location.Y += lineHeight;
                        lineHeight = Math.Max(font.Height, spanSize.Value.Height);
                    }
                    else lineHeight = Math.Max(lineHeight, spanSize.Value.Height);

                    span.DrawImage(graphics, location, lineHeight, out string _, images);
                    location.X += spanSize.Value.Width;
                }
                else
                {
                    using (Font sfont = new Font(font, span.Style))
                    {
                        foreach (var token in SplitSpanToken(alternativeText))
                        {
                            if (token == "\n")
                            {
                                location.X = rectangle.Left;
                                location.Y += lineHeight + sfont.Height / 2; // Newline is sumarrized with the height
                                continue;
                            }

                            Size tokenSize = TextRenderer.MeasureText(graphics, token, sfont, new Size(int.MaxValue, int.MaxValue),
                                TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                            // Here any token, even a single character, wraps when it crosses the
                            // right edge; the next line is indented by the font height.
                            if (tokenSize.Width + location.X > rectangle.Right)
                            {
                                location.X = rectangle.Left + sfont.Height;
                                location.Y += lineHeight;
                            }

                            // The Preserve flags make the text honour the clip and translation
                            // already set on the Graphics.
                            TextRenderer.DrawText(graphics, token, sfont, location, span.Color, TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.PreserveGraphicsTranslateTransform | TextFormatFlags.NoPadding);
                            location.X += tokenSize.Width;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty sequence for the images parameter of DrawDocument.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, DrawImageSpan>> EmptyResources { get { yield break; } }

        /// <summary>
        /// Uses a screen Graphics from window handle zero, no width limit and no delegates. A null
        /// or empty document gives Size.Empty, and a null font falls back to
        /// SystemFonts.DefaultFont.
        /// </summary>
        public static Size Measure(this ToolTipDocument document, Font font = null)
        {
            if (document == null || document.IsEmpty)
                return Size.Empty;

            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                return Measure(graphics, document, font ?? SystemFonts.DefaultFont);
        }

        public static void DrawDocument(this DrawToolTipEventArgs args, ToolTipDocument document, Font font)
        {
            // Background and border are drawn first so the text lands on top, inside args.Bounds
            // with the default padding.
            args.DrawBackground();
            args.DrawBorder();

            Draw(args.Graphics, document, font, args.Bounds);
        }

        public static void DrawDocument(this DrawToolTipEventArgs args, ToolTipDocument document, Font font, IEnumerable<KeyValuePair<string, DrawImageSpan>> images)
        {
            args.DrawBackground();
            args.DrawBorder();

            Draw(args.Graphics, document, font, args.Bounds, true, images?.ToArray() ?? new KeyValuePair<string, DrawImageSpan>[0]);
        }

        public static DrawImageSpan ToDrawImageSpan(this Image image)
            => image == null ? null : new DrawImageSpan((graphics, location, lineHeight, tag) =>
            {
                graphics?.DrawImage(image, new Rectangle(location.X, location.Y + (lineHeight - image.Height) / 2, image.Width, image.Height));
                return image.Size;
            });

        public static bool TryGetImage(string name, out Image image)
        {
            image = null;

            // The name match ignores case and the first registered property wins. GetValue(null)
            // reads the static property, and a value that is not an Image counts as missing.
            var imageProperty = imageProperties.FirstOrDefault(p => string.Equals(name, p.Name, StringComparison.OrdinalIgnoreCase));
            if (imageProperty != null)
            {
                image = imageProperty.GetValue(null) as Image;
            }

            return image != null;
        }

        /// <summary>
        /// The returned function creates a Graphics from the control on every call and evaluates
        /// the font function each time, falling back to control.Font. It passes no image delegates.
        /// </summary>
        public static Func<ToolTipDocument, Size> GetToolTipMeasurer(this Control control, Func<Font> font = null) => document =>
        {
            using (var graphics = control.CreateGraphics())
                return Measure(graphics, document, font?.Invoke() ?? control.Font);
        };

        /// <summary>
        /// Draws with the default padding and no image delegates; the font is resolved per call as
        /// in GetToolTipMeasurer.
        /// </summary>
        public static Action<ToolTipDocument, DrawToolTipEventArgs> GetToolTipRenderer(this Control control, Func<Font> font = null) => (document, args) =>
        {
            args.DrawDocument(document, font?.Invoke() ?? control.Font);
        };
    }
}
