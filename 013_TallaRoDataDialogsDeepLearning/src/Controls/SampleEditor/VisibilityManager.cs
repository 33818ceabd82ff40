/*
 * Shows or hides registered toolstrip items and controls according to the active Tab. Each
 * registration stores a Tab mask. ShowControls makes an element visible exactly when its mask
 * shares at least one bit with the given tab. An item registered twice gets two entries, both
 * applied in list order, so the later one decides its final state.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls.SampleEditor
{
    internal class VisibilityManager
    {
        [DebuggerDisplay("{Item.Text} - {Mask}")]
        class VisibleStripElement : IVisibleElement
        {
            public ToolStripItem Item { get; set; }

            public VisibleStripElement(ToolStripItem item, Tab mask)
            {
                Item = item;
                Mask = mask;
            }
            public Tab Mask { get; set; }

            public void SetVisible(bool state)
            {
                Item.Visible = state;
            }

        }
        [DebuggerDisplay("{Item.Text} - {Mask}")]
        class VisibleControlElement : IVisibleElement
        {
            public Control Item { get; set; }

            public VisibleControlElement(Control item, Tab mask)
            {
                Item = item;
                Mask = mask;
            }
            public Tab Mask { get; set; }

            public void SetVisible(bool state)
            {
                if (Item.Visible != state)
                    Item.Visible = state;
            }

        }

        private interface IVisibleElement
        {
            Tab Mask { get; set; }
            void SetVisible(bool state);
        }

        private readonly List<IVisibleElement> elements = new List<IVisibleElement>();

        /// <summary>
        /// With negate, the stored mask is the bitwise complement, so the item is shown on every
        /// tab except those in mask; for example, mask A with negate shows it on tab B but not on
        /// tab A.
        /// </summary>
        public void AddItem(ToolStripItem item, Tab mask, bool negate = false)
        {
            Tab effectiveMask = mask;
            if (negate)
                effectiveMask = ~mask;

            elements.Add(new VisibleStripElement(item, effectiveMask));
        }

        public void AddItem(Control item, Tab mask, bool negate = false)
        {
            Tab effectiveMask = mask;
            if (negate)
                effectiveMask = ~mask;

            elements.Add(new VisibleControlElement(item, effectiveMask));
        }

        public void ShowControls(Tab newTab)
        {
            foreach (var element in elements)
            {
                // Any overlap counts: mask A | B with tab B gives a non-zero AND, so the element
                // is shown.
                bool state = (element.Mask & newTab) != 0;
                element.SetVisible(state);
            }
        }

        /// <summary>
        /// Drops every entry that wraps this item; controls registered through the Control overload
        /// are never matched here.
        /// </summary>
        public void Remove(ToolStripItem item)
        {
            elements.RemoveAll(e => (e as VisibleStripElement)?.Item == item);
        }
    }
}
