/*
 * Supplies constant IFlavor values: a fixed name, no grayscale conversion, and Downsample zero.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
	public class InstanceSegmentationFlavor1 : IFlavor
	{
		public string Name => "si_flavor1";

		public bool ToGrayscale => false;

		public int Downsample => 0;
	}
}
