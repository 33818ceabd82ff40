using System.Collections.Generic;
using System.Linq;
using BravaRex.Designers;
using WelreVio.Data;

namespace TemplateMatchingPlugin
{
	internal partial class EditModelWindow
	{
		/// <summary>
		/// Takes what the caller hands in: the reference image (the model is defined on it when the
		/// saved definition holds no image, or FIRST_PAGE_AT_LOAD asks for it), which buttons and
		/// hints show, and the complexity level.
		/// </summary>
		public void SetResources(List<IDataResource> resources)
		{
			if (resources == null)
				return;
			var image = resources.OfType<BackgroundImageResource>().FirstOrDefault(r => r.Image != null);
			if (image != null)
				referenceImage = image.Image.asStruct();
			foreach (var matching in resources.OfType<TemplateMatchingResource>())
			{
				LoadImageButtonVisible = matching.LoadImageButtonVisible;
				InfoMessageVisible = matching.InfoTipVisible;
				properties.HelpButtonVisible = matching.AllowHelpDisplay;
			}
			foreach (var level in resources.OfType<ComplexityLevelResource>())
				complexityLevel = (ComplexityLevel)level.Level;
		}

		private ComplexityLevel complexityLevel;
	}
}
