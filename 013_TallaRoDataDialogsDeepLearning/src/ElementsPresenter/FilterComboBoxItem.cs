using System;

/// <summary>
/// An entry of the filter box: its name and the test an element must pass to be listed (null
/// passes every element).
/// </summary>
public class FilterComboBoxItem
{
    public FilterComboBoxItem(string name, Func<IElement, bool> filter)
    {
        Name = name;
        Filter = filter;
    }

    public string Name { get; }

    public Func<IElement, bool> Filter { get; }

    public override string ToString() => Name;
}

/// <summary>
/// How the tiles are laid out: a column of wide rows, or a grid of large thumbnails.
/// </summary>
public enum ViewModeType
{
    List,
    Icons_LargeSymbols
}

/// <summary>
/// Creates the tile that shows one element.
/// </summary>
public abstract class ViewElementAbstractFactory
{
    public abstract ViewElement Create(ElementsPresenter parent, ViewModeType viewMode);
}

/// <summary>
/// The coloured label of a tile that shows the element's class and opens the class choice.
/// </summary>
public class ClassSelector : System.Windows.Forms.Label
{
}

public static class ExplorerHelper
{
    /// <summary>
    /// Opens the file manager on the folder of the file (with the file selected on Windows).
    /// </summary>
    public static void NavigateTo(string path)
    {
        if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
            System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + path + "\"");
        else
            System.Diagnostics.Process.Start("xdg-open", "\"" + System.IO.Path.GetDirectoryName(path) + "\"");
    }
}

public static class TranslatorExtensions
{
    public static string TrContext(this string text, string context) => ZENLEVIO.Common.Translator.TrContext(text, context);
}
