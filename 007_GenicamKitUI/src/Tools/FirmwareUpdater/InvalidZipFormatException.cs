using System;
using System.IO;

namespace GenicamKit.UI.Tools.FirmwareUpdater
{
  /// <summary>
  /// Exception that is thrown when data of a ZIP file are corrupted or invalid.
  /// </summary>
  class InvalidZipFormatException : IOException
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidZipFormatException"/> class.
    /// </summary>
    public InvalidZipFormatException()
        : base("Format of the ZIP archive is corrupted or invalid.")
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidZipFormatException"/> class with a specified error message.
    /// </summary>
    /// <param name="message">String containing description of the error.</param>
    public InvalidZipFormatException(string message)
        : base(message)
    {
    }
  }
}
