using System.Collections.Generic;
using Amr;

namespace ZENLEVIO.Controls.PropertyType
{
    /// <summary>
    /// A row for a struct value: one child row a field, built from the "Structure" literal; an edit
    /// of a field is written back into that literal.
    /// </summary>
    public class Structure : RValue
    {
        public Structure(PropertiesControl parentController, string name, Amr.Type type, Struct value, BaseProperty parent, Data defaultValue)
            : base(parentController, name, type, value, parent)
        {
            SetDefaultData(defaultValue);
            Items = new List<BaseProperty>();
            OnValueAssigned();
        }

        protected override void OnValueAssigned()
        {
            ClearChilds();
            if (LiteralUnion.TypeName != "Structure")
                return;
            var structType = ValueType.asStructType();
            var fields = LiteralUnion.Value.asList();
            for (int i = 0; i < fields.Count && i < structType.FieldCount; i++)
            {
                Data fieldDefault = DefaultData is Struct s && !s.IsNil && i < s.Count ? s[i] : null;
                AddChild(CreateFromRValue(ParentController, structType.GetFieldName(i), structType.GetFieldType(i),
                    fields[i].asStruct(), fieldDefault ?? structType.GetFieldType(i).NewData(), this));
            }
        }

        public override void UpdateControl()
        {
            if (LiteralUnion.TypeName != "Structure")
                return;
            var fields = LiteralUnion.Value.asList();
            for (int i = 0; i < ChildCount && i < fields.Count; i++)
                if (GetChild(i) is RValue field)
                    fields[i] = field.GetValue();
        }

        public override string GetValueAsString()
        {
            if (IsValueNil())
                return base.GetValueAsString();
            return GetValueAsUnwrappedData().ToString();
        }
    }
}
