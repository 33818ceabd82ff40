/*
 * Shows a list-typed value as an array row whose elements are child rows, keeping two forms in
 * step: the encoded Value struct and the decoded unpackedData. RValueToChildren decodes Value into
 * unpackedData and rebuilds one child per item, named "[i]". ChildrenToRValue goes the other way,
 * writing each child's unwrapped data into a new list and storing it back into Value and
 * LiteralUnion. Context-menu and add-button edits insert or remove a child, re-encode the
 * children, renumber them and report the change through update, all between SuspendRedrawing and
 * ResumeRedrawing. When the decoded data is not a list, both directions stop early.
 */
using System;
using System.Collections.Generic;
using Amr;

namespace ZENLEVIO.Controls.PropertyType
{
    internal class ExternalArray : Array
    {
        /// <summary>
        /// Decoded form of Value; it stays null until RValueToChildren or SetValueFromData runs,
        /// and isUnpackedDataList treats null or nil as not a list.
        /// </summary>
        private Amr.Data unpackedData;
        /// <summary>
        /// Holds data per name for StoreData and RestoreData; it is cleared whenever children are
        /// inserted or removed, because the rows are renamed then.
        /// </summary>
        readonly Dictionary<string, Amr.Data> storedData = new Dictionary<string, Amr.Data>();

        public ExternalArray(PropertiesControl controller,
           string name, Amr.Type type, Amr.Struct value, BaseProperty parent, Amr.Data defaultValue) : base(controller, name, type, value, parent, defaultValue)
        {
        }

        /// <summary>
        /// Replaces Value with an already encoded struct, reloads LiteralUnion from its "Literal"
        /// field and rebuilds the children from the new value.
        /// </summary>
        private void assignRawData(Amr.Struct rValue)
        {
            Value.AssignFrom(rValue);
            this.LiteralUnion = Value["Literal"].asUnion();
            RValueToChildren();
        }

        /// <summary>
        /// UpdateControl runs first so the children are written back into Value before the
        /// controller receives the root property and the row repaints.
        /// </summary>
        private void update(ChangeReason reason, string name)
        {
            UpdateControl();
            ParentController.UpdateData(GetRootProperty(), reason, name);
            Invalidate();
        }

        private bool isUnpackedDataList()
        {
            if (unpackedData == null)
            {
                return false;
            }

            if (unpackedData.IsNil)
            {
                return false;
            }

            // Optional or conditional data is judged by the kind of the value it wraps.
            if (Utilities.IsWrappedType(unpackedData.Type))
            {
                return Utilities.GetWrappedData(unpackedData).TypeKind == TypeKind.LIST;
            }

            return unpackedData.TypeKind == TypeKind.LIST;
        }

        private Amr.List unpackedList
        {
            get
            {
                // Expects unpackedData to have passed isUnpackedDataList; optional and conditional
                // values are unwrapped before being read as a list.
                if (Conditional || Optional)
                {
                    return Utilities.GetWrappedData(unpackedData).asList();
                }
                else
                {
                    return unpackedData.asList();
                }
            }
        }

        private void UnpackedListToChildren()
        {
            // With no decoded data yet, RValueToChildren decodes Value; when that yields a list,
            // it has already rebuilt the children through CreateArrayChildren before this method
            // continues.
            if (unpackedData == null)
            {
                RValueToChildren();
            }

            if (!isUnpackedDataList())
            {
                return;
            }

            this.ClearChilds();

            if (unpackedData == null || unpackedData.IsNil || arrayItemType == null)
            {
                return;
            }

            Amr.List tmp = unpackedList;

            // Each item becomes a child named by its index with its own field default; three
            // items, for example, give "[0]", "[1]" and "[2]".
            for (int i = 0; i < tmp.Count; ++i)
            {
                Amr.Struct convData = Amr.Type.WriteDataToRValue(tmp[i]);

                Amr.Data defaultData = GetDefaultDataForField(i);

                AddElementToArray(convData, "[" + i + "]", defaultData, Type.Auto);
            }

            CreatePanelButton();
        }

        protected override void CreateArrayChildren()
        {
            UnpackedListToChildren();
        }

        private void ChildrenToRValue()
        {
            if (!isUnpackedDataList())
            {
                return;
            }

            // A nil value is stored as encoded Null, and the children are not read.
            if (Value.IsNil || IsValueNil())
            {
                assignRawData(Amr.Type.WriteDataToRValue(new Null()));
                return;
            }

            // The list type is UnwrappedType when present, otherwise FullType, and its ItemType
            // creates each element's data.
            Amr.List tmp = new Amr.List(UnwrappedType == null ? FullType : UnwrappedType);

            for (int i = 0; i < ChildCount; ++i)
            {
                RValue child = GetChild(i) as RValue;
                // Children that are not RValue rows are skipped, so the list can hold fewer items
                // than ChildCount.
                if (child != null)
                {
                    Amr.Data childData = tmp.ItemType.NewData();
                    if (!child.IsValueNil()) // Always write empty element as empty.
                    {
                        childData.AssignFrom(child.GetValueAsUnwrappedData());
                    }

                    tmp.Add(childData);
                }
            }

            Amr.Struct convData = Amr.Type.WriteDataToRValue(tmp);
            Value.AssignFrom(convData);
            this.LiteralUnion = Value["Literal"].asUnion();
        }

        private void RValueToChildren()
        {
            // Decoding with FullTypeRef keeps any optional or conditional wrapper, which
            // isUnpackedDataList and unpackedList look through.
            unpackedData = Amr.Type.CreateDataFromRValue(FullTypeRef, Value);
            ClearChilds();

            if (!isUnpackedDataList())
            {
                return;
            }

            CreateArrayChildren();
        }

        public override void SetValueFromData(Data data)
        {
            InvalidateCachedTypes();
            // The given data becomes the decoded form directly, then is encoded into Value and
            // turned into children before the PluginChanged notification.
            unpackedData = data;

            assignRawData(Amr.Type.WriteDataToRValue(data));
            update(ChangeReason.PluginChanged, GetFullName());
        }

        public override void UpdateControl()
        {
            // Element values are written into Value first, so the base refresh shows current
            // element values.
            if (isUnpackedDataList())
            {
                ChildrenToRValue();
            }
            base.UpdateControl();
        }

        private void removeItem(System.Object data)
        {
            RValue value = data as RValue;
            if (value == null)
            {
                return;
            }

            if (!HasChild(value))
            {
                return;
            }

            InvalidateCachedTypes();
            string oldName = null;
            // oldName is read before removal, so the change report names the removed row's
            // original path.
            int index = GetChildIndex(value);
            RValue child = GetChild(index) as RValue;
            if (child != null)
            {
                oldName = child.GetFullName();
            }

            ParentController.SuspendRedrawing();
            RemoveChild(child);
            ChildrenToRValue();

            storedData.Clear();

            // Renames every child except the last, so the remaining indexes close the gap left by
            // the removed row.
            for (int i = 0; i < ChildCount - 1; ++i)
            {
                RValue v = GetChild(i) as RValue;
                if (v != null)
                {
                    v.SetName("[" + i + "]");
                }
            }

            update(ChangeReason.ValueRemoved, oldName);

            ParentController.ResumeRedrawing();
        }

        protected override void OnAddClick(System.Object sender)
        {
            if (sender != this)
            {
                return;
            }

            InvalidateCachedTypes();

            // New elements are inserted in front of the last child, at index ChildCount - 1.
            insertNewElemenet(ChildCount - 1);
        }

        private void insertNewElemenet(int elementId)
        {
            ParentController.SuspendRedrawing();
            InvalidateCachedTypes();

            // A fresh item of arrayItemType serves as both the new child's value and its default.
            Amr.Data defData = arrayItemType.NewData();
            RValue newChild = RValue.CreateFromRValue(ParentController, "[" + elementId + "]", arrayItemType, Amr.Type.WriteDataToRValue(defData), defData, this);

            InsertChild(elementId, newChild);

            // Re-encoding before update means the reported change already contains the new
            // element.
            ChildrenToRValue();

            RValue child = GetChild(elementId) as RValue;
            if (child != null)
            {
                update(ChangeReason.ValueInserted, child.GetFullName());
            }

            storedData.Clear();

            for (int i = 0; i < ChildCount - 1; ++i)
            {
                RValue v = GetChild(i) as RValue;
                if (v != null)
                {
                    v.SetName("[" + i + "]");
                }
            }
            ParentController.ResumeRedrawing();
        }

        private void insertBefore(System.Object data)
        {
            RValue value = data as RValue;
            if (value == null)
            {
                return;
            }

            InvalidateCachedTypes();
            int index = GetChildIndex(value);
            // A row that is not found gives -1, and then nothing is inserted.
            if (index != -1)
            {
                insertNewElemenet(index);
            }
        }

        public override IEnumerable<ContextMenuItem> GetMenuItemsFromParent(RowPresenter child)
        {
            // Menu entries are offered only for this array's own children, and a separator follows
            // them.
            if (!HasChild(child))
            {
                yield break;
            }

            yield return new ContextMenuItem(ParentController.Tr("Remove Item"), removeItem, child);
            yield return new ContextMenuItem(ParentController.Tr("Insert New Item"), insertBefore, child);
            yield return new ContextMenuItem("-");
        }

        public override void RestoreFromNil()
        {
            // Restore source priority is the controller's restored value, then storedValue, then
            // DefaultData.
            Amr.Data tmp = ParentController.GetRestoredValue(this);
            Amr.Struct convData = Amr.Type.WriteDataToRValue(DefaultData);

            if (tmp != null)
            {
                convData = Amr.Type.WriteDataToRValue(tmp);
            }
            else if (storedValue != null)
            {
                convData = storedValue.asStruct();
            }

            ParentController.SuspendRedrawing();
            assignRawData(convData);
            update(ChangeReason.RestoreFromNil, GetFullName());
            ParentController.ResumeRedrawing();
        }

        public override void SetDefaultData()
        {
            if (IsManualDefaultMode)
            {
                ParentController.RemoteSetDefaultData(this);
                return;
            }
            InvalidateCachedTypes();
            Amr.Struct convData = Amr.Type.WriteDataToRValue(DefaultData);
            ParentController.SuspendRedrawing();
            assignRawData(convData);
            update(ChangeReason.DefaultValueSet, GetFullName());
            ParentController.ResumeRedrawing();
        }

        public override void AssignRValue(Amr.Struct rValue)
        {
            base.AssignRValue(rValue);
            RValueToChildren();
        }

        public override Amr.Data RestoreData(string name)
        {
            Amr.Data result;
            // Returns null for a name that was never stored; cached types are invalidated either
            // way.
            storedData.TryGetValue(name, out result);
            InvalidateCachedTypes();
            return result;
        }

        public override void StoreData(string name, Amr.Data data)
        {
            storedData[name] = data;
        }

        public override string GetValueAsString()
        {
            // A nil value shows "Nil" when conditional and "Auto" when optional; a nil that is
            // neither falls through to the checks below.
            if (IsValueNil())
            {
                if (Conditional)
                {
                    return "Nil";
                }
                else if (Optional)
                {
                    return "Auto";
                }
            }

            // With no known item type no element text can be built, so a dash is shown.
            if (arrayItemType == null)
            {
                return "-";
            }

            return base.GetValueAsString();
        }
    }
}
