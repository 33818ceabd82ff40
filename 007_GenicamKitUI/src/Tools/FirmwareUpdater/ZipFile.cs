using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace GenicamKit.UI.Tools.FirmwareUpdater
{
  /// <summary>
  /// Minimal ZIP reader: single disk, no encryption, no data descriptors, no ZIP64, stored or
  /// deflated entries only.
  /// </summary>
  class ZipFile : IDisposable
  {
    const int ZipLocalHeaderSize = 30;
    const int ZipDirectoryHeaderSize = 46;
    const int ZipEndOfCentralDirectorySize = 22;

    const uint ZipLocalHeaderSignature = 0x04034B50;
    const uint ZipDirectorySignature = 0x02014B50;
    const uint ZipEndDirectorySignature = 0x06054B50;

    enum ZipFlags
    {
      Encrypted = 0x0001,
      DataDescPresent = 0x0008,
      StrongEncryption = 0x0040,
      UTF8Encoding = 0x0800,
      CentralDirEncypted = 0x2000,
    }

    enum ZipCompression
    {
      Store = 0,
      Deflate = 8,
    }

    enum DOSDirectoryAttributes
    {
      ReadOnlyFile = 0x01,
      HiddenFile = 0x02,
      SystemFile = 0x04,
      VolumeLabel = 0x08,
      Subdirectory = 0x10,
      Archive = 0x20,
    }

    public class FileEntry
    {
      public string FileName;
      public long CompressedSize;
      public long UncompressedSize;
      public uint Crc32;
      public int Flags;
      public int CompressionMethod;
      public long LocalHeaderOffset;
      public long FileDataOffset;
    }

    /// <summary>
    /// Table-driven reflected CRC-32; the default constructor uses the standard ZIP polynomial.
    /// </summary>
    class CRC32
    {
      private uint[] crcTable;

      public CRC32()
        : this(0xEDB88320)
      {
      }

      public CRC32(uint polynomial)
      {
        this.crcTable = new uint[256];
        for (int i = 0; i < 256; ++i)
        {
          uint val = (uint)i;
          for (int j = 8; j > 0; --j)
          {
            if ((val & 0x00000001) == 0x00000001)
              val = (val >> 1) ^ polynomial;
            else
              val = val >> 1;
          }
          this.crcTable[i] = val;
        }
      }

      private uint Process(uint crc, byte[] data, int offset, int size)
      {
        // The loop ends at size, not at offset + size, so it is only correct when offset is 0, as
        // in every call here.
        for (int i = offset; i < size; i++)
        {
          int tableIndex = (int)(crc & 0xFF) ^ data[i];
          crc = (crc >> 8) ^ crcTable[tableIndex];
        }
        return crc;
      }

      public uint Calculate(byte[] data)
      {
        return ~Process(0xFFFFFFFF, data, 0, data.Length);
      }

      /// <summary>
      /// Computes over the whole stream from position 0 and restores the caller's position
      /// afterwards.
      /// </summary>
      public uint Calculate(Stream stream)
      {
        long offset = stream.Position;
        stream.Position = 0;
        var buffer = new byte[4096];
        uint crc = 0xFFFFFFFF;
        while (stream.Position < stream.Length)
        {
          var toRead = (int)Math.Min(buffer.Length, stream.Length - stream.Position);
          stream.Read(buffer, 0, toRead);
          crc = Process(crc, buffer, 0, toRead);
        }
        stream.Position = offset;
        return ~crc;
      }
    }

    Stream file;
    BinaryReader fileReader;

    CRC32 crc32;
    List<FileEntry> items;

    /// <summary>
    /// Create a ZIP file reader instance from an opened input file.
    /// The input file must be seekable stream and its length must be known (cannot be pipe stream).
    /// </summary>
    /// <param name="stream">File opened for input. Ownership of the opened file is taken.</param>
    /// <exception cref="InvalidZipFormatException">Data of the file is not a valid ZIP archive.</exception>
    /// <exception cref="NotSupportedZipFormatException">ZIP format used in the file is not supported.</exception>
    private ZipFile(Stream stream)
    {
      if (stream == null)
        throw new ArgumentNullException(nameof(stream));
      // Files shorter than 16 bytes are rejected before any header read.
      if (stream.Length < 16)
        throw new InvalidZipFormatException();
      this.file = stream;
      this.fileReader = new BinaryReader(this.file, Encoding.UTF8, true);
      uint signature = this.fileReader.ReadUInt32();
      // The archive must start with a local file header, so archives with a leading stub are
      // rejected.
      if (signature != ZipLocalHeaderSignature)
        throw new InvalidZipFormatException("File is not a valid ZIP archive.");
      // Look for central directory at the end of file.
      this.file.Seek(FindCentralDirectoryOffset(this.fileReader), SeekOrigin.Begin);
      signature = this.fileReader.ReadUInt32();
      if (signature != ZipEndDirectorySignature)
        throw new InvalidZipFormatException();
      // Read end central directory fields
      int diskNbr = this.fileReader.ReadUInt16();
      int centralDirDisk = this.fileReader.ReadUInt16();
      int entriesThisDisk = this.fileReader.ReadUInt16();
      int entriesTotal = this.fileReader.ReadUInt16();
      uint sizeCentralDir = this.fileReader.ReadUInt32();
      ulong offsetCentralDir = this.fileReader.ReadUInt32();
      // Check if archive uses only one disk
      if (diskNbr != 0 || centralDirDisk != 0 || entriesThisDisk != entriesTotal)
        throw new NotSupportedZipFormatException();
      // Read central directory records
      ulong pos = offsetCentralDir;
      byte[] buffer = new byte[256];
      this.items = new List<FileEntry>();
      for (int i = 0; i < entriesTotal; i++)
      {
        // Seek to next directory entry
        this.file.Seek((long)pos, SeekOrigin.Begin);
        // Read directory entry
        signature = fileReader.ReadUInt32();
        if (signature != ZipDirectorySignature)
          throw new InvalidZipFormatException();
        // Read header fields
        ushort attrOS = this.fileReader.ReadUInt16();
        this.fileReader.ReadUInt16();                   // Version needed
        int flags = this.fileReader.ReadUInt16();
        int compressionMethod = this.fileReader.ReadUInt16();
        ushort timeModified = this.fileReader.ReadUInt16();
        ushort dateModified = this.fileReader.ReadUInt16();
        uint crc32 = this.fileReader.ReadUInt32();
        uint sizeCompressed = this.fileReader.ReadUInt32();
        uint sizeUncompressed = this.fileReader.ReadUInt32();
        int sizeName = this.fileReader.ReadUInt16();
        int sizeExtra = this.fileReader.ReadUInt16();
        int sizeComment = this.fileReader.ReadUInt16();
        int diskStart = this.fileReader.ReadUInt16();
        ushort attrInternal = this.fileReader.ReadUInt16();
        uint attrExternal = this.fileReader.ReadUInt32();
        uint localHeaderOffset = this.fileReader.ReadUInt32();
        // Calculate offset of the next directory entry
        pos = (ulong)(this.file.Position + sizeName + sizeExtra + sizeComment);
        // Process directory entry
        if ((attrOS & 0xFF00) != 0 || ((DOSDirectoryAttributes)attrExternal & DOSDirectoryAttributes.Subdirectory) == 0)
        {
          // Unsupported features of the entry were detected
          if (diskStart != 0 || ((ZipFlags)flags & (ZipFlags.Encrypted | ZipFlags.DataDescPresent | ZipFlags.StrongEncryption | ZipFlags.CentralDirEncypted)) != 0)
            throw new NotSupportedZipFormatException();
          // Load file name
          if (buffer.Length < sizeName)
            buffer = new byte[sizeName];
          this.fileReader.Read(buffer, 0, sizeName);
          string fileName;
          if ((flags & (int)ZipFlags.UTF8Encoding) != 0)
            fileName = Encoding.UTF8.GetString(buffer, 0, sizeName);
          else
            fileName = Encoding.ASCII.GetString(buffer, 0, sizeName);
          // Names use the local separator and are trimmed, so FindFile matches "a/b" and "a\b"
          // alike. Names ending in a separator are directories and are skipped.
          fileName = fileName.Trim().Replace('/', Path.DirectorySeparatorChar);
          // Save file entries that are not directories
          if (!string.IsNullOrEmpty(fileName) &&
              fileName[fileName.Length - 1] != Path.DirectorySeparatorChar)
          {
            var newEntry = new FileEntry();
            newEntry.FileName = fileName;
            newEntry.CompressedSize = sizeCompressed;
            newEntry.UncompressedSize = sizeUncompressed;
            newEntry.Crc32 = crc32;
            newEntry.Flags = flags;
            newEntry.CompressionMethod = compressionMethod;
            newEntry.LocalHeaderOffset = localHeaderOffset;
            // A zero data offset means the local header has not been read yet; it is loaded on
            // first access.
            newEntry.FileDataOffset = 0;
            items.Add(newEntry);
          }
        }
      }
      // Initialize CRC calculator
      this.crc32 = new CRC32();
    }

    /// <summary>
    /// Create ZIP archive reader instance of a file.
    /// </summary>
    /// <param name="path">Path to the file to be opened.</param>
    /// <returns>Instance of opened ZIP file reader or null when path is not provided.</returns>
    /// <exception cref="InvalidZipFormatException">Data of the file is not a valid ZIP archive.</exception>
    /// <exception cref="NotSupportedZipFormatException">ZIP format used in the file is not supported.</exception>
    /// <exception cref="ArgumentException"><paramref name="path"/> is empty or invalid path.</exception>
    /// <exception cref="DirectoryNotFoundException"><paramref name="path"/> does not exist or it is unaccessible.</exception>
    /// <exception cref="IOException">There occured an IO error while opening a file.</exception>
    public static ZipFile Open(string path)
    {
      // The constructor takes ownership of the stream only when it succeeds; on failure the stream
      // is disposed here.
      FileStream stream = null;
      try
      {
        stream = File.OpenRead(path);
        return new ZipFile(stream);
      }
      catch
      {
        if (stream != null)
          stream.Dispose();
        throw;
      }
    }

    /// <summary>
    /// Scans backwards one byte at a time from the smallest possible end record, up to about 32 KB
    /// for the trailing comment, and returns the first signature found.
    /// </summary>
    private long FindCentralDirectoryOffset(BinaryReader reader)
    {
      if (this.file.Length < ZipEndOfCentralDirectorySize)
        throw new InvalidZipFormatException();
      // Calculate upper bound of search distance from the end of file
      long searchLimit = Math.Min(this.file.Length, ZipEndOfCentralDirectorySize + Int16.MaxValue);
      long seekPos = ZipEndOfCentralDirectorySize;
      while (seekPos < searchLimit)
      {
        // Seek to possible location of EndOfCentralDirectory
        reader.BaseStream.Seek(-seekPos, SeekOrigin.End);
        // Verify if there is actually an EndOfCentralDirectory
        if (reader.ReadUInt32() == ZipEndDirectorySignature)
          return (this.file.Length - seekPos);
        seekPos += 1;
      }
      throw new InvalidZipFormatException();
    }

    private void LoadFileLocalHeader(FileEntry entry)
    {
      if (entry == null)
        throw new ArgumentException();
      if (this.file == null)
        throw new InvalidOperationException("File is closed.");
      // Seek to the position of the local file header
      this.file.Seek(entry.LocalHeaderOffset, SeekOrigin.Begin);
      // LocalFileHeader signature check
      if (this.fileReader.ReadUInt32() != ZipLocalHeaderSignature)
        throw new InvalidZipFormatException();
      // Read the rest of local file header fields
      this.fileReader.ReadUInt16();
      ushort flags = this.fileReader.ReadUInt16();
      int compressionMethod = this.fileReader.ReadUInt16();
      this.fileReader.ReadUInt16();                   // Time modified
      this.fileReader.ReadUInt16();                   // Date modified
      uint crc32 = this.fileReader.ReadUInt32();      // Checksum
      uint sizeCompressed = this.fileReader.ReadUInt32();
      uint sizeUncompressed = this.fileReader.ReadUInt32();
      int sizeName = this.fileReader.ReadUInt16();
      int sizeExtra = this.fileReader.ReadUInt16();
      // Get file data offset
      long fileDataOffset = this.file.Position + sizeName + sizeExtra;
      // Securing against local header/directory header mismatch
      if (flags != entry.Flags || compressionMethod != entry.CompressionMethod || crc32 != entry.Crc32 ||
          sizeCompressed != entry.CompressedSize || sizeUncompressed != entry.UncompressedSize)
        throw new InvalidZipFormatException();
      entry.FileDataOffset = fileDataOffset;
    }

    private FileEntry LoadFileEntry(int index)
    {
      // Check file entry index
      if (index < 0 || index >= this.items.Count)
        throw new IndexOutOfRangeException("ZIP file entry index is outside of allowed range.");
      if (this.file == null || !this.file.CanRead)
        throw new InvalidOperationException("Zip file is closed.");
      FileEntry entry = this.items[index];
      if (entry.FileDataOffset == 0)
        LoadFileLocalHeader(entry);
      // Check for unsupported fields in the file entry
      if (entry.CompressedSize == 0 || entry.UncompressedSize == 0 ||
          entry.CompressedSize == 0xFFFFFFFF || entry.UncompressedSize == 0xFFFFFFFF)
        throw new NotSupportedZipFormatException();
      // Valid file data offset would always be lower than the length of the file
      if (entry.FileDataOffset + entry.CompressedSize > this.file.Length ||
          entry.CompressedSize > Int32.MaxValue || entry.UncompressedSize > Int32.MaxValue)
        throw new InvalidZipFormatException();
      return entry;
    }

    /// <summary>
    /// Get number of files contained in the ZIP file.
    /// </summary>
    public int FilesCount => this.items.Count;

    /// <summary>
    /// Get name of the file at the specified index in the archive directory.
    /// </summary>
    /// <param name="index">Index of the file in the archive directory.</param>
    /// <returns>String containing path of the file.</returns>
    public string GetFileName(int index) => this.items[index].FileName;

    /// <summary>
    /// Search the archive directory for a file with a specific name.
    /// </summary>
    /// <param name="path">File path to be searched for.</param>
    /// <returns>Index of the file in the archive directory or -1 when the file isn't found.</returns>
    public int FindFile(string path)
    {
      if (string.IsNullOrWhiteSpace(path))
        return -1;
      path = path.Trim().Replace('/', Path.DirectorySeparatorChar);
      int index = -1;
      for (int i = 0; i < this.items.Count; i++)
      {
        // Names are compared case-insensitively; two matching entries make the archive invalid
        // instead of picking one.
        if (string.Equals(path, this.items[i].FileName, StringComparison.InvariantCultureIgnoreCase))
        {
          if (index == -1)
            index = i;
          else
            throw new InvalidZipFormatException("Multiple entries with the same name found in the ZIP file.");
        }
      }
      return index;
    }

    /// <summary>
    /// Get uncompressed size of a file in the archive.
    /// </summary>
    /// <param name="index">Index of the file in the archive directory.</param>
    /// <returns>Size of the file in bytes.</returns>
    /// <exception cref="IndexOutOfRangeException"><paramref name="index"/> is outside of range of files stored in the archive.</exception>
    public long GetFileSize(int index)
    {
      return this.items[index].UncompressedSize;
    }

    /// <summary>
    /// Load uncompressed data from a file at the specified index to a memory block.
    /// The file is extracted and inflated and its checksum is calculated and validated before the information about the file is returned.
    /// </summary>
    /// <param name="index">Index of the file in the archive directory.</param>
    /// <returns>Byte array containing the file uncompressed data.</returns>
    /// <exception cref="IndexOutOfRangeException"><paramref name="index"/> is outside of range of files stored in the archive.</exception>
    /// <exception cref="NotSupportedZipFormatException">When the file is compressed using a method that is not supported.</exception>
    /// <exception cref="InvalidZipFormatException">When the file is not compressed correctly (i.e. checksums mismatch).</exception>
    public byte[] LoadFileData(int index)
    {
      FileEntry entry = LoadFileEntry(index);
      byte[] data;
      if (entry.CompressionMethod == (int)ZipCompression.Store)
      {
        if (entry.CompressedSize != entry.UncompressedSize)
          throw new InvalidZipFormatException();
        data = new byte[entry.CompressedSize];
        this.file.Seek(entry.FileDataOffset, SeekOrigin.Begin);
        this.file.Read(data, 0, (int)entry.CompressedSize);
      }
      else if (entry.CompressionMethod == (int)ZipCompression.Deflate)
      {
        data = new byte[entry.UncompressedSize];
        this.file.Seek(entry.FileDataOffset, SeekOrigin.Begin);
        using (var defStream = new DeflateStream(this.file, CompressionMode.Decompress, true))
        {
          // Reads repeat until the full uncompressed size is filled; an early end counts as corrupt.
          int total = 0;
          while (total < data.Length)
          {
            int read = defStream.Read(data, total, data.Length - total);
            if (read <= 0)
              throw new InvalidZipFormatException();
            total += read;
          }
        }
      }
      else
        throw new NotSupportedZipFormatException("Not supported file compression method.");
      // A stored CRC of 0 disables verification.
      if (entry.Crc32 != 0 && this.crc32.Calculate(data) != entry.Crc32)
        throw new InvalidZipFormatException("File checksum error.");
      return data;
    }

    /// <summary>
    /// Open a ZIP file stored in an uncompressed form in this archive.
    /// </summary>
    /// <remarks>No reading is actually performed from the archive. It is just setup so the nested file can be read using normal Stream interface.</remarks>
    /// <param name="index">Index of the nested ZIP file in the archive directory.</param>
    /// <returns>ZIP file reader that could be used to read nested ZIP archive.</returns>
    /// <exception cref="IndexOutOfRangeException"><paramref name="index"/> is outside of range of files stored in the archive.</exception>
    public ZipFile OpenStoredZip(int index)
    {
      // The nested archive shares this archive's stream, so it must not be used after this one is
      // closed, and seeks by either reader move the shared position.
      FileEntry entry = LoadFileEntry(index);
      // File must be uncompressed to be nested
      if (entry.CompressionMethod != (int)ZipCompression.Store)
        throw new InvalidZipFormatException("Unable to open nested ZIP file. Nested file is compressed (store compression method is required).");
      if (entry.CompressedSize != entry.UncompressedSize)
        throw new InvalidZipFormatException();
      // Create file window the size of nested file
      var window = new WindowReadingStream(this.file, entry.FileDataOffset, entry.UncompressedSize);
      // Check checksum of the nested file
      if (entry.Crc32 != 0 && this.crc32.Calculate(window) != entry.Crc32)
        throw new InvalidZipFormatException("File checksum error.");
      // Open nested ZIP archive
      return new ZipFile(window);
    }

    /// <summary>
    /// Close ZIP archive reader that is currently open and release any unmanaged resources.
    /// </summary>
    public void Close()
    {
      this.items.Clear();
      if (this.fileReader != null)
      {
        this.fileReader.Dispose();
        this.fileReader = null;
      }
      if (this.file != null)
      {
        // The stream was taken over at construction, so it is closed here.
        this.file.Close();
        this.file.Dispose();
        this.file = null;
      }
    }

    /// <summary>
    /// Releases unmanaged resources and performs other cleanup operations before the <see cref="ZipFile"/> is reclaimed by garbage collection.
    /// </summary>
    public void Dispose()
    {
      Close();
    }
  }
}
