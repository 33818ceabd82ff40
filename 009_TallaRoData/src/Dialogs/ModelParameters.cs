using System;
using System.Linq;

namespace BravaRex.Designers
{
	public enum ComplexityLevel
	{
		Basic = 0,
		Advanced = 1,
		Expert = 2,
	}

	/// <summary>
	/// The saved definition of a template-matching model (the PLUGINCONFIG of a model designer,
	/// written as XML): the creation parameters, the image and the region of interest as their Amr
	/// binary form.
	/// </summary>
	public class ModelParameters
	{
		public bool AllowComplexityLevelChange { get; set; }
		public ComplexityLevel ComplexityLevel { get; set; }
		public int MinPyramidLevel { get; set; }
		public int? MaxPyramidLevel { get; set; }
		public float SmoothingStdDev { get; set; }
		public float EdgeMagnitudeThreshold { get; set; }
		public float EdgeHysteresis { get; set; }
		public float MinAngle { get; set; }
		public float MaxAngle { get; set; }
		public float AnglePrecision { get; set; }
		public float MinScale { get; set; }
		public float MaxScale { get; set; }
		public float ScalePrecision { get; set; }
		public float EdgeCompleteness { get; set; }
		public AngleDifferenceTolerance GradientDifferenceTolerance { get; set; }
		public Rectangle2D? ReferenceFrame { get; set; }
		public bool UpdatePreviews { get; set; }
		public bool ShowEdges { get; set; }
		public bool ShowPoint { get; set; }
		public byte[] SerializedImage { get; set; }
		public byte[] SerializedRegion { get; set; }
	}
}

namespace TallaRo.Data.Dialogs
{
	internal static class BravaRexDesignersHelpers
	{
		/// <summary>Whether the dialogs run inside the vision library's own designers (Designers.dll is loaded).</summary>
		public static bool IsPartOfBravaRexDesigners()
		{
			return AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "Designers");
		}
	}
}
