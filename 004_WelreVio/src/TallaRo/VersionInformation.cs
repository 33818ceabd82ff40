namespace TallaRo
{
  public static class VersionInformation
  {
    public const string Brand = @"PribeTec";
    public const string ProductProfessional = @"PribeTec Studio 5.4 Professional";
    public const string ProductLite = @"PribeTec Studio 5.4 Lite";
    public const string ProductOpenCV = @"PribeTec Studio 5.4 for OpenCV";
    public const string ProductExecutor = @"PribeTec Studio 5.4 Runtime";
	  public const string ProductSmart = @"PribeTec Studio 5.4 SMART";
    public const string ProductDeepLearning = @"Aurora Deep Learning 5.4";

    public const string ExecutorPath = @"AVS_RUNTIME_PATH5_4";

    // A release build, not a development (trunk) one.
    public const bool IsTrunk = false;
  }
}
