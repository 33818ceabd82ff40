namespace TallaRo.Runtime
{
	/// <summary>
	/// Defines constant strings for names used in the application.
	/// </summary>
	internal static class VersionInformation
	{
		/// <summary>
		/// These are compile-time constants, so assemblies that reference them keep the old text
		/// until rebuilt after a change.
		/// </summary>
		public const string Brand = "PribeTec";
		public const string ProductProfessional = "PribeTec Studio 5.4 Professional";
		public const string ProductLite = "PribeTec Studio 5.4 Lite";
		public const string ProductExecutor = "PribeTec Studio 5.4 Runtime";
		public const string AppNameExecutor = "QuateVio 5.4";
		public const string ProductDeepLearning = "Aurora Deep Learning 5.4";
	}
}
