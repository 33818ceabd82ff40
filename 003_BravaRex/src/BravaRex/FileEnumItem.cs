namespace BravaRex
{
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// A file or directory found while enumerating a directory.
/// </summary>
[DebuggerDisplay("Path={Path}, IsDirectory={IsDirectory}")]
public struct FileEnumItem
{
    public FileEnumItem(string path, bool isDirectory)
    {
        m_path = path;
        m_isDirectory = isDirectory;
    }

    /// <summary>
    /// The native value keeps the managed one.
    /// </summary>
    internal unsafe FileEnumItem(selriren.FileEnumItem* native)
    {
        this = Module1.GetObject<FileEnumItem>(native);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(FileEnumItem other)
    {
        return string.Equals(m_path, other.m_path) && m_isDirectory == other.m_isDirectory;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        return obj is FileEnumItem && Equals((FileEnumItem)obj);
    }

    public override int GetHashCode()
    {
        return (m_path ?? "").GetHashCode() ^ m_isDirectory.GetHashCode();
    }

    public override string ToString()
    {
        return m_path;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe selriren.FileEnumItem* Marshal(selriren.FileEnumItem* native)
    {
        Module1.SetObject(native, this);
        return native;
    }

    public string Path { get { return m_path; } set { m_path = value; } }

    public bool IsDirectory { [return: MarshalAs(UnmanagedType.U1)] get { return m_isDirectory; } set { m_isDirectory = value; } }

    string m_path;
    bool m_isDirectory;
}
}
