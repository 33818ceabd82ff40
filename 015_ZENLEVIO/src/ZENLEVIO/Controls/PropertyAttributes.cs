using System;
using System.ComponentModel;

namespace ZENLEVIO.Controls
{
    // Attributes that describe a property to the property rows. The texts are kept as written and
    // translated where they are shown.

    public class TranslatedDisplayName : DisplayNameAttribute
    {
        public TranslatedDisplayName(string displayName) : base(displayName)
        {
        }
    }

    public class TranslatedShortDisplayName : Attribute
    {
        public string ShortDisplayName { get; }

        public TranslatedShortDisplayName(string shortDisplayName)
        {
            ShortDisplayName = shortDisplayName;
        }
    }

    public class TranslatedPropertyCategory : Attribute
    {
        public string Title { get; }

        public TranslatedPropertyCategory(string title)
        {
            Title = title;
        }
    }

    /// <summary>
    /// The title of the group a property is shown in, as given (not translated).
    /// </summary>
    public class PropertyCategory : Attribute
    {
        public string Title { get; }

        public PropertyCategory(string title)
        {
            Title = title;
        }
    }

    /// <summary>
    /// The Amr type definition that the property's value is edited as.
    /// </summary>
    public class AmrType : Attribute
    {
        public string Definition { get; }
        public bool IsNillable { get; set; }

        public AmrType(string definition)
        {
            Definition = definition;
        }
    }

    /// <summary>
    /// Leaves the property out of the property rows.
    /// </summary>
    public class IgnoreInProperty : Attribute
    {
    }

    /// <summary>
    /// Edits an int property as a choice from the List&lt;string&gt; property with the given name.
    /// </summary>
    public class DynamicEnumTypeAttribute : Attribute
    {
        public string PropertyName { get; }

        public DynamicEnumTypeAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }
    }
}
