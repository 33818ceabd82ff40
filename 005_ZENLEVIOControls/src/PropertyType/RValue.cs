using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Amr;

namespace ZENLEVIO.Controls.PropertyType
{
    /// <summary>
    /// A row holding a typed value as an r-value (Value = {Type, Literal}); optional ("*") and
    /// conditional ("?") types may be nil. Edits write the new value, refresh the parents and report
    /// the change of the root row.
    /// </summary>
    public class RValue : RowPresenter
    {
        protected Data storedValue;

        public RValue(PropertiesControl parentController, string name, Amr.Type type, Struct value, BaseProperty parent = null)
            : base(parentController, parent)
        {
            Name = name;
            FullTypeRef = type;
            Value = value ?? Amr.Type.WriteDataToRValue(type.NewData());
            LiteralUnion = Value["Literal"].asUnion();
            SetState(ItemState.Hideable, true);
        }

        public Struct Value { get; private set; }
        public Union LiteralUnion { get; protected set; }
        public Data DefaultData { get; private set; }
        public string DataSource { get; set; }
        public bool ErrorIconEnabled { get; set; }
        public override bool IsReadonly { get; set; }

        public Amr.Type FullTypeRef { get; }
        public Amr.Type FullType => FullTypeRef;
        public string FullTypeName => FullTypeRef.Name;
        public bool Optional => FullTypeRef.GetRootType() is OptionalType;
        public bool Conditional => FullTypeRef.GetRootType() is ConditionalType;
        public Amr.Type UnwrappedTypeRef => Optional || Conditional ? Utilities.GetWrappedType(FullTypeRef) : null;
        public Amr.Type UnwrappedType => UnwrappedTypeRef;
        public string UnwrappedTypeName => UnwrappedTypeRef?.Name;
        /// <summary>The type of the value when it is not nil.</summary>
        protected Amr.Type ValueType => UnwrappedTypeRef ?? FullTypeRef;

        public virtual bool HasEditor => !(ValueType.GetRootType() is StructType || ValueType.GetRootType() is ListType);
        public virtual bool HasPlugin => false;
        public virtual bool CopyPasteEnabled => true;

        /// <summary>The types are read from FullTypeRef each time, so there is no cache to drop.</summary>
        public void InvalidateCachedTypes()
        {
        }

        public Amr.Type GetAmrType() => FullTypeRef;

        public bool IsIdentifierType() => ValueType.GetRootType() is EnumType;

        public static Data CreateDefaultData(Amr.Type type) => type.NewData();

        /// <summary>Builds the row that fits the type: a structure, an array, external data or a plain value.</summary>
        public static RValue CreateFromRValue(PropertiesControl parent, string name, Amr.Type type, Struct value, Data defaultData, BaseProperty baseParent)
        {
            var root = type.GetRootType();
            if (root is NillableType)
                root = Utilities.GetWrappedType(type).GetRootType();
            bool external = value != null && value["Literal"].asUnion().TypeName == "ExternalData";
            RValue row;
            if (root is ListType)
                row = external ? new ExternalArray(parent, name, type, value, baseParent, defaultData) : new Array(parent, name, type, value, baseParent, defaultData);
            else if (external)
                row = new ExternalBlob(parent, name, type, value, baseParent);
            else if (root is StructType)
                row = new Structure(parent, name, type, value, baseParent, defaultData);
            else
                row = new RValue(parent, name, type, value, baseParent);
            row.SetDefaultData(defaultData);
            return row;
        }

        public void SetDefaultData(Data data)
        {
            DefaultData = data;
        }

        public override bool IsValueNil() => LiteralUnion.TypeName == "Null";

        public virtual Struct GetValue() => Value;

        public virtual Data GetValueAsUnwrappedData()
        {
            if (IsValueNil())
                return new Null();
            return Amr.Type.CreateDataFromRValue(ValueType, Value);
        }

        public override string GetTypeAsString() => FullTypeName;

        public override string GetValueAsString()
        {
            if (IsValueNil())
                return Optional ? "Auto" : "Nil";
            var data = Amr.Type.CreateDataFromRValue(ValueType, Value);
            if (data is Float f)
                return f.Value.ToString(CultureInfo.InvariantCulture);
            if (data is Amr.Double d)
                return d.Value.ToString(CultureInfo.InvariantCulture);
            return data.ToString();
        }

        public override string GetTooltipDefaultValue() => DefaultData?.ToString() ?? "";

        /// <summary>Replaces the r-value without reporting it (the owner's own update).</summary>
        public virtual void AssignRValue(Struct rValue)
        {
            Value.AssignFrom(rValue);
            LiteralUnion = Value["Literal"].asUnion();
            OnValueAssigned();
        }

        /// <summary>Structured rows rebuild their children from the new value here.</summary>
        protected virtual void OnValueAssigned()
        {
        }

        public override void UpdateValue(object newValue)
        {
            if (newValue is Struct rValue)
                AssignRValue(rValue);
            Invalidate();
        }

        public virtual void SetValueFromData(Data data)
        {
            SetValue(data, ChangeReason.ValueChanged);
        }

        /// <summary>Writes the value, refreshes the rows above (they hold it too) and reports the root.</summary>
        protected void SetValue(Data data, ChangeReason reason)
        {
            AssignRValue(Amr.Type.WriteDataToRValue(data));
            for (var parent = Parent; parent != null; parent = parent.Parent)
                parent.UpdateControl();
            ParentController.UpdateData(GetRootProperty(), reason, GetFullName());
            Invalidate();
        }

        /// <summary>The choices an in-place list offers (enums and bools), or null for a text box.</summary>
        internal object[] GetValueOptions()
        {
            var root = ValueType.GetRootType();
            var options = new List<string>();
            if (Optional || Conditional)
                options.Add(Optional ? "Auto" : "Nil");
            if (root is EnumType enumType)
                options.AddRange(Enumerable.Range(0, enumType.ItemCount).Select(enumType.GetItemIdent));
            else if (root.Kind == TypeKind.Bool)
                options.AddRange(new[] { "True", "False" });
            else
                return null;
            return options.ToArray();
        }

        /// <summary>Parses the text in the value's type; text that does not parse or is out of the type's range is ignored.</summary>
        public void SetValueFromText(string text)
        {
            text = text.Trim();
            if ((Optional || Conditional) && (text == "" || text == "Auto" || text == "Nil"))
            {
                if (!IsValueNil())
                    SetNil();
                return;
            }
            var type = ValueType;
            var data = type.NewData();
            var culture = CultureInfo.InvariantCulture;
            text = text.Replace(',', '.');
            switch (data)
            {
                case Int i when int.TryParse(text, NumberStyles.Integer, culture, out var n) && InRange(type, n): i.Value = n; break;
                case Long l when long.TryParse(text, NumberStyles.Integer, culture, out var n): l.Value = n; break;
                case Float f when float.TryParse(text, NumberStyles.Float, culture, out var n) && InRange(type, n): f.Value = n; break;
                case Amr.Double d when double.TryParse(text, NumberStyles.Float, culture, out var n): d.Value = n; break;
                case Bool b when bool.TryParse(text, out var n): b.Value = n; break;
                case Amr.String s: s.Value = text; break;
                case Amr.Enum e when e.Type.asEnumType().HasIdent(text): e.Selected = e.Type.asEnumType().IndexOf(text); break;
                default: return;
            }
            SetValueFromData(data);
        }

        private static bool InRange(Amr.Type type, double value)
        {
            var root = type.GetRootType();
            if (root is IntType it)
                return value >= it.Min && value <= it.Max;
            if (root is FloatType ft)
                return value >= ft.Min && value <= ft.Max;
            return true;
        }

        public override void SetNil()
        {
            storedValue = Value.Clone();
            SetValue(new Null(), ChangeReason.SetNil);
        }

        public override void RestoreFromNil()
        {
            Data restored = ParentController.GetRestoredValue(this);
            if (restored == null && storedValue != null)
                restored = Amr.Type.CreateDataFromRValue(ValueType, storedValue);
            storedValue = null;
            if (restored == null || restored.IsNil)
                restored = DefaultData != null && !DefaultData.IsNil ? DefaultData : ValueType.NewData();
            SetValue(restored, ChangeReason.RestoreFromNil);
        }

        public override void SetDefaultData()
        {
            if (IsManualDefaultMode)
            {
                ParentController.RemoteSetDefaultData(this);
                return;
            }
            SetValue(DefaultData ?? FullTypeRef.NewData(), ChangeReason.DefaultValueSet);
        }

        public override void Hide()
        {
            ValueHidden = true;
            ParentController.UpdateData(this, Name, true, GetValue(), ChangeReason.HideValue, Name);
        }

        public override void Show()
        {
            ValueHidden = false;
            ParentController.UpdateData(this, Name, false, GetValue(), ChangeReason.ShowValue, Name);
        }

        public virtual void OpenPlugin(bool fastOpen)
        {
        }

        public virtual Data RestoreData(string name) => null;

        public virtual void StoreData(string name, Data data)
        {
        }

        internal virtual void CopyValue()
        {
            var dataObject = ParentController.OnRequestIoOperation(this, IoOperation.CopyValueToClipboard, Tuple.Create(GetValueAsUnwrappedData(), GetAmrType()));
            if (dataObject is IDataObject data)
                Clipboard.SetDataObject(data);
            else
                Clipboard.SetText(GetValueAsString());
        }

        internal override void OnClick(MouseEventArgs e)
        {
            if (ParentController.SelectedColumn != ColumnName.Value || IsDisabled || IsReadonly || Connected || ParentController.IsEditingLocked())
                return;
            if (HasEditor)
                ParentController.BeginEdit(this);
            else if (HasPlugin)
                OpenPlugin(false);
        }

        public override IEnumerable<ContextMenuItem> GetMenuItems()
        {
            if (IsReadonly || IsDisabled)
                yield break;
            yield return new ContextMenuItem(ParentController.Tr("Restore Default"), SetDefaultData);
            if ((Optional || Conditional) && !IsValueNil())
                yield return new ContextMenuItem(ParentController.Tr(Optional ? "Set Auto" : "Set Nil"), SetNil);
            if (IsValueNil())
                yield return new ContextMenuItem(ParentController.Tr("Restore Value"), RestoreFromNil);
            if (CopyPasteEnabled)
                yield return new ContextMenuItem(ParentController.Tr("Copy Value"), CopyValue);
            if (IsHideable)
                yield return ValueHidden
                    ? new ContextMenuItem(ParentController.Tr("Show Property"), Show, Keys.H | Keys.Control)
                    : new ContextMenuItem(ParentController.Tr("Hide Property"), Hide, Keys.H | Keys.Control);
        }
    }
}
