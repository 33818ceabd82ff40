using System;

namespace TallaRo.CommandLine
{
    /// <summary>
    /// Attribute which defines a class implementing a command line options set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class FileConfigurableOptionsAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets value for file configurable options class.
        /// </summary>
        public bool Value { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileConfigurableOptionsAttribute"/> class.
        /// </summary>
        /// <param name="value">The optional value for file configurable options class.</param>
        public FileConfigurableOptionsAttribute(bool value)
        {
            Value = value;
        }

        /// <summary>
        /// Without an argument, the class is marked as file-configurable.
        /// </summary>
        public FileConfigurableOptionsAttribute()
        {
            Value = true;
        }
    }

    /// <summary>
    /// Base class for command line options.
    /// </summary>
    public abstract class BaseOptionAttribute : Attribute
    {
        /// <summary>
        /// Name for command line option.
        /// </summary>
        public string Name;

        /// <summary>
        /// Default value for command line option.
        /// </summary>
        public object DefaultValue;

        /// <summary>
        /// Text shown for the default value in place of DefaultValue itself.
        /// </summary>
        public string DefaultValueDescription;

        /// <summary>
        /// Description of command line option.
        /// </summary>
        public string Description;

        /// <summary>
        /// Flag indicating whether is a required command line option.
        /// </summary>
        public bool Required;

        /// <summary>
        /// Placeholder (hint) for command line option value.
        /// </summary>
        public string ValuePlaceholder;

        /// <summary>
        /// Flag indicating whether command line option has a path as a value.
        /// </summary>
        public bool HasPathValue;

        /// <summary>
        /// Flag indicating whether path allows wildcards.
        /// </summary>
        public bool AllowWildcards;

        /// <summary>
        /// Flag indicating whether path value refers to existing path.
        /// </summary>
        public bool PathMustExist;

        /// <summary>
        /// Flag indicating whether file from path should be loaded to string.
        /// </summary>
        public bool LoadFileToString;

        /// <summary>
        /// Flag indicating whether command line option should be hidden in console help.
        /// </summary>
        public bool Hidden;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseOptionAttribute"/> class.
        /// </summary>
        /// <param name="name">The name for command line option.</param>
        /// <param name="description">The description of command line option.</param>
        public BaseOptionAttribute(string name, string description)
        {
            Name = name;
            Description = description;
            Required = false;
            ValuePlaceholder = null;
            HasPathValue = false;
            DefaultValue = null;
        }

        /// <summary>
        /// Returns the option name, so the attribute reads as its name in messages and lists.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Attribute which defines a named command line option.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class NamedOptionAttribute : BaseOptionAttribute
    {
        /// <summary>
        /// Shortcut (alias) for command line option.
        /// </summary>
        public string ShortcutName;

        /// <summary>
        /// Initializes a new instance of the <see cref="NamedOptionAttribute"/> class.
        /// </summary>
        /// <param name="name">The name for command line option.</param>
        /// <param name="shortcut">The shortcut (alias) for command line option name.</param>
        /// <param name="description">The description of command line option.</param>
        public NamedOptionAttribute(string name, string shortcut, string description)
            : base(name, description)
        {
            ShortcutName = shortcut;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NamedOptionAttribute"/> class.
        /// </summary>
        /// <param name="name">The name for command line option.</param>
        /// <param name="description">The description of command line option.</param>
        public NamedOptionAttribute(string name, string description)
            : this(name, string.Empty, description)
        {
        }
    }

    /// <summary>
    /// Attribute which defines an ordered (on the list with other command line options) command line option.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class PositionOptionAttribute : BaseOptionAttribute
    {
        /// <summary>
        /// Order for command line option.
        /// </summary>
        public int Order;

        /// <summary>
        /// Initializes a new instance of the <see cref="PositionOptionAttribute"/> class.
        /// </summary>
        /// <param name="name">The name for command line option.</param>
        /// <param name="description">The description of command line option.</param>
        public PositionOptionAttribute(string name, string description)
            : this(-10000, name, description)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PositionOptionAttribute"/> class.
        /// </summary>
        /// <param name="order">The order for command line option.</param>
        /// <param name="name">The name for command line option.</param>
        /// <param name="description">The description of command line option.</param>
        public PositionOptionAttribute(int order, string name, string description)
            : base(name, description)
        {
            Order = order;
            // Positional options are always required, overriding the base default of false.
            // Callers can still reset the field after construction.
            Required = true;
        }
    }
}
