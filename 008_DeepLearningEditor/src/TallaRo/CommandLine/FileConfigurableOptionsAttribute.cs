using System;

namespace TallaRo.CommandLine
{
    /// <summary>
    /// Placed on an options class; it is not inherited, so derived option classes must declare it
    /// again.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class FileConfigurableOptionsAttribute : Attribute
    {
        /// <summary>
        /// True means option values may also be read from a configuration file.
        /// </summary>
        public bool Value { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileConfigurableOptionsAttribute" /> class.
        /// </summary>
        /// <param name="value">if set to <c>true</c> the reading configuration from file is enabled.</param>
        public FileConfigurableOptionsAttribute(bool value)
        {
            this.Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileConfigurableOptionsAttribute" /> class.
        /// <para>The reading configuration from file is enabled.</para>
        /// </summary>
        public FileConfigurableOptionsAttribute()
        {
            this.Value = true;
        }
    }
}
