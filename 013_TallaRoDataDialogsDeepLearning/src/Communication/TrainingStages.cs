/*
 * Seven training stages, numbered 0 to 6 in the order they are declared.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{
    public enum TrainingStages
    {
        TrainingClassification, Preparing, Initialization, Training, SavingModel, Classyfing, SavingReports
    }
}
