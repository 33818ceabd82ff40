/*
 * Builds a ModelDetailsData that places the current value of each property marked IsParameter next
 * to the value recorded at training time. It reflects over the config's property facade and files
 * each item under a translated category and display name. Each property is paired with a stored
 * ConfigPair through its MapAs mapping name. Training time and end date are appended under
 * Statistics.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.GridSearch;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{

    internal static class ServiceDetailsParser
    {
        public static ModelDetailsData Parse(ObtainedModelInformation response, TrainingConfig model)
        {
            ModelDetailsData data = new ModelDetailsData();
            // A null response, or one with no config pairs, yields an empty result, so neither
            // current values nor statistics appear.
            if (response == null)
            {
                return data;
            }

            if (!response.Config.Any())
            {
                return data;
            }

            TrainingConfig config = model;
            PropertyFacade propFacade = config.GetPropertiesFacade();
            // Scans the public properties of the facade's runtime type and skips those without
            // IsParameter.
            foreach (PropertyInfo propInfo in propFacade.GetType().GetProperties())
            {
                object[] attrs = propInfo.GetCustomAttributes(true);

                if (!attrs.OfType<IsParameter>().Any())
                {
                    // Not a parameter for model details
                    continue;
                }

                // Without attributes, the category falls back to General and the display name to
                // the property name.
                string categoryName = "General";
                ZENLEVIO.Controls.TranslatedPropertyCategory category = attrs.OfType<ZENLEVIO.Controls.TranslatedPropertyCategory>().FirstOrDefault();
                if (category != null)
                {
                    categoryName = category.Title;
                }

                string propName = propInfo.Name;
                ZENLEVIO.Controls.TranslatedDisplayName attrDisplayName = attrs.OfType<ZENLEVIO.Controls.TranslatedDisplayName>().FirstOrDefault();
                if (attrDisplayName != null)
                {
                    propName = attrDisplayName.DisplayName;
                }

                ModelDetailsItem item = data.NewOrExistingItem(categoryName, propName);
                // A null property value is shown as a dash.
                item.CurrentValue = propInfo.GetValue(propFacade)?.ToString() ?? "-";

                string mappedName = null;
                MapAsAttribute mappingAttr = attrs.OfType<MapAsAttribute>().FirstOrDefault();
                if (mappingAttr != null)
                {
                    mappedName = mappingAttr.MappingName;
                }
                // Without a MapAs attribute, or when no pair has that name, StoredValue is left
                // unset; with duplicate names the first pair wins.
                if (mappedName != null)
                {
                    ObtainedModelInformation.ConfigPair storedProp = response.Config.FirstOrDefault(p => p.Name == mappedName);
                    if (storedProp != null)
                    {
                        item.StoredValue = storedProp.Value;
                    }
                }
            }
            // Integer division truncates, so 125900 ms shows as 125 s.
            data.NewOrExistingItem(Translator.Tr("Statistics"), Translator.Tr("Training time [s]")).StoredValue = string.Format("{0}", response.TrainingTimeMs / 1000);
            // The end date is read as a Windows file time in UTC, and 0 maps to the file-time
            // epoch instead of failing.
            data.NewOrExistingItem(Translator.Tr("Statistics"), Translator.Tr("Training date")).StoredValue = string.Format("{0}", DateTime.FromFileTimeUtc(response.TrainingEndDate));

            return data;
        }
    }
}
