/*
 * Holds the settings for building a runtime executable and stores them as child elements of an XML
 * node, one element per property, each named after its property. Default values come from each
 * property's DefaultValue attribute. Reset applies them, SaveTo omits properties that still equal
 * them, and LoadFrom starts from them, so omitted elements read back as defaults.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace WelreVio.Program
{
  public class RuntimeExecutableSettings
  {
    /// <summary>
    /// The uint form of the attribute makes the default a uint 0 rather than an int 0. That way
    /// SetValue in Reset accepts it, and the Equals check in SaveTo matches an unchanged value.
    /// </summary>
    [DefaultValue(typeof(uint), "0")] public uint ProjectId { get; set; }

    [DefaultValue(false)] public bool GenerateWebHMI { get; set; }
    [DefaultValue("")] public string WebHMIUserName { get; set; }
    [DefaultValue("")] public string WebHMIPassword { get; set; }
    [DefaultValue(8080)] public int WebHMIPort { get; set; }
    [DefaultValue("")] public string OutputPath { get; set; } = string.Empty;

    public RuntimeExecutableSettings()
    {
      Reset();
    }

    private void Reset()
    {
      // Walks the properties through TypeDescriptor and sets every one that carries a DefaultValue
      // attribute.
      foreach (PropertyDescriptor propDesc in TypeDescriptor.GetProperties(this))
      {
        if (propDesc.Attributes[typeof(DefaultValueAttribute)] is DefaultValueAttribute defaultValueAttribute)
        {
          propDesc.SetValue(this, defaultValueAttribute.Value);
        }
      }
    }

    private void LoadProperty(PropertyDescriptor property, XmlNode node)
    {
      // Text that fails to parse is ignored, and the property keeps its current value; for
      // example, WebHMIPort stays 8080 on "abc". Only an unsupported property type throws.
      if (property.PropertyType == typeof(uint))
      {
        if (uint.TryParse(node.InnerText, out uint value))
        {
          property.SetValue(this, value);
          return;
        }
      }
      else if (property.PropertyType == typeof(int))
      {
        if (int.TryParse(node.InnerText, out int value))
        {
          property.SetValue(this, value);
          return;
        }
      }
      else if (property.PropertyType == typeof(string))
      {
        property.SetValue(this, node.InnerText);
        return;
      }
      else if (property.PropertyType == typeof(bool))
      {
        if (bool.TryParse(node.InnerText, out bool value))
        {
          property.SetValue(this, value);
          return;
        }
      }
      else
      {
        throw new Exception("Not supported type in code generator settings deserialization.");
      }
    }

    private void SaveProperty(XmlNode node, object value)
    {
      if (value == null)
      {
        node.InnerText = string.Empty;
      }
      else if (value.GetType() == typeof(string))
      {
        node.InnerText = (string)value;
      }
      else if (value.GetType() == typeof(bool) || value.GetType() == typeof(int) || value.GetType() == typeof(uint))
      {
        // bool.ToString yields True or False, which bool.TryParse in LoadProperty reads back.
        node.InnerText = value.ToString();
      }
      else
      {
        throw new Exception("Not supported type in code generator settings serialization.");
      }
    }

    public void LoadFrom(XmlNode node)
    {
      Reset();
      // Any exception, including the unsupported-type one from LoadProperty, resets everything and
      // discards properties already read.
      try
      {
        foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(this))
        {
          var node_ = node[prop.Name];
          if (node_ != null && node_.NodeType == XmlNodeType.Element)
          {
            LoadProperty(prop, node_);
          }
        }
      }
      catch
      {
        Reset();
      }
    }

    public void SaveTo(XmlNode node)
    {
      foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(this))
      {
        object value = prop.GetValue(this);
        // Values equal to their default are skipped. For example, WebHMIPort 8080 writes nothing,
        // while 8081 writes a WebHMIPort element with the text 8081.
        if (prop.Attributes[typeof(DefaultValueAttribute)] is DefaultValueAttribute defaultValueAttribute
          && (value == null ? defaultValueAttribute.Value == null : value.Equals(defaultValueAttribute.Value)))
        {
          continue;
        }
        XmlElement valueElem = node.OwnerDocument.CreateElement(prop.Name);
        SaveProperty(valueElem, value);
        node.AppendChild(valueElem);
      }
    }

    public RuntimeExecutableSettings Clone()
    {
      // Shallow copy. Every property is a value type or an immutable string, so later changes to
      // either object do not affect the other.
      return (RuntimeExecutableSettings)MemberwiseClone();
    }
  }
}
