using TallaRo.Data.Dialogs.DeepLearning.Config;
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Interface of view responsible for letting user to select pairs of images and masks.
    /// </summary>
    public interface IImagesWithMasksSelectorDialog : IDialog
    {
        #region Properties
        /// <summary>
        /// Gets or sets the list of classes in the model.
        /// </summary>
        /// <value>
        /// The list of classes.
        /// </value>
        List<string> Classes { get; set; }

        /// <summary>
        /// Gets or sets the list of directories to show.
        /// </summary>
        /// <value>
        /// The selected directories list.
        /// </value>
        List<string> SelectedDirectories { get; set; }

        /// <summary>
        /// Gets or sets the cached list of allowed files.
        /// </summary>
        /// <value>
        /// The allowed image files.
        /// </value>
        List<string> AllowedImageFiles { get; set; }

        /// <summary>
        /// Gets list of selected and correctly set up pairs.
        /// </summary>
        List<ImageWithMaskPaths> Paths { get; }
        #endregion
    }
}
