using System;

namespace GenicamKit.UI.Tools.FirmwareUpdater
{
  /// <summary>
  /// Exception that is thrown when a ZIP file uses unsupported features, e.g. multiple disks.
  /// </summary>
  class NotSupportedZipFormatException : NotSupportedException
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="NotSupportedZipFormatException"/> class.
    /// </summary>
    public NotSupportedZipFormatException()
        : base("Not supported ZIP format feature used in the archive.")
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NotSupportedZipFormatException"/> class with a specified error message.
    /// </summary>
    /// <param name="message">String containing description of the error.</param>
    public NotSupportedZipFormatException(string message)
        : base(message)
    {
    }
  }
}
