/*
 * Modal path-list editor: initial paths go in write-only, edited paths come back as a SafeList,
 * and a background image can be set.
 */
using BravaRex;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public interface IPathArrayEditorWindow : IDisposable
    {
        SafeList<Path> Paths { get; }
        List<Path> InitialPaths { set; }
        Image BackgroundImage { get; set; }
        DialogResult ShowDialog(Control parent);
    }
}
