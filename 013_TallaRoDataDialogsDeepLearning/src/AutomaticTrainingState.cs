/*
 * Plain settings bag: enabled flag, whether to store models and reports, and their paths.
 */
namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal class AutomaticTrainingState
    {
        public bool Enabled { get; set; }
        public bool StoreModels { get; set; }
        public bool StoreReports { get; set; }
        public string ModelsPath { get; set; }
        public string ReportsPath { get; set; }
    }
}
