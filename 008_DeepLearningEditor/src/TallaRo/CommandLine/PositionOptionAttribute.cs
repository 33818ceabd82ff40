using System;

namespace TallaRo.CommandLine
{
    /// <summary>
    /// Describes required positional parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class PositionOptionAttribute : BaseOptionAttribute
    {
        /// <summary>
        /// Options with a lower Order come first; -10000 marks an option with no explicit position.
        /// </summary>
        public int Order;

        /// <summary>
        /// option without a defined order
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        public PositionOptionAttribute(string name, string description)
            : this(-10000, name, description)
        {
        }

        public PositionOptionAttribute(int order, string name, string description)
            : base(name, description)
        {
            this.Order = order;
            // Positional options are always required, overriding the base default of false.
            this.Required = true;
        }
    }
}
