using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using BravaRex;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// Keeps a native value of the configuration and writes it to XML as text. A missing or
    /// empty text reads back as the empty value (Empty: none, unless a serializer has one).
    /// </summary>
    public abstract class TextSerializer<T> : IDisposable where T : class, IDisposable
    {
        protected TextSerializer()
        {
            Value = Empty();
        }

        protected TextSerializer(T value)
        {
            Value = value;
        }

        [XmlIgnore]
        public T Value { get; set; }

        [XmlText]
        public string Text
        {
            get { return Value == null ? "" : Write(Value); }
            set
            {
                Value?.Dispose();
                Value = string.IsNullOrWhiteSpace(value) ? Empty() : Read(value.Trim());
            }
        }

        protected virtual T Empty() => null;

        protected abstract string Write(T value);

        protected abstract T Read(string text);

        protected static string F(double value) => value.ToString("R", CultureInfo.InvariantCulture);

        protected static double D(string text) => double.Parse(text, CultureInfo.InvariantCulture);

        public virtual void Dispose()
        {
            Value?.Dispose();
        }
    }

    /// <summary>
    /// A histogram as "start binSize value value …".
    /// </summary>
    public class HistogramTextSerializer : TextSerializer<Histogram>
    {
        public HistogramTextSerializer()
        {
        }

        public HistogramTextSerializer(Histogram value) : base(value)
        {
        }

        protected override Histogram Empty() => new Histogram();

        protected override string Write(Histogram value)
        {
            return string.Join(" ", new[] { F(value.DomainStart), F(value.BinSize) }.Concat(value.ToArray().Select(F)));
        }

        protected override Histogram Read(string text)
        {
            var parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            float start = (float)D(parts[0]), binSize = (float)D(parts[1]);
            int count = parts.Length - 2;
            var histogram = new Histogram(start, start + binSize * count, count);
            for (int i = 0; i < count; i++)
                histogram[i] = D(parts[i + 2]);
            return histogram;
        }
    }

    /// <summary>
    /// A confusion table as "truePositive falsePositive trueNegative falseNegative".
    /// </summary>
    public class ConfusionTableTextSerializer : TextSerializer<ConfusionTable>
    {
        public ConfusionTableTextSerializer()
        {
        }

        public ConfusionTableTextSerializer(ConfusionTable value) : base(value)
        {
        }

        protected override ConfusionTable Empty() => new ConfusionTable();

        protected override string Write(ConfusionTable value)
        {
            return string.Join(" ", value.TruePositive, value.FalsePositive, value.TrueNegative, value.FalseNegative);
        }

        protected override ConfusionTable Read(string text)
        {
            var parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToArray();
            return new ConfusionTable { TruePositive = parts[0], FalsePositive = parts[1], TrueNegative = parts[2], FalseNegative = parts[3] };
        }
    }

    /// <summary>
    /// A path as "closed x y x y …" (closed is 1 or 0).
    /// </summary>
    public class PathTextSerializer : TextSerializer<Path>
    {
        public PathTextSerializer()
        {
        }

        public PathTextSerializer(Path value) : base(value)
        {
        }

        protected override string Write(Path value)
        {
            return string.Join(" ", new[] { value.Closed ? "1" : "0" }.Concat(value.ToArray().SelectMany(p => new[] { F(p.X), F(p.Y) })));
        }

        protected override Path Read(string text)
        {
            var parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var points = new List<Point2D>();
            for (int i = 1; i + 1 < parts.Length; i += 2)
                points.Add(new Point2D((float)D(parts[i]), (float)D(parts[i + 1])));
            return new Path(points, parts[0] == "1");
        }
    }

    /// <summary>
    /// Named histograms (one per class), each written as an element with the name as attribute.
    /// </summary>
    public class HistogramStringPairTextSerializer : IDisposable
    {
        public class Entry
        {
            [XmlAttribute]
            public string Name { get; set; }

            [XmlText]
            public string Histogram { get; set; }
        }

        [XmlIgnore]
        public List<Tuple<string, Histogram>> Pairs { get; } = new List<Tuple<string, Histogram>>();

        [XmlElement("Pair")]
        public List<Entry> Entries
        {
            get { return Pairs.Select(p => new Entry { Name = p.Item1, Histogram = new HistogramTextSerializer(p.Item2).Text }).ToList(); }
            set
            {
                Dispose();
                Pairs.Clear();
                foreach (var entry in value)
                    Pairs.Add(Tuple.Create(entry.Name, new HistogramTextSerializer { Text = entry.Histogram }.Value));
            }
        }

        public void Dispose()
        {
            foreach (var pair in Pairs)
                pair.Item2?.Dispose();
        }
    }
}
