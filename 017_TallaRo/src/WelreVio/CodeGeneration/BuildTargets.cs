namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Processor architectures a build is made for; x86_64 is another name of x64.
    /// </summary>
    public enum PlatformTarget { x86, x64, x86_64 = x64 }

    /// <summary>
    /// The most specific version part that must match, from Major down; values are the bit positions of versionMatch.
    /// </summary>
    public enum VersionRestriction { Revision, Build, Minor, Major }
}
