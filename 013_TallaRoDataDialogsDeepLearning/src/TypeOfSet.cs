namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// NotSet is Training + Validation + Test, which is 0 + 1 + 2 = 3.
    /// </summary>
    public enum TypeOfSet : int
    {
        Training = 0,
        Validation = 1,
        Test = 2,
        NotSet = Training + Validation + Test,
        // The training set of an anomaly model holds the normal samples.
        Normal = Training
    }
}
