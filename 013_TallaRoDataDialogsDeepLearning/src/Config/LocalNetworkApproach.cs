namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// Holds a single member, Denoising.
    /// </summary>
    public enum LocalNetworkApproach
    {
        Denoising
    }
}
