/*
 * Stores post-processing data per name in two parallel lists, Keys and Values, paired by position.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Supervised;
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class PostProcessingConfig
    {
        internal bool TryGetValue(string id, out object objectToFill)
        {
            objectToFill = null;
            // A repeated name resolves to its first entry, since IndexOf returns the first match.
            var idx = Keys.IndexOf(id);
            if (idx < 0)
                return false;

            objectToFill = Values[idx];
            return true;
        }

        internal object First()
        {
            // Throws ArgumentOutOfRangeException when nothing has been added.
            return Values[0];
        }

        internal void Clear()
        {
            Values.Clear();
            Keys.Clear();
        }

        internal void Add(string name, ClassPostProcessingData classPostProcessingData)
        {
            Values.Add(classPostProcessingData);
            Keys.Add(name);
        }

        /// <summary>
        /// Both lists have public setters; any replacement must keep them equal in length and
        /// order, or the index pairing is lost.
        /// </summary>
        public List<string> Keys { get; set; } = new List<string>();
        public List<ClassPostProcessingData> Values { get; set; } = new List<ClassPostProcessingData>();
    }
}
