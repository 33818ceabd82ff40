using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
	/// <summary>
	/// Factory for <see cref="TrainingMode"/> and related objects generation.
	/// </summary>
	public static class ConfigurationFactory
	{
		/// <summary>
		/// Dictionary initiation
		/// </summary>
		static Dictionary<TrainingMode, string> modesDictionary = new Dictionary<TrainingMode, string>
		{
			{TrainingMode.NotSet , "DeepModel" },
			{TrainingMode.Supervised, "DetectFeaturesModelDirectory" },
			{TrainingMode.Unsupervised, "DetectAnomalies1ModelDirectory" },
			{TrainingMode.Unsupervised2, "DetectAnomalies2ModelDirectory" },
			{TrainingMode.Classification, "ClassifyObjectModelDirectory" },
			{TrainingMode.InstanceSegmentation, "SegmentInstancesModelDirectory" },
			{TrainingMode.PointLocalization, "LocatePointsModelDirectory" },
			{TrainingMode.ObjectLocalization, "LocateObjectsModelDirectory" }
		};

		/// <summary>
		/// Parse string to <see cref="TrainingMode"/>.
		/// </summary>
		/// <param name="type">Unique string assigned to enum.</param>
		/// <returns>Training mode.</returns>
		public static TrainingMode GetModeFromType(string type)
		{
			// An unknown string matches nothing, and FirstOrDefault then gives
			// default(TrainingMode) rather than throwing. The values must stay unique or the first
			// match wins.
			return modesDictionary.FirstOrDefault(t => t.Value == type).Key;
		}

		/// <summary>
		/// Produces string type from container - <see cref="TrainingMode"/>.
		/// </summary>
		/// <param name="mode">Mode.</param>
		/// <returns>String</returns>
		public static string GetTypeFromMode(TrainingMode mode)
		{
			return modesDictionary[mode];
		}

		/// <summary>
		/// Get configuration type from mode
		/// </summary>
		/// <param name="mode">Mode.</param>
		/// <returns>Type that represents appropriate plugin (mode).</returns>
		public static Type GetConfigType(TrainingMode mode)
		{
			// NotSet has no config type and falls to the default branch and throws, even though it
			// has a folder name above.
			switch (mode)
			{
				case TrainingMode.Supervised:
					return typeof(SupervisedTrainingConfig);
				
				case TrainingMode.Classification:
					return typeof(ClassificationTrainingConfig);

				case TrainingMode.Unsupervised:
					return typeof(UnsupervisedTrainingConfig);

				case TrainingMode.Unsupervised2:
					return typeof(Unsupervised2TrainingConfig);

				case TrainingMode.InstanceSegmentation:
					return typeof(InstanceSegmentationTrainingConfig);

				case TrainingMode.PointLocalization:
					return typeof(PointLocalizationTrainingConfig);

				case TrainingMode.ObjectLocalization:
					return typeof(ObjectLocalizationTrainingConfig);

				default:
					throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
			}
		}

		/// <summary>
		/// Creates new object of TrainingConfig filled in with empty objects.
		/// This is useful because new fields are added as standard it resolves the problem
		/// of back and forth compatibility with current plugins.
		/// </summary>
		/// <param name="mode">Mode</param>
		/// <returns>Object holding training configuration.</returns>
		public static TrainingConfig CreateEmptyObject(TrainingMode mode)
		{
			// The config type needs a public parameterless constructor, or Activator throws.
			Type type = GetConfigType(mode);
			return (TrainingConfig)Activator.CreateInstance(type);
		}

		/// <summary>
		/// Creates XmlSerializer for current state using the <paramref name="mode"/> provided.
		/// </summary>
		/// <param name="mode">Serializer.</param>
		/// <returns>A serializer designed to serialize current config. That's for <see cref="TrainingMode"/>. </returns>
		public static XmlSerializer GetSerializer(TrainingMode mode)
		{
			Type type = GetConfigType(mode);
			// The overrides are empty, so this builds a plain serializer for the type. A new
			// serializer is created on every call.
			var attributeOverrides = new XmlAttributeOverrides();
			return new XmlSerializer(type, attributeOverrides);
		}
	}
}
