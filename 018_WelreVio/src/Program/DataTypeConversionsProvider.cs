/*
 * Builds a lookup of type conversions from repository items in the "Conversions" category, keyed
 * by source pin type, where each entry pairs a destination type with its converter item.
 * ReloadConversions rebuilds the whole lookup, and HasConversion and GetConverter query it by
 * source and destination type.
 */
using ZENLEVIO.Common;
using System.Collections.Generic;
using System.Linq;
using WelreVio.Repository;
using TallaRo;
namespace WelreVio.Program
{
    public class DataTypeConversionsProvider
    {
        internal IEnumerable<IRepoItem> Converters
        {
            // Yields every accepted converter across all source types.
            get { foreach (var conversions in conversions.Values) foreach (var conversion in conversions) yield return conversion.converter; }
        }
        /// <summary>
        /// Accepts only items with one input and one output, both of basic types, named after their
        /// types, and not duplicating an existing source-to-destination pair. Rejections other than
        /// the port count are logged as warnings.
        /// </summary>
        internal void ReloadConversions(IRepository repo)
        {
            var conversions = new Dictionary<PinDataType, List<ConversionItem>>();
            foreach (var converter in repo.Items)
            {
                if (converter.Category != ConversionsRepositoryCategory)
                    continue;
                if (converter.Inputs.Count != 1 || converter.Outputs.Count != 1)
                    continue; // no diagnostics for invalid item that doesn't even wish to be a conversion

                var sourceType = converter.Inputs[0].Type;
                var destType = converter.Outputs[0].Type;

                if (!sourceType.IsBasicType || !destType.IsBasicType)
                {
                    string error = string.Format("Conversion repository item \"{0}\" rejected because its port types are not basic types.", converter.Name);
                    Log.Instance.WriteMessage(LogLevel.Warning, error, null);
                    continue;
                }

                // For example, if the source type name is A and the destination type name is B,
                // the item must be named "AToB".
                var expectedName = string.Format("{0}To{1}", sourceType.GetTypeName(), destType.GetTypeName());
                if (converter.Name != expectedName)
                {
                    string error = string.Format("Conversion repository item \"{0}\" rejected because it has invalid name (expected \"{1}\").", converter.Name, expectedName);
                    Log.Instance.WriteMessage(LogLevel.Warning, error, null);
                    continue;
                }

                List<ConversionItem> conversionsFromSource;
                if (!conversions.TryGetValue(sourceType, out conversionsFromSource))
                {
                    conversionsFromSource = new List<ConversionItem>();
                    conversions.Add(sourceType, conversionsFromSource);
                }
                // When two items map the same pair, the first one met in repo.Items wins and later
                // ones are rejected.
                if (conversionsFromSource.Exists(i => i.destinationType == destType))
                {
                    string error = string.Format("Conversion repository item \"{0}\" rejected because provided conversion of types \"{1}\" to \"{2}\" already exists.",
                            converter.Name, sourceType.GetTypeName(), destType.GetTypeName());
                    Log.Instance.WriteMessage(LogLevel.Warning, error, null);
                    continue;
                }
                conversionsFromSource.Add(new ConversionItem { destinationType = destType, converter = converter });
            }

            // The new map is built in a local first and copied in only after the scan, with each
            // list exposed read-only.
            this.conversions.Clear();
            foreach (var kvp in conversions)
                this.conversions.Add(kvp.Key, kvp.Value.AsReadOnly());
        }
        public bool HasConversion(PinDataType sourceType, PinDataType destType)
        {
            IList<ConversionItem> conversionsFromSource;
            if (!conversions.TryGetValue(sourceType, out conversionsFromSource))
                return false;
            // Unknown source types give false rather than throwing.
            return conversionsFromSource.Any(item => item.destinationType == destType);
        }
        /// <summary>
        /// Returns null when no conversion exists for either the source type or the pair.
        /// </summary>
        public IRepoItem GetConverter(PinDataType sourceType, PinDataType destType)
        {
            IList<ConversionItem> conversionsFromSource;
            if (!conversions.TryGetValue(sourceType, out conversionsFromSource))
                return null;
            foreach (var conversion in conversionsFromSource)
                if (conversion.destinationType == destType)
                    return conversion.converter;
            return null;
        }

        private struct ConversionItem
        {
            public PinDataType destinationType;
            public IRepoItem converter;
        }
        /// <summary>
        /// Source type maps to its accepted conversions. It is filled only by ReloadConversions.
        /// </summary>
        private Dictionary<PinDataType, IList<ConversionItem>> conversions = new Dictionary<PinDataType, IList<ConversionItem>>();
        internal const string ConversionsRepositoryCategory = "Conversions";
    }
}
