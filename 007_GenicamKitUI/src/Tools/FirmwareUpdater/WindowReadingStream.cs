using System;
using System.IO;

namespace GenicamKit.UI.Tools.FirmwareUpdater
{
  /// <summary>
  /// Simple wrapper around stream that prohibits read and write operations outside the section.
  /// </summary>
  class WindowReadingStream : Stream
  {
    /// <summary>
    /// Underlying stream.
    /// </summary>
    private Stream stream;

    /// <summary>
    /// Beginning of the window.
    /// </summary>
    private long windowOffset;

    /// <summary>
    /// Size of the window.
    /// </summary>
    private long windowSize;

    /// <summary>
    /// Initializes a new instance of the <see cref="WindowReadingStream"/> class.
    /// </summary>
    /// <param name="stream">Another stream wrapped by this window.</param>
    /// <param name="offset">Offset to the start of the window.</param>
    /// <param name="size">Size of the window.</param>
    public WindowReadingStream(Stream stream, long offset, long size)
    {
      if (stream == null)
        throw new ArgumentNullException(nameof(stream));
      // The window must lie entirely inside the underlying stream; the constructor leaves the
      // stream at the window start.
      if (offset < 0 || offset > stream.Length || size < 0 || size > (stream.Length - offset))
        throw new ArgumentException("Invalid window size for window reading stream.");
      this.stream = stream;
      this.windowOffset = offset;
      this.windowSize = size;
      stream.Seek(offset, SeekOrigin.Begin);
    }

    public override bool CanRead => this.stream.CanRead;
    public override bool CanSeek => this.stream.CanSeek;
    public override bool CanWrite => false;
    public override long Length => this.windowSize;

    public override long Position
    {
      // Positions are relative to the window start.
      get => this.stream.Position - this.windowOffset;
      set
      {
        if (value < 0 || value > this.windowSize)
          throw new ArgumentException("Invalid position for window reading stream.");
        stream.Position = value + this.windowOffset;
      }
    }

    public override void Flush() => this.stream.Flush();

    /// <summary>
    /// Reads are passed through with the caller's count cut at the window end.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count) => this.stream.Read(buffer, offset, (int)Math.Min(count, Math.Max(0, this.windowSize - this.Position)));

    public override int ReadByte() => this.Position >= this.windowSize ? -1 : this.stream.ReadByte();

    public override long Seek(long offset, SeekOrigin origin)
    {
      long target;
      switch (origin)
      {
        case SeekOrigin.Begin:
          target = offset + this.windowOffset;
          break;
        case SeekOrigin.Current:
          // Current-relative targets are computed in underlying-stream coordinates and then
          // checked against the window.
          target = this.stream.Position + offset;
          break;
        case SeekOrigin.End:
          target = this.windowOffset + this.windowSize + offset;
          break;
        default:
          throw new ArgumentException("Invalid origin value for stream seek operation.");
      }
      // Target position must not overwrite the window start and end
      if (target < this.windowOffset || target - this.windowOffset > this.windowSize)
        throw new InvalidOperationException("Seeking outside of valid range in window reading stream.");
      // Seek to target position in the underlying stream
      return this.stream.Seek(target, SeekOrigin.Begin) - this.windowOffset;
    }

    public override void SetLength(long value) => throw new InvalidOperationException("Unable to set length of read-only window reading stream.");

    public override void Write(byte[] buffer, int offset, int count) => throw new InvalidOperationException("Unable to write to read-only window reading stream.");
  }
}
