/*
 * Shows a training object as a colored list entry whose color and label come from its class,
 * adding a translated "(empty)" suffix for masks with a zero-size region; hit-testing is passed to
 * the object.
 */
using ZENLEVIO.Common;
namespace TallaRo.Data.Dialogs.DeepLearning
{
	using System.Drawing;
	using TallaRo.Data.Dialogs.DeepLearning.Config;

	internal class TrainingObjectWrapper : ListBoxWithColors.ColorTextPair
	{
		public TrainingObject Object { get; set; }

		public TrainingObjectWrapper(TrainingObject @object)
		{
			Object = @object;
		}

		public override Color Color { get { return Object.Class.AsColor; } }

		public override string Text { get
			{
				string emptyText = "";
				if(Object is ObjectMask mask && mask.Mask.Region.Size == 0)
					emptyText = " " + Translator.Tr("(empty)");
				return Object.Class.Name + emptyText;
			} }

		internal virtual bool ContainsPoint(float x, float y)
		{
			return Object.ContainsPoint(x, y);
		}
	}
}
