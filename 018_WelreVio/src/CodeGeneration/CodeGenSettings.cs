/*
 * Holds code generator options as auto-properties whose defaults are declared only through
 * DefaultValue attributes. Reset reads those attributes through TypeDescriptor and applies them,
 * so the constructor and LoadFrom both start from the declared defaults. LoadFrom reads one child
 * element per property name, and SaveTo writes an element only for properties that differ from
 * their default, so saving and loading back restores the same values. Every property is a string
 * or a bool, so Clone's copy shares no mutable state with the original.
 */
using System;
using System.Linq;
using System.Xml;
using System.ComponentModel;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Code generator settings.
    /// </summary>
    public class CodeGenSettings
    {
        [global::System.ComponentModel.DefaultValue(null)]
        public string ProgramName { get; set; }

        [global::System.ComponentModel.DefaultValue(null)]
        public string OutputPath { get; set; }

        [global::System.ComponentModel.DefaultValue(null)]
        public string ConstsSourceDir { get; set; }

        [global::System.ComponentModel.DefaultValue(null)]
        public string CodeNamespace { get; set; }

        [global::System.ComponentModel.DefaultValue(false)]
        public bool NoProjectGeneration { get; set; }

        [global::System.ComponentModel.DefaultValue(false)]
        public bool EmitDebugComments { get; set; }

        [global::System.ComponentModel.DefaultValue(false)]
        public bool GenerateDiagnosticInstances { get; set; }

        [global::System.ComponentModel.DefaultValue(true)]
        public bool GenerateFunctionInputRangeCheck { get; set; }

        [global::System.ComponentModel.DefaultValue(true)]
        public bool GenerateErrorHandlers { get; set; }

        [global::System.ComponentModel.DefaultValue(true)]
        public bool EnableFunctionalBlockMergeOptimization { get; set; }

        [global::System.ComponentModel.DefaultValue(true)]
        public bool EnableExpressionsOptimization { get; set; }

        [global::System.ComponentModel.DefaultValue(true)]
        public bool EnableFunctionOutputVariablesUse { get; set; }

        [global::System.ComponentModel.DefaultValue(true)]
        public bool HideUnreferencedFunctionArguments { get; set; }

        [global::System.ComponentModel.DefaultValue(true)]
        public bool EnableInPlaceProcessing { get; set; }

        [global::System.ComponentModel.DefaultValue(false)]
        public bool AllowIOFiltersOrderChange { get; set; }

        [global::System.ComponentModel.DefaultValue(true)]
        public bool AllowInstancesReordering { get; set; }

        [global::System.ComponentModel.DefaultValue(true)]
        public bool UsePersistantDynamicObjects { get; set; }

        [global::System.ComponentModel.DefaultValue(false)]
        public bool KeepDynamicObjectsOutsideTasks { get; set; }

        [global::System.ComponentModel.DefaultValue(true)]
        public bool EnableInlineConstInitialization { get; set; }

        public CodeGenSettings()
        {
            // Without this call the auto-properties would start as null or false, and the options
            // declared with a default of true, such as EnableInPlaceProcessing, would wrongly
            // begin as false.
            Reset();
        }

        /// <summary>
        /// Resets settings to defaults.
        /// </summary>
        private void Reset()
        {
            // TypeDescriptor lists the public properties, and each one here carries a
            // DefaultValueAttribute, so every property is reset on each call.
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this))
            {
                DefaultValueAttribute attribute = property.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
                if (attribute != null)
                    property.SetValue(this, attribute.Value);
            }
        }

        /// <summary>
        /// Loads and parses a property from the XML node.
        /// </summary>
        /// <param name="property">The destination property descriptor.</param>
        /// <param name="node">The source XML node.</param>
        /// <exception cref="Exception">If the parsing process has failed.</exception>
        private void LoadProperty(PropertyDescriptor property, XmlNode node)
        {
            // Only string, bool and int properties are handled; any other type throws, and
            // LoadFrom catches that and falls back to all defaults.
            if (property.PropertyType == typeof(string))
            {
                // Text is trimmed and empty or whitespace-only text becomes null, matching the
                // null default of the string properties, so SaveTo will omit it again.
                string value = node.InnerText.Trim();
                if (value == String.Empty)
                    value = null;
                property.SetValue(this, value);
            }
            else if (property.PropertyType == typeof(bool))
            {
                bool value;
                // bool.TryParse accepts "True" or "false" in any letter case, which matches the
                // "True" or "False" text SaveProperty writes; unparsable text leaves the value
                // that Reset set.
                if (bool.TryParse(node.InnerText, out value))
                    property.SetValue(this, value);
                // else keep the previous value
            }
            else if (property.PropertyType == typeof(int))
            {
                int value;
                if (int.TryParse(node.InnerText, out value))
                    property.SetValue(this, value);
                // else keep the previous value
            }
            else
            {
                // Reached for an unsupported property type; LoadFrom's catch turns this into a
                // full reset rather than a partly loaded object.
                throw new Exception("Not supported type in code generator settings deserialization.");
            }
        }

        /// <summary>
        /// Converts and stores a property to the XML node.
        /// </summary>
        /// <param name="node">The destination XML node.</param>
        /// <param name="value">The source property value.</param>
        /// <exception cref="Exception">If the converting process has failed.</exception>
        private void SaveProperty(XmlNode node, object value)
        {
            // Null is written as empty text, which LoadProperty reads back as null for string
            // properties.
            if (value == null)
                node.InnerText = String.Empty;
            else if (value.GetType() == typeof(string) || value.GetType() == typeof(bool) || value.GetType() == typeof(int))
                node.InnerText = value.ToString();
            else
                throw new Exception("Not supported type in code generator settings serialization.");
        }

        /// <summary>
        /// Loads code generator setting from a XML node.
        /// </summary>
        /// <param name="node">The XML data source..</param>
        public void LoadFrom(XmlNode node)
        {
            // default values
            Reset();

            // Any exception while loading resets every property, so a failure never leaves some
            // values loaded and others at their defaults.
            try
            {
                // properties from the configuration file
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this))
                {
                    // The indexer returns the first child element whose name exactly matches the
                    // property name, case-sensitively; a missing element keeps the default.
                    XmlNode propertyNode = node[property.Name];
                    if (propertyNode != null && propertyNode.NodeType == XmlNodeType.Element)
                        LoadProperty(property, propertyNode);
                }
            }
            catch
            {
                Reset();
            }
        }

        /// <summary>
        /// Appends a child element with the given name and text, created through the parent's owner
        /// document.
        /// </summary>
        private static void SaveXmlElement(XmlNode parent, string name, string value)
        {
            var element = parent.OwnerDocument.CreateElement(name);
            element.InnerText = value;
            parent.AppendChild(element);
        }

        /// <summary>
        /// Saves state of code generator settings in a XML node.
        /// </summary>
        /// <param name="node"></param>
        public void SaveTo(XmlNode node)
        {
            // For example, with only EmitDebugComments set to true, a single element named
            // EmitDebugComments with text "True" is written and all other properties are omitted.
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this))
            {
                object value = property.GetValue(this);
                DefaultValueAttribute attribute = property.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
                if (attribute != null)
                {
                    // A null string that defaults to null is skipped; null.Equals could not be
                    // called for this case.
                    if (value == null && attribute.Value == null)
                        continue;
                    // Equals compares boxed values, so a bool false equals the default false, and
                    // a string compares by content.
                    if (value != null && value.Equals(attribute.Value))
                        continue;
                }
                // CreateElement goes through node.OwnerDocument, so the node passed in must belong
                // to an XmlDocument.
                var propertyNode = node.OwnerDocument.CreateElement(property.Name);
                SaveProperty(propertyNode, value);
                node.AppendChild(propertyNode);
            }
        }

        /// <summary>
        /// Clones this settings object.
        /// </summary>
        /// <returns>Settings object copy.</returns>
        public CodeGenSettings Clone()
        {
            // MemberwiseClone makes a shallow copy, which is independent here because the fields
            // are bools and immutable strings.
            return (CodeGenSettings)MemberwiseClone();
        }
    }
}
