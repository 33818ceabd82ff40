namespace Microsoft.VisualStudio
{
    /// <summary>
    /// Visual Studio products; a VSWhere product id reads "Microsoft.VisualStudio.Product.&lt;name&gt;".
    /// </summary>
    public enum Product { Unknown, VisualStudio, Community, Professional, Enterprise, WDExpress, BuildTools }
}
