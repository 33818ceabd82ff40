/*
 * Mouse tool for a view panel that asks its GetObjectUnderCursor handler for hits and turns them
 * into selection, context-menu and edit events. Only the first hit in the returned list is ever
 * passed on. A left double-click only records that hit; the next mouse-up raises InstanceEdited
 * for it and clears it, so the edit happens on release. A null hit list, including when no handler
 * is attached, leaves move, click and release unhandled.
 */
using TallaRo.Data.Dialogs.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
class InstanceSelectorTool : ToolBase
{
    public delegate List<TrainingObjectWrapper> GetObjectUnderCursorDelegate(int x, int y);

    public event GetObjectUnderCursorDelegate GetObjectUnderCursor;
    public event Action<TrainingObjectWrapper> InstanceSelected;
    public event Action<TrainingObjectWrapper> InstanceEdited;
    public event Action<TrainingObjectWrapper, ContextMenuStrip, Point> ContextMenuOpenedOnInstance;

    public override string Description => Translator.Tr("Selects object's instances.");
    public override string Name => Translator.Tr("Selection Tool");

    ContextMenuStrip menu = new ContextMenuStrip();
    TrainingObjectWrapper objectUnderdoubleClick;

    public InstanceSelectorTool(ViewPanel viewPanel) : base(viewPanel)
    {
    }

    protected override void Dispose(bool disposing)
    {
        menu?.Dispose();
    }

    public override bool OnMouseMove(MouseEventArgs e)
    {
        // Three outcomes: null returns false at once; a non-empty list shows the hand cursor and
        // handles the move; an empty list restores the default cursor and falls through to the
        // base tool.
        var objectUnderCursor = GetObjectUnderCursor?.Invoke(e.X, e.Y);
        if (objectUnderCursor == null)
        {
            return false;
        }
        else if (objectUnderCursor.Any())
        {
            SetCursor(TallaRo.Studio.Cursors.Hand);
            return true;
        }

        if (Cursor != DefaultCursor)
        {
            SetCursor(DefaultCursor);
        }

        return base.OnMouseMove(e);
    }

    public override bool OnMouseUp(MouseEventArgs e)
    {
        var objectUnderCursor = GetObjectUnderCursor?.Invoke(e.X, e.Y);
        if (objectUnderCursor == null)
        {
            return false;
        }
        else if (objectUnderCursor.Any())
        {
            if (e.Button == MouseButtons.Left)
            {
                InstanceSelected?.Invoke(objectUnderCursor.First());
            }
            else if (e.Button == MouseButtons.Right)
            {
                InstanceSelected?.Invoke(objectUnderCursor.First());
                // The one shared menu is rebuilt on every right click: old items are disposed and
                // removed before subscribers add fresh ones, so no items from a previous instance
                // remain.
                foreach (var modeItem in menu.Items.OfType<ToolStripItem>().ToList())
                {
                    modeItem.Dispose();
                }
                menu.Items.Clear();
                ContextMenuOpenedOnInstance?.Invoke(objectUnderCursor.First(), menu, e.Location);
                menu.Show(viewPanel, e.Location);
            }
        }

        // Reached after any click handling, so the release after a recorded double-click raises
        // the edit even when it lands on no instance, provided the handler returned a list.
        if (objectUnderdoubleClick != null)
        {
            InstanceEdited?.Invoke(objectUnderdoubleClick);
            objectUnderdoubleClick = null;
            return true;
        }

        return base.OnMouseUp(e);
    }

    public override bool OnMouseDoubleClick(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            var objectUnderCursor = GetObjectUnderCursor?.Invoke(e.X, e.Y);
            // A null result, including when no handler is attached, leaves the event unhandled.
            if (objectUnderCursor == null)
            {
                return false;
            }
            else if (objectUnderCursor.Any())
            {
                objectUnderdoubleClick = objectUnderCursor.First();
                return true;
            }
        }

        return base.OnMouseDoubleClick(e);
    }
}
}
