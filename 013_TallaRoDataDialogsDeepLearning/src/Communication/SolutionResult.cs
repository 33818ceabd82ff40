/*
 * Defines the XML result of solving an image: points, rectangles, class confidences, instances, a
 * count and an entropy. Deserialize first reads the XML as is. It then expands each compact
 * Points2 entry into a ResultPoint added after those read from Points. An entry that is malformed
 * is dropped, and a document that fails as a whole yields an empty result rather than null.
 */
using BravaRex;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{
    [DebuggerDisplay("ClassId = {ClassId}, ClassName = {ClassName}, Score = {Score} {BoundingBox}")]
    public class Instance
    {
        public Box BoundingBox { get; set; }
        /// <summary>
        /// Obsolete
        /// </summary>
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public float Score { get; set; }
    }

    [DebuggerDisplay("{Class}={Value}")]
    [XmlRoot("Confidence")]
    [XmlType(TypeName = "Confidence")]
    public class Confidence2
    {
        public string Class { get; set; }
        public float Value { get; set; }

        public Confidence2()
        {
            Value = 0;
        }
    }

    [DebuggerDisplay("({X},{Y}) Score: {Score}")]
    [XmlRoot("Point")]
    [XmlType(TypeName = "Point")]
    public class ResultPoint
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public float Score { get; set; }
    }

    [XmlRoot("Result")]
    public class SolutionResult
    {
        [XmlArray("Points")]
        public List<ResultPoint> Points { get; set; } = new List<ResultPoint>();
        [XmlArray("Points2")]
        [XmlArrayItem("P")]
        public List<string> Points2 { get; set; } = new List<string>();
        /// <summary>
        /// List of coordinates in format X Y Width Height
        /// </summary>
        [XmlArray("Rectangles")]
        [XmlArrayItem("R")]
        public List<string> Rectangles { get; set; } = new List<string>();
        public int Count { get; set; }
        /// <summary>
        /// Unlike the lists above, these two have no initializer. In the empty fallback result they
        /// are null.
        /// </summary>
        public List<Confidence2> Confidences { get; set; }
        public List<Instance> Instances { get; set; }
        public float Entropy { get; set; }


        // Tworzenie XmlSerialzier jest bardzo powolne. Dlatego przechowujemy stąd instancję.
        static readonly XmlSerializer serializer = new XmlSerializer(typeof(SolutionResult), new XmlAttributeOverrides());

        public static SolutionResult Deserialize(XmlDocument document)
        {
            // Goes through the document's text, because the cached serializer reads from a
            // TextReader.
            using (StringReader reader = new StringReader(document.OuterXml))
            {
                try
                {
                    var result = (SolutionResult)serializer.Deserialize(reader);

                    // Dodatkowe punkty są serializowane w innej formie (szybciej)
                    foreach (var asText in result.Points2)
                    {
                        try
                        {
                            // With fewer than four fields the indexing throws and the entry is
                            // skipped. Fields after the fourth are ignored.
                            var splittedCoords = asText.Split(';');
                            int x = int.Parse(splittedCoords[0]);
                            int y = int.Parse(splittedCoords[1]);
                            var className = splittedCoords[2];
                            // The invariant culture makes the score always use a dot as its
                            // decimal mark, whatever the machine's locale.
                            float score = float.Parse(splittedCoords[3], CultureInfo.InvariantCulture); // Jeśli nie uda się odczytać, to wypluje wyjątek.

                            ResultPoint p = new ResultPoint
                            {
                                ClassName = className,
                                Score = score,
                                X = x,
                                Y = y
                            };

                            result.Points.Add(p);
                        }
                        catch
                        { }
                    }

                    return result;
                }
                catch
                {
                    // Returns an empty result, not null, unlike RequestAnswer.Deserialize.
                    return new SolutionResult();
                }
            }
        }
    }

    /// <summary>
    /// Has no members. In RequestAnswer all that can matter is whether an Ok element was present.
    /// </summary>
    public class Answer
    {
    }
}
