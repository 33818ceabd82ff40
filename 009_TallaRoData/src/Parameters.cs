using TallaRo.Data.Dialogs;
using BravaRex;

namespace TallaRo.Data
{
	/// <summary>The kinds of template-matching models; EdgeModel is also called EdgeModel1 and SimpleEdgeModel.</summary>
	internal enum TMModelType
	{
		EdgeModel,
		EdgeModel1 = EdgeModel,
		SimpleEdgeModel = EdgeModel,
		EdgeModel2,
		EdgeModel_Elastic,
		GrayModel,
		GrayModel2,
	}

	/// <summary>
	/// The parameters of the model being defined: the defaults of its kind and the current values,
	/// which the property grid edits one by one and the build takes as a copy.
	/// </summary>
	internal class ParametersManager
	{
		private InternalModelParameters current;

		public ParametersManager(TMModelType modelType)
		{
			ModelType = modelType;
			current = DefaultParameters;
		}

		public TMModelType ModelType { get; }

		public InternalModelParameters DefaultParameters
		{
			get
			{
				bool gray = ModelType == TMModelType.GrayModel || ModelType == TMModelType.GrayModel2;
				return new InternalModelParameters
				{
					MinPyramidLevel = 0,
					MaxPyramidLevel = null,
					SmoothingStdDev = 0f,
					EdgeMagnitudeThreshold = 35f,
					EdgeHysteresis = 15f,
					MinAngle = 0f,
					MaxAngle = 360f,
					AnglePrecision = 1f,
					MinScale = 1f,
					MaxScale = 1f,
					ScalePrecision = 1f,
					EdgeCompleteness = 1f,
					GradientDifferenceTolerance = AngleDifferenceTolerance.Standard,
					UpdatePreviews = true,
					ShowEdges = !gray,
					ShowPoint = true,
				};
			}
		}

		public InternalModelParameters CurrentParameters => current;

		/// <summary>A copy that shares no image or region with the current values.</summary>
		public InternalModelParameters ClonedParameters()
		{
			var copy = new InternalModelParameters();
			copy.Assign(current);
			return copy;
		}

		public void Load(BravaRex.Designers.ModelParameters parameters) => current.Assign(parameters);

		public BravaRex.Designers.ModelParameters Export() => current.Export();

		public int MinPyramidLevel { get => current.MinPyramidLevel; set => current.MinPyramidLevel = value; }
		public int? MaxPyramidLevel { get => current.MaxPyramidLevel; set => current.MaxPyramidLevel = value; }
		public float SmoothingStdDev { get => current.SmoothingStdDev; set => current.SmoothingStdDev = value; }
		public float EdgeMagnitudeThreshold { get => current.EdgeMagnitudeThreshold; set => current.EdgeMagnitudeThreshold = value; }
		public float EdgeHysteresis { get => current.EdgeHysteresis; set => current.EdgeHysteresis = value; }
		public float MinAngle { get => current.MinAngle; set => current.MinAngle = value; }
		public float MaxAngle { get => current.MaxAngle; set => current.MaxAngle = value; }
		public float AnglePrecision { get => current.AnglePrecision; set => current.AnglePrecision = value; }
		public float MinScale { get => current.MinScale; set => current.MinScale = value; }
		public float MaxScale { get => current.MaxScale; set => current.MaxScale = value; }
		public float ScalePrecision { get => current.ScalePrecision; set => current.ScalePrecision = value; }
		public float EdgeCompleteness { get => current.EdgeCompleteness; set => current.EdgeCompleteness = value; }
		public AngleDifferenceTolerance GradientDifferenceTolerance { get => current.GradientDifferenceTolerance; set => current.GradientDifferenceTolerance = value; }
		public Amr.Struct ImageData { get => current.ImageData; set => current.ImageData = value; }
		public Amr.Struct RegionData { get => current.RegionData; set => current.RegionData = value; }
	}

	/// <summary>
	/// Cancel and progress of the vision work running now. The stand-in of the native library
	/// (stubs/VisionNative) runs each call at once and reads neither, so a cancel takes effect
	/// between calls.
	/// </summary>
	internal static class ProcessHelper
	{
		private static volatile bool cancelled;

		public static bool IsCurrentWorkCancelled => cancelled;

		public static void ResetIsCurrentWorkCancelled() => cancelled = false;

		public static void CancelCurrentWork() => cancelled = true;

		/// <summary>From 0 to 1; the native calls report no steps, so it is 0.</summary>
		public static float CurrentProgressValue => 0f;
	}

	/// <summary>The vision library's settings that the designers switch.</summary>
	internal static class Settings
	{
		/// <summary>Whether filters also compute their diagnostic outputs.</summary>
		public static bool IsDiagnosticModeEnabled { get; set; }
	}
}

namespace TallaRo.Data
{
	internal static class SafeNullableRefExtensions
	{
		/// <summary>
		/// Hands the held value over to the caller. BravaRex's SafeNullableRef has no Release of its
		/// own yet (it would also empty the holder); the holder keeps the value, which the caller
		/// empties (a SafeList's Release), so nothing is disposed twice.
		/// </summary>
		public static T Release<T>(this SafeNullableRef<T> holder) where T : class, System.IDisposable => holder.Value;
	}
}
