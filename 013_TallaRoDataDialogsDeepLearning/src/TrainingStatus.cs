/*
 * Records one training run: its Guid, name and start time, whether it continues PreviousName, and
 * the resulting model details.
 */
using System;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    class TrainingStatus
    {
        public Guid GUID;

        public string Name { get; set; }

        public DateTime StartTime { get; set; }

        public bool IsContinue { get; set;  }

        public string PreviousName { get; set; }

        public ObtainedModelInformation ModelDetails { get; set; }
    }
}
