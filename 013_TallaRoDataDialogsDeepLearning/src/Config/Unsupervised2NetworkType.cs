namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// GoldenTemplate takes feature position into account; SimilarityBased does not.
    /// ScoreAndReconstruction is the name the flavor code gives SimilarityBased.
    /// </summary>
    public enum Unsupervised2NetworkType
    {
        SimilarityBased,
        GoldenTemplate,
        ScoreAndReconstruction = SimilarityBased
    }
}
