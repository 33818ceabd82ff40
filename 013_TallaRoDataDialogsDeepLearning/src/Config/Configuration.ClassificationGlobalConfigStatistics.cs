/*
 * Classification global statistics; it adds nothing to inherited GlobalConfigStatistics behavior.
 */
using System.Xml.Serialization;
using ZENLEVIO.Controls;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
	public class ClassificationGlobalConfigStatistics : GlobalConfigStatistics
	{
	}
}
