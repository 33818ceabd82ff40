/*
 * Raised when an update procedure definition is invalid or a device cannot be rediscovered,
 * optionally wrapping the underlying cause.
 */
using System;

namespace GenicamKit.UI.Tools.FirmwareUpdater
{
  class GenFirmwareException : Exception
  {
    public GenFirmwareException(string message) : base(message)
    {
    }

    public GenFirmwareException(string message, Exception innerException) : base(message, innerException)
    {
    }
  }
}
