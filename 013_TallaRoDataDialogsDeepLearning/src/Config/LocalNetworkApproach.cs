namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// How the local network finds anomalies: by denoising or from a heatmap.
    /// </summary>
    public enum LocalNetworkApproach
    {
        Denoising,
        HeatmapBased
    }
}
