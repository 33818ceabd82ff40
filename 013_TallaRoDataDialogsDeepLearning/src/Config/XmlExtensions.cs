using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Small helpers for building and upgrading the XML of configurations and requests. Values are
    /// written and read in the invariant culture.
    /// </summary>
    internal static class XmlExtensions
    {
        public static XmlElement AddNode(this XmlNode parent, string name)
        {
            var document = parent as XmlDocument ?? parent.OwnerDocument;
            var element = document.CreateElement(name);
            parent.AppendChild(element);
            return element;
        }

        public static XmlElement AddNode(this XmlNode parent, string name, object value)
        {
            var element = parent.AddNode(name);
            element.InnerText = value is bool b ? XmlConvert.ToString(b)
                : value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture)
                : value?.ToString() ?? "";
            return element;
        }

        public static bool GetNodeValue(XmlNode context, string xpath, out string value)
        {
            var node = context.SelectSingleNode(xpath);
            value = node?.InnerText;
            return node != null;
        }

        public static bool GetNodeValue(XmlNode context, string xpath, ref float value)
        {
            if (!GetNodeValue(context, xpath, out string text) || !float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed))
                return false;
            value = parsed;
            return true;
        }

        /// <summary>
        /// Reads the node as a value of the type, the node being its root element.
        /// </summary>
        public static bool DeserializeNode(XmlNode node, string path, Type type, out object value)
        {
            value = null;
            if (node == null)
                return false;
            var serializer = new XmlSerializer(type, new XmlRootAttribute(node.Name));
            using (var reader = new XmlNodeReader(node))
                value = serializer.Deserialize(reader);
            return true;
        }

        public static bool DeserializeNode(XmlDocument document, string xpath, Type type, ref object value)
        {
            if (!DeserializeNode(document.SelectSingleNode(xpath), xpath, type, out var read))
                return false;
            value = read;
            return true;
        }

        /// <summary>
        /// Writes the value into the node at the path, replacing what it held.
        /// </summary>
        public static void SerializeTo(XmlDocument document, string xpath, Type type, object value)
        {
            var node = document.SelectSingleNode(xpath);
            var serializer = new XmlSerializer(type, new XmlRootAttribute(node.Name));
            var written = new XmlDocument();
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                written.LoadXml(writer.ToString());
            }

            node.RemoveAll();
            foreach (XmlNode child in written.DocumentElement.ChildNodes)
                node.AppendChild(document.ImportNode(child, true));
        }

        public static void RemoveChildIfExists(XmlNode parent, string name)
        {
            var child = parent?[name];
            if (child != null)
                parent.RemoveChild(child);
        }
    }
}
