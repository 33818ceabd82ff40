/*
 * Adds a disposable list of Path items to an image sample that carries class and region data.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using BravaRex;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised
{
  internal class ImageWithClassAndPaths : ImageWithClassAndRoi
  {
    public SafeList<Path> Paths { get; set; } = new SafeList<Path>();

    public ImageWithClassAndPaths(string imagePath) : base(imagePath)
    {
    }

    public override void Dispose()
    {
      base.Dispose();
      // Paths has a public setter, so it may be null by the time disposal runs.
      Paths?.Dispose();
    }
  }
}
