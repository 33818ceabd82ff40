using System.Xml.Serialization;
using TallaRo.Data.Dialogs.DeepLearning.Config;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// The confidence the model gave one class for an element; the class is stored by name.
    /// </summary>
    public class Confidence
    {
        public Confidence()
        {
        }

        public Confidence(TrainingClass trainingClass, float value)
        {
            Class = trainingClass;
            ClassName = trainingClass?.Name;
            Value = value;
        }

        [XmlIgnore]
        public TrainingClass Class { get; set; }

        public string ClassName { get; set; }

        public float Value { get; set; }
    }
}
