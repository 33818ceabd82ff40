using System;

namespace TallaRo.CommandLine
{
    /// <summary>
    /// Describes optional parameter for Named arguments.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class NamedOptionAttribute : BaseOptionAttribute
    {
        /// <summary>
        /// The shortcut name of the option.
        /// </summary>
        public string ShortcutName;

        /// <summary>
        /// The shortcut is optional; the two-argument constructor passes an empty string.
        /// </summary>
        public NamedOptionAttribute(string name, string shortcut, string description)
            : base(name, description)
        {
            this.ShortcutName = shortcut;
        }

        public NamedOptionAttribute(string name, string description)
            : this(name, string.Empty, description)
        {
        }
    }
}
