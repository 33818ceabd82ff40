using System;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Data about the image selected from the dataset.
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    public interface IImageWithElementData : IDisposable
    {
        /// <summary>
        /// Gets the path.
        /// </summary>
        string ImagePath { get; }
    }
}
