using System.Collections.Generic;

/// <summary>
/// An item shown by the elements presenter (a thumbnail in the list of images).
/// </summary>
public interface IElement
{
}

/// <summary>
/// Hands the elements presenter the items it shows.
/// </summary>
public interface IElementsProvider
{
    List<IElement> GetElements();
}
