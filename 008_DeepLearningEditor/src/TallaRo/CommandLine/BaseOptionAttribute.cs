/*
 * Base class for command-line option attributes, holding the option name, description and shared
 * settings such as default value, required flag, placeholder, path handling and visibility, which
 * named and positional subclasses extend.
 */
using System;

namespace TallaRo.CommandLine
{
    public abstract class BaseOptionAttribute : Attribute
    {
        public string Name;
        public object DefaultValue;
        public string DefaultValueDescription;
        public string Description;
        public bool Required;
        public string ValuePlaceholder;
        public bool HasPathValue;
        public bool AllowWildcards;
        public bool PathMustExist;
        public bool LoadFileToString;
        public bool Hidden;

        /// <summary>
        /// Only name and description come from the caller; the remaining flags stay false or null
        /// unless a subclass or attribute initializer sets them.
        /// </summary>
        public BaseOptionAttribute(string name, string description)
        {
            this.Name = name;
            this.Description = description;
            this.Required = false;
            this.ValuePlaceholder = null;
            this.HasPathValue = false;
            this.DefaultValue = null;
        }

        /// <summary>
        /// Returns the option name wherever the attribute is turned into a string.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
