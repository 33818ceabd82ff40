using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Common
{
    /// <summary>
    /// Reading and writing the values of a configuration's XML nodes by path, used by the
    /// calibration designer's upgrade of older configurations. Values are in the invariant culture.
    /// </summary>
    internal static class XmlExtensions
    {
        public static string GetNodeValue_OrNull(this XmlNode context, string xpath)
        {
            return context.SelectSingleNode(xpath)?.InnerText;
        }

        public static bool GetNodeValue(this XmlNode context, string xpath, out int value)
        {
            value = 0;
            var text = context.GetNodeValue_OrNull(xpath);
            return text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        public static bool GetNodeValue(this XmlNode context, string xpath, out float value)
        {
            value = 0f;
            var text = context.GetNodeValue_OrNull(xpath);
            return text != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public static void SetNodeValue(this XmlNode context, string xpath, object value)
        {
            GetOrCreate(context, xpath).InnerText = value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : value?.ToString() ?? "";
        }

        /// <summary>Reads the node at the path as a value of the type; null when the node is absent.</summary>
        public static bool DeserializeNode(this XmlNode context, string xpath, Type type, out object value)
        {
            value = null;
            var node = context.SelectSingleNode(xpath);
            if (node == null)
            {
                return false;
            }

            var serializer = new XmlSerializer(type, new XmlRootAttribute(node.LocalName));
            using (var reader = new XmlNodeReader(node))
            {
                value = serializer.Deserialize(reader);
            }

            return true;
        }

        /// <summary>Writes the value into the node at the path, creating the node when it is absent.</summary>
        public static void SerializeTo(this XmlNode context, string xpath, Type type, object value)
        {
            var node = GetOrCreate(context, xpath);
            var document = node.OwnerDocument;
            var written = new XmlDocument();
            using (var writer = new StringWriter())
            {
                new XmlSerializer(type, new XmlRootAttribute(node.LocalName)).Serialize(writer, value);
                written.LoadXml(writer.ToString());
            }

            node.RemoveAll();
            foreach (XmlNode child in written.DocumentElement.ChildNodes)
            {
                node.AppendChild(document.ImportNode(child, true));
            }
        }

        private static XmlNode GetOrCreate(XmlNode context, string xpath)
        {
            var node = context.SelectSingleNode(xpath);
            if (node != null)
            {
                return node;
            }

            var slash = xpath.LastIndexOf('/');
            var parent = slash <= 0 ? (slash == 0 ? context.OwnerDocument ?? context : context) : context.SelectSingleNode(xpath.Substring(0, slash));
            var document = context as XmlDocument ?? context.OwnerDocument;
            return parent.AppendChild(document.CreateElement(xpath.Substring(slash + 1)));
        }
    }
}
