using System.Collections.Generic;
using Amr;

namespace ZENLEVIO.Controls.PropertyType
{
    /// <summary>
    /// A row for a list value: one child row an item ("[0]", "[1]", …) built from the "Array"
    /// literal, and a last row that adds an item; items are removed from their context menu.
    /// </summary>
    public class Array : RValue
    {
        /// <summary>How an item row is made: Auto picks the row by the item's type.</summary>
        public enum Type
        {
            Auto,
        }

        /// <summary>The last row of an array: a click adds an item.</summary>
        private class PanelButton : RowPresenter
        {
            public PanelButton(PropertiesControl controller, Array parent) : base(controller, parent)
            {
                Name = "";
            }

            public override string GetValueAsString() => ParentController.Tr("Add Item") + "...";

            internal override void OnClick(System.Windows.Forms.MouseEventArgs e)
            {
                if (ParentController.SelectedColumn == ColumnName.Value && !Parent.IsDisabled)
                    ((Array)Parent).OnAddClick(Parent);
            }
        }

        public Array(PropertiesControl controller, string name, Amr.Type type, Struct value, BaseProperty parent, Data defaultValue)
            : base(controller, name, type, value, parent)
        {
            SetDefaultData(defaultValue);
            Items = new List<BaseProperty>();
            CreateArrayChildren();
        }

        /// <summary>No more items are added past this length; below 0 there is no limit.</summary>
        public int MaximalLength { get; set; } = -1;

        protected Amr.Type arrayItemType => (ValueType.GetRootType() as ListType)?.ItemType;

        protected Data GetDefaultDataForField(int index)
        {
            if (DefaultData is List list && index < list.Count)
                return list[index];
            return arrayItemType?.NewData();
        }

        protected void AddElementToArray(Struct value, string name, Data defaultData, Type type)
        {
            AddChild(CreateFromRValue(ParentController, name, arrayItemType, value, defaultData, this));
        }

        protected void CreatePanelButton()
        {
            AddChild(new PanelButton(ParentController, this));
        }

        protected virtual void CreateArrayChildren()
        {
            ClearChilds();
            if (LiteralUnion.TypeName != "Array")
                return;
            var items = LiteralUnion.Value.asList();
            for (int i = 0; i < items.Count; i++)
                AddElementToArray(items[i].asStruct(), "[" + i + "]", GetDefaultDataForField(i), Type.Auto);
            CreatePanelButton();
        }

        protected override void OnValueAssigned()
        {
            CreateArrayChildren();
        }

        public override void UpdateControl()
        {
            if (LiteralUnion.TypeName != "Array")
                return;
            var items = LiteralUnion.Value.asList();
            items.Clear();
            foreach (var child in Children)
                if (child is RValue item)
                    items.Add(item.GetValue());
        }

        protected virtual void OnAddClick(object sender)
        {
            if (sender != this || arrayItemType == null || (MaximalLength >= 0 && ChildCount - 1 >= MaximalLength))
                return;
            if (LiteralUnion.TypeName != "Array")
                LiteralUnion.Set("Array");
            LiteralUnion.Value.asList().Add(Amr.Type.WriteDataToRValue(arrayItemType.NewData()));
            CreateArrayChildren();
            Expanded = true;
            Report(ChangeReason.ValueInserted, GetFullName() + "[" + (ChildCount - 2) + "]");
        }

        private void Report(ChangeReason reason, string name)
        {
            for (var parent = Parent; parent != null; parent = parent.Parent)
                parent.UpdateControl();
            ParentController.UpdateData(GetRootProperty(), reason, name);
        }

        private void RemoveItem(object item)
        {
            var row = item as RValue;
            if (row == null || !HasChild(row))
                return;
            string name = row.GetFullName();
            RemoveChild(row);
            UpdateControl();
            CreateArrayChildren();
            Report(ChangeReason.ValueRemoved, name);
        }

        public override IEnumerable<ContextMenuItem> GetMenuItemsFromParent(RowPresenter child)
        {
            if (HasChild(child) && child is RValue)
            {
                yield return new ContextMenuItem(ParentController.Tr("Remove Item"), RemoveItem, child);
                yield return new ContextMenuItem("-");
            }
        }

        public override string GetValueAsString()
        {
            if (IsValueNil())
                return base.GetValueAsString();
            return FullTypeName + " [" + (LiteralUnion.TypeName == "Array" ? LiteralUnion.Value.asList().Count : 0) + "]";
        }
    }
}
