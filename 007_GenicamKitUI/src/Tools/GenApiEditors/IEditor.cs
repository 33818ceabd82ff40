/*
 * Defines an editor bound to one Node, with value-change events and a pre-close hook.
 */
using System;

namespace GenicamKit.UI.Tools.GenApiEditors
{
    interface IEditor
    {
        Node Node { get; }
        void LoadNode(Node node);
        void BeforeClose();
        event EventHandler BeforeValueChange;
        event EventHandler ValueChanged;
    }
}
