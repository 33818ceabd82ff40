namespace WelreVio.Program
{
    using System.Collections.Generic;

    /// <summary>
    /// Temporarily container for port attributes. Used while parsing avcode to store data until
    /// it is associated with a port.
    /// </summary>
    /// <seealso cref="PortAttributesContainer" />
    public class TemporaryPortAttributes : IPortAttributesContainer
    {
        /// <inheritdoc />
        public string Name
        {
            get
            {
                // A temporary container has no name of its own, so it always returns an empty
                // string.
                return "";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TemporaryPortAttributes" /> class.
        /// </summary>
        public TemporaryPortAttributes()
        {
            // Unlike PortChildrenData, this keeps whatever children are assigned, so parsed child
            // data can be held until the port is known.
            ChildrenAttributes = new List<PortChildrenData>();
        }

        /// <inheritdoc />
        public string BackgroundImage { get; set; }

        /// <inheritdoc />
        public string CoordinateSystem { get; set; }

        /// <inheritdoc />
        public Attribute PluginConfig { get; set; }

        /// <inheritdoc />
        public List<PortChildrenData> ChildrenAttributes { get; set; }

        /// <inheritdoc />
        public void CopyAttributesFrom(IPortAttributesContainer container)
        {
            // Copying is the only operation that does anything here; the read, write, parse and
            // init calls below are deliberately empty.
            PortAttributesContainer.CopyAttributesFrom(this, container);
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void ReadAttributes(Amr.List attributes)
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void WriteAttributes(Amr.List attributes)
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void ParseAttribute(Attribute attribute)
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void InitAttributes()
        {
        }

        /// <inheritdoc />
        public bool ContainsIdentifier(string identifier)
        {
            // Never reports an identifier, so lookups never find anything in this temporary
            // holder.
            return false;
        }
    }
}
