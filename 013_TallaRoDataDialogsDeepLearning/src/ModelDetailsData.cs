using System.Collections.Generic;
using System.Linq;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// One row of the model details: a parameter or statistic, its value now and the value the
    /// stored model was trained with.
    /// </summary>
    public class ModelDetailsItem
    {
        public string Category { get; set; }

        public string Name { get; set; }

        public string InternalName { get; set; }

        public string CurrentValue { get; set; }

        public string StoredValue { get; set; }
    }

    /// <summary>
    /// The rows of the model details, in the order they were first named.
    /// </summary>
    public class ModelDetailsData
    {
        public List<ModelDetailsItem> Items { get; } = new List<ModelDetailsItem>();

        /// <summary>
        /// The row of that name in that category, added when there is none yet.
        /// </summary>
        public ModelDetailsItem NewOrExistingItem(string category, string name)
        {
            var item = Items.FirstOrDefault(i => i.Category == category && i.Name == name);
            if (item == null)
            {
                item = new ModelDetailsItem { Category = category, Name = name, InternalName = name };
                Items.Add(item);
            }

            return item;
        }
    }
}
