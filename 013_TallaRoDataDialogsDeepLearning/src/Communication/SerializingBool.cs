/*
 * Wraps a bool so that it reads and writes itself as element text. It is written as "True" or
 * "False". On reading, only "true" in any letter case gives true, and any other text, including an
 * empty one, gives false. Implicit conversions let callers use it as a plain bool.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{
    [DebuggerDisplay("{" + nameof(Value) + "}")]
    public class SerializingBool : IXmlSerializable
    {
        private bool Value { get; set; }

        public SerializingBool()
        {
        }

        private SerializingBool(bool value)
        {
            Value = value;
        }

        public static implicit operator bool(SerializingBool v) { return v.Value; }
        public static implicit operator SerializingBool(bool value)
        {
            return new SerializingBool(value);
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the element's text content, then moves past the end tag.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var elementValue = reader.ReadString();
            Value = elementValue.Equals("true", StringComparison.OrdinalIgnoreCase);

            // IXmlSerializable must consume the whole element. If the reader were left on the end
            // tag, the serializer would misread the next sibling.
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            if (Value)
            {
                writer.WriteString("True");
            }
            else
            {
                writer.WriteString("False");
            }
        }
    }
}
