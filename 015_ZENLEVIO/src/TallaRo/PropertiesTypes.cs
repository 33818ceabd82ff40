namespace TallaRo.Plugins.PropertiesTypes
{
    /// <summary>Raised by a list selector when another option is chosen.</summary>
    public delegate void CustomListSelectorValueChanged(object sender, string selectedOption);
}
