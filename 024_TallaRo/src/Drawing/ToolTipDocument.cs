/*
 * Builds tooltip content as an ordered list of styled spans through chainable Add methods, each
 * returning the same document. Images are stored as text spans of the form ![alt](resource).
 * Span.GetImageSize and Span.DrawImage parse that text back and resolve it first against
 * caller-supplied delegates, then against resources registered with ToolTipRenderer. Line breaks
 * are spans equal to Span.NewLine, and two documents are equal when their span sequences match
 * element by element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;

namespace TallaRo.Drawing
{
    public class ToolTipDocument : IEquatable<ToolTipDocument>
    {
        public IEnumerable<Span> Spans => spans;

        private readonly List<Span> spans;

        public bool IsEmpty => (spans == null || spans.Count == 0);

        public ToolTipDocument()
        {
            this.spans = new List<Span>();
        }

        public ToolTipDocument Add(Span span)
        {
            spans.Add(span);
            return this;
        }

        public ToolTipDocument AddImage(string resourceName, string alternateText = null, object tag = null)
        {
            spans.Add(Span.CreateImage(resourceName, alternateText, tag));
            return this;
        }

        public ToolTipDocument AddText(string text, FontStyle style, Color color)
        {
            spans.Add(Span.CreateText(text, style, color));
            return this;
        }
        
        public ToolTipDocument AddText(string text, FontStyle style = FontStyle.Regular)
        {
            spans.Add(Span.CreateText(text, style));
            return this;
        }

        /// <summary>
        /// Inserts the image named "SuggestionStar". It shows only if a resource property of that
        /// name (matched ignoring case) was registered, or if the caller passes a delegate under
        /// that exact key.
        /// </summary>
        public ToolTipDocument AddSuggestionIcon() => AddImage(ToolTipRenderer.SuggestionIconResourceName);

        public ToolTipDocument FeedLine()
        {
            spans.Add(Span.NewLine);
            return this;
        }

        /// <summary>
        /// Adds a break only when spans follow the last NewLine. For [text, NewLine] the reversed
        /// scan stops at once and nothing is added; for [text] one NewLine is added; an empty
        /// document stays empty.
        /// </summary>
        public ToolTipDocument FeedNonEmptyLine()
        {
            if (spans.Reverse<Span>().TakeWhile(s => s != Span.NewLine).Any())
            {
                FeedLine();
            }
            return this;
        }

        /// <summary>
        /// A null document is ignored. The spans are copied at this moment, so later additions to
        /// the other document do not appear here.
        /// </summary>
        public ToolTipDocument AddDocument(ToolTipDocument document)
        {
            if (document != null)
            {
                spans.AddRange(document.Spans);
            }
            return this;
        }

        /// <summary>
        /// Lets a conditional step stay inside a fluent chain; context runs on this same document.
        /// </summary>
        public ToolTipDocument AddIf(bool condition, Action<ToolTipDocument> context)
        {
            if (condition)
                context(this);
            return this;
        }

        /// <summary>
        /// Joins the span texts, so images appear in their ![alt](name) form. DefaultIfEmpty makes
        /// an empty document return null instead of throwing.
        /// </summary>
        public override string ToString() => Spans.Select(span => span.Text).DefaultIfEmpty().Aggregate((curr, span) => curr + span);

        public bool Equals(ToolTipDocument other)
        {
            return other != null && Spans.SequenceEqual(other.Spans);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ToolTipDocument);
        }

        public override int GetHashCode()
        {
            // XOR of span hashes from a fixed seed does not depend on order, so documents equal by
            // SequenceEqual always hash alike. Reordered documents collide, and two identical
            // spans cancel each other out.
            return Spans.Select(s => s.GetHashCode()).Aggregate(6549127, (curr, code) => curr ^ code);
        }

        public static bool operator ==(ToolTipDocument left, ToolTipDocument right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (left is null)
                return false;
            if (right is null)
                return false;

            return left.Equals(right);
        }

        public static bool operator != (ToolTipDocument left, ToolTipDocument right) => !(left == right);

        [EditorBrowsable(EditorBrowsableState.Never)]
        public struct Span : IEquatable<Span>
        {
            /// <summary>
            /// Uses Black rather than SystemColors.ControlText, so a "\n" span made through
            /// CreateText does not equal NewLine, and FeedNonEmptyLine does not count it as a
            /// break.
            /// </summary>
            public static Span NewLine { get; } = new Span("\n", FontStyle.Regular, Color.Black, null);


            public string Text { get; }

            public FontStyle Style { get; }

            public Color Color { get; }

            public object Tag { get; }

            private Span(string text) : this(text, FontStyle.Regular, SystemColors.ControlText, null) { }

            /// <summary>
            /// A null alternateText yields "![](name)". The name must fit the image group of
            /// ImageRegex, or the span later renders as its literal text.
            /// </summary>
            public static Span CreateImage(string resourceName, string alternateText = null, object tag = null) => new Span("![" + alternateText + "](" + resourceName + ")", FontStyle.Regular, SystemColors.ControlText, tag);


            public static Span CreateText(string text, FontStyle style, Color color) => new Span(text, style, color, null);

            public static Span CreateText(string text, FontStyle style = FontStyle.Regular) => new Span(text, style, SystemColors.ControlText, null);

            private Span(string text, FontStyle style, Color color, object tag)
            {
                this.Text = text;
                this.Style = style;
                this.Color = color;
                this.Tag = tag;
            }


            /// <summary>
            /// The alt group takes any characters except ']'. The image group takes word
            /// characters, whitespace and #$^!, only.
            /// </summary>
            private static readonly Regex ImageRegex = new Regex(@"!\[(?<alt>[^]]*)\]\((?<image>[#$^!\w\d_,\s]*)\)", RegexOptions.IgnoreCase | RegexOptions.Compiled);


            public override string ToString() => "Span";
            
            /// <summary>
            /// An exact, case-sensitive key in images is called with null graphics and its size is
            /// used; otherwise a registered resource's size is used. An unknown name returns null
            /// with alternateText set, and non-image text returns null with alternateText null.
            /// </summary>
            public Size? GetImageSize(out string alternateText, params KeyValuePair<string, ToolTipRenderer.DrawImageSpan>[] images)
            {
                if (!string.IsNullOrEmpty(Text) && Text.StartsWith("![") && Text.EndsWith(")"))
                {
                    var match = ImageRegex.Match(Text);
                    if (match.Success)
                    {
                        alternateText = match.Groups["alt"].Value;
                        string resourceName = match.Groups["image"].Value;

                        if (images != null)
                        {
                            var pairs = images.Where(pair => string.Equals(pair.Key, resourceName));
                            if (pairs.Any()) return pairs.First().Value(null, Point.Empty, 0, this.Tag);
                        }

                        if (ToolTipRenderer.TryGetImage(resourceName, out Image image))
                            return image.Size;

                        return null;
                    }
                }
                alternateText = null;
                return null;
            }

            /// <summary>
            /// Uses the same lookup order as GetImageSize. A delegate receives the line height and
            /// the tag, while a registered resource is drawn at its own size with its top at
            /// location.
            /// </summary>
            public bool DrawImage(Graphics graphics, Point location, int lineHeight, out string alternateText, params KeyValuePair<string, ToolTipRenderer.DrawImageSpan>[] images)
            {
                if (Text.StartsWith("![") && Text.EndsWith(")"))
                {
                    var match = ImageRegex.Match(Text);
                    if (match.Success)
                    {
                        alternateText = match.Groups["alt"].Value;
                        string resourceName = match.Groups["image"].Value;
                        
                        var pairs = images?.Where(pair => string.Equals(pair.Key, resourceName));
                        if (pairs != null && pairs.Any())
                        {
                            pairs.First().Value(graphics, location, lineHeight, Tag);
                            return true;
                        }

                        if (ToolTipRenderer.TryGetImage(resourceName, out Image image))
                        {
                            graphics.DrawImage(image, location.X, location.Y, image.Width, image.Height);
                            return true;
                        }

                        return false;
                    }
                }
                alternateText = null;
                return false;
            }
            
            public bool Equals(Span other)
            {
                // Tag is compared by reference, so spans holding equal but separately boxed tags
                // differ.
                return Style == other.Style && Color.Equals(other.Color) && string.Equals(Text, other.Text)
                    && Tag == other.Tag;
            }

            public override bool Equals(object obj)
            {
                if (obj is Span)
                {
                    var other = (Span)obj;
                    return Equals(other);
                }
                return false;
            }

            public override int GetHashCode() => 234876 ^ (Text?.GetHashCode() ?? 0) ^ Style.GetHashCode();
            
            public static bool operator ==(Span left, Span right) => left.Equals(right);

            public static bool operator !=(Span left, Span right) => !(left.Equals(right));
        }
    }
}
