using System;

namespace ZENLEVIO.Controls
{
    /// <summary>
    /// A property's short name (e.g. a column header), translated where it is shown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class TranslatedShortDisplayName : Attribute
    {
        public string ShortDisplayName { get; }

        public TranslatedShortDisplayName(string shortDisplayName)
        {
            ShortDisplayName = shortDisplayName;
        }
    }
}
