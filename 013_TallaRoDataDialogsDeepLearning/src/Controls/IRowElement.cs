namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    /// <summary>
    /// One cell of the models comparison: the model whose value it shows.
    /// </summary>
    internal interface IRowElement
    {
        ModelDescription Model { get; }
    }
}
