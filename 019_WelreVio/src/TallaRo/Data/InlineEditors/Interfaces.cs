/*
 * Declares the contract for inline edit plugins: data goes in through SetData and comes back
 * through GetData, and EditChange reports each edit as Intermediate or Effective.
 */
using System.Windows.Forms;
using Amr;
using WelreVio.Data;

namespace TallaRo.Data.InlineEditors
{
    // Describes an edit plugin.
    public interface IEditPlugin
    {
        void SetData(Amr.Data data);
        Amr.Data GetData();
        void OnShow();
        string[] DataTypes { get; }
        event EditPluginChangeEvent EditChange;
    }

    public enum EditPluginChangeKind { Intermediate, Effective }
    public delegate void EditPluginChangeEvent(object sender, EditPluginChangeEventArgs e);
}
