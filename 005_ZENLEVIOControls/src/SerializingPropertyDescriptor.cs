namespace ZENLEVIO.Controls
{
    /// <summary>
    /// How SerializingPropertiesControl shows one property when the attributes do not say it: its
    /// caption, default, Amr type name and tooltip.
    /// </summary>
    public class SerializingPropertyDescriptor
    {
        public string Name { get; set; }
        public object Default { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
    }
}
