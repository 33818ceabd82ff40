namespace TallaRo.Data.Dialogs.DeepLearning
{
    public partial class DeepLearningController
    {
        /// <summary>
        /// Ends one run of the automatic training: a run that saved no model selects the previous
        /// model again, and the view gets the scores on its own thread.
        /// </summary>
        private void HandleAutomaticTrainingFinished(bool modelSaved, string previousModel, float? scoreOverall, float? scoreTestSet)
        {
            context.Post(_ =>
            {
                if (!modelSaved && !string.IsNullOrEmpty(previousModel))
                    WriteModelName(previousModel);
                view.AutomaticTrainingFinished(scoreOverall, scoreTestSet, false, modelSaved);
            }, null);
        }
    }
}
