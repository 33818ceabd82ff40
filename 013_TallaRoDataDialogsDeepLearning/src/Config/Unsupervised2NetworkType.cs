namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// GoldenTemplate takes feature position into account; SimilarityBased does not.
    /// </summary>
    public enum Unsupervised2NetworkType
    {
        SimilarityBased,
        GoldenTemplate,
        ScoreAndReconstruction
    }
}
