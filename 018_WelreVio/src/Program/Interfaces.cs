using System;
using System.Collections.Generic;
using WelreVio.Repository;

namespace WelreVio.Program
{
    /// <summary>
    /// A program element that names itself and its place (macrofilter, variant, filter instance).
    /// </summary>
    public interface IDescribedItem
    {
        string Name { get; }
        string ItemType { get; }
        string ShortLocationDescription { get; }
        string FullLocationDescription { get; }
        ProgramModel ParentProgram { get; }
    }

    /// <summary>
    /// An element whose inputs hold values of their own (a filter instance, a macrofilter variant).
    /// </summary>
    public interface IAmrInputsContainer
    {
        IEnumerable<AmrTypedInput> Inputs { get; }
        AmrTypedInput FindInput(string name);
        AmrTypedInput FindInput(IRepoInput repoType);
    }

    public interface IHideablePort
    {
        bool IsInternal { get; set; }
        bool IsHidden { get; set; }
    }

    /// <summary>
    /// A port of a filter instance.
    /// </summary>
    public interface IFilterInstancePort
    {
        FilterInstance ParentFilter { get; }
    }

    /// <summary>
    /// A data source that can carry a label instead of a drawn connection.
    /// </summary>
    public interface ILabelablePort
    {
        string DataSourceLabel { get; set; }
        bool HasLabel { get; }
    }

    /// <summary>
    /// Port attributes that are saved with the program: plug-in configuration, background image, coordinate system, children.
    /// </summary>
    public interface IPortAttributesContainer
    {
        string Name { get; }
        string BackgroundImage { get; set; }
        string CoordinateSystem { get; set; }
        Attribute PluginConfig { get; set; }
        List<PortChildrenData> ChildrenAttributes { get; set; }
        void ReadAttributes(Amr.List attributes);
        void WriteAttributes(Amr.List attributes);
        void ParseAttribute(Attribute attribute);
        void CopyAttributesFrom(IPortAttributesContainer container);
        bool ContainsIdentifier(string identifier);
        void InitAttributes();
    }

    public interface IValidatableItem
    {
        bool IsValid { get; }
    }

    /// <summary>
    /// An item the user moves up and down in its list.
    /// </summary>
    public interface IMoveableItem
    {
    }
}

namespace WelreVio.Program
{
    /// <summary>An HMI output: a control's port that writes a global parameter of the program.</summary>
    public interface IGlobalParameterConnector
    {
    }
}
