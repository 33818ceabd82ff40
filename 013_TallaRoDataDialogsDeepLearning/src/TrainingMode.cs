namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Explicit values keep each mode bound to the same integer; 0 means no mode chosen.
    /// </summary>
    public enum TrainingMode : int
    {
        NotSet = 0,
        Supervised = 1,
        Classification = 2,
        Unsupervised = 3,
        Unsupervised2 =  4,
        InstanceSegmentation = 5,
        PointLocalization = 6,
        ObjectLocalization = 7,

        // The names the editor's launcher gives the same modes; Unknown is no mode chosen.
        Unknown = NotSet,
        ObjectDetection = Supervised,
        AnomalyDetection = Unsupervised2,
        OCR = PointLocalization,
        Extraction = Unsupervised,
        Segmentation = InstanceSegmentation,
        BarcodeReader = ObjectLocalization
    }
}
