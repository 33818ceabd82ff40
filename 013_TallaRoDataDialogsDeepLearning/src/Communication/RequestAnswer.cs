/*
 * Reads the server's "Status" answer, which carries an error text or an Ok element, plus an
 * optional model version, parameters and region of interest.
 */
using System.IO;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{
    [XmlRoot("Status")]
    [XmlType(TypeName = "Status")]
    public class RequestAnswer
    {
        public string Error { get; set; }
        public Answer Ok { get; set; }

        public ModelVersion ModelVersion { get; set; }

        public RequestParameters Parameters { get; set; }

        public SerializingRoi Roi { get; set; }

        // Tworzenie XmlSerialzier jest bardzo powolne. Dlatego przechowujemy stąd instancję.
        static XmlSerializer serializer = new XmlSerializer(typeof(RequestAnswer), new XmlAttributeOverrides());

        public RequestAnswer()
        {
            Error = "";
        }

        /// <summary>
        /// Uses the single static serializer and returns null for any text that fails to parse.
        /// Callers must therefore handle null separately from an answer whose Error is set.
        /// </summary>
        public static RequestAnswer Deserialize(string text)
        {
            using (StringReader reader = new StringReader(text))
            {
                try
                {
                    return (RequestAnswer)serializer.Deserialize(reader);
                }
                catch
                {
                    return null;
                }
            }
        }
    }

}
