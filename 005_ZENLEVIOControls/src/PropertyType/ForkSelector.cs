/*
 * Shows a value picked from a list of variant strings, edited only through a plugin chosen by the
 * value's type. For String, Integer and Long types, GetValueAsUnwrappedData builds a variant table
 * whose first item is the current literal, followed by the variants that parse as that type; other
 * types return the data decoded from Value. SetValueFromData takes the first item when given a
 * list and passes it to the base class. GetValue checks that Value still decodes to FullType and
 * resets it to new data of that type when decoding throws.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Amr;

namespace ZENLEVIO.Controls.PropertyType
{
    public class ForkSelector : RValue
    {
        private List<string> variants;

        public ForkSelector(PropertiesControl parentController, string name,
            Amr.Type amrType, Struct value, Data defaultData, List<string> variants, bool isHidden, bool isConnected, string tip)
            : base(parentController, name, amrType, value, null)
        {
            Name = name;
            ValueHidden = isHidden;
            Connected = isConnected;
            Tooltip = tip;
            this.variants = variants;
            ForkSelector = true;
            SetState(ItemState.Hideable, true);
            // Without given defaults, CreateDefaultData derives them from amrType before they are
            // registered.
            if (defaultData == null)
                defaultData = CreateDefaultData(amrType);
            SetDefaultData(defaultData);
        }
        public override bool HasEditor
        {
            get
            {
                return false;
            }
        }

        public override bool HasPlugin
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Builds a "StringArray", "IntegerArray" or "LongArray" list with the current literal at
        /// index 0; for example, current 5 with variants "1", "x", "3" for Integer gives [5, 1, 3],
        /// because "x" fails to parse.
        /// </summary>
        public Data createVariantTable(string name)
        {
            if (name == "String")
            {
                Data res = Amr.Type.Env.GetType("StringArray").NewData();

                Amr.List list = res.asList();

                list.Add(LiteralUnion.Value.asString());

                foreach (string str in variants)
                    list.Add(new Amr.String(str));

                return res;
            }
            else if (name == "Integer")
            {
                Data res = Amr.Type.Env.GetType("IntegerArray").NewData();

                Amr.List list = res.asList();

                list.Add(LiteralUnion.Value.asInt());

                foreach (string str in variants)
                {
                    int value;
                    if (Int32.TryParse(str, out value))
                        list.Add(new Int(value));
                }

                return res;
            }
            else if (name == "Long")
            {
                Data res = Amr.Type.Env.GetType("LongArray").NewData();

                Amr.List list = res.asList();

                list.Add(LiteralUnion.Value.asLong());

                foreach (string str in variants)
                {
                    long value;
                    if (Int64.TryParse(str, out value))
                        list.Add(new Long(value));
                }

                return res;
            }
            // Any other type name yields null.
            return null;
        }

        public override void SetValueFromData(Data data)
        {
            if (data.TypeKind == Amr.TypeKind.LIST)
                data = data.asList()[0];
            InvalidateCachedTypes();
            base.SetValueFromData(data);
        }

        public override Data GetValueAsUnwrappedData()
        {
            // Optional and conditional values are judged by their unwrapped type, others by their
            // full type.
            if (this.Optional || this.Conditional)
            {
                if (UnwrappedTypeName == "String" || UnwrappedTypeName == "Integer" || UnwrappedTypeName == "Long")
                    return createVariantTable(UnwrappedTypeName);
                else
                    return Amr.Type.CreateDataFromRValue(UnwrappedTypeRef, Value);
            }
            else
            {
                if (FullTypeName == "String" || FullTypeName == "Integer" || FullTypeName == "Long")
                {
                    return createVariantTable(FullTypeName);
                }
                else
                    return Amr.Type.CreateDataFromRValue(FullTypeRef, Value);
            }
        }

        public override void OpenPlugin(bool fastOpen)
        {
            // No plugin opens for a nil or connected value.
            if (IsValueNil() || Connected)
            {
                return;
            }

            string name;

            // Identifier types use "Enum"; String, Integer and Long use list plugins; other types
            // open the plugin named after their type. Each list test matches an optional or
            // conditional value with that unwrapped type, or any value whose full type has that
            // name.
            if (IsIdentifierType())
            {
                name = "Enum";
            }
            else if ((this.Optional || this.Conditional) && UnwrappedTypeName == "String"
                  || FullTypeName == "String")
            {
                name = "StringList";
            }
            else if ((this.Optional || this.Conditional) && UnwrappedTypeName == "Integer"
                  || FullTypeName == "Integer")
            {
                name = "IntegerList";
            }
            else if ((this.Optional || this.Conditional) && UnwrappedTypeName == "Long"
                  || FullTypeName == "Long")
            {
                name = "LongList";
            }
            else if (Optional || Conditional)
            {
                name = UnwrappedTypeRef.Name;
            }
            else
            {
                name = FullTypeRef.Name;
            }

            ParentController.CreateEditPlugin(this, name, Name, fastOpen);

            InvalidateCachedTypes();
        }

        internal override void CopyValue()
        {
            try
                {
                    // Copies the base class data rather than the variant table, together with the
                    // Amr type; a null object from the controller leaves the clipboard untouched.
                    Tuple<Amr.Data, Amr.Type> ioData = Tuple.Create(base.GetValueAsUnwrappedData(), GetAmrType());
                    IDataObject dataObject = ParentController.OnRequestIoOperation(this, IoOperation.CopyValueToClipboard, ioData) as IDataObject;
                    if (dataObject != null)
                    {
                        Clipboard.SetDataObject(dataObject);
                        Invalidate();
                    }
                }
                catch (Exception exc)
                {
                    // Any failure is reported in a message box instead of propagating.
                    MessageBox.Show(
                        ParentController.Tr("Cannot copy value") + ": " + exc.Message,
                        ParentController.Tr("Properties"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
        }

        internal override string GetToolTip(ColumnName selectedColumn)
        {
            string tooltip = "";

            // Connected rows leave out the value line, and the default line appears only when
            // default text exists.
            if (!Connected)
            {
                tooltip += ParentController.Tr("Value") + ":      " + GetTooltipValue() + "\n";
            }

            if (!string.IsNullOrEmpty(GetTooltipDefaultValue()))
                tooltip += ParentController.Tr("Default") + ":   " + GetTooltipDefaultValue() + "\n";

            return tooltip;
        }

        internal override bool IsHideable
        {
            get
            {
                return false;
            }
        }

        public override Struct GetValue()
        {
            try
            {
                // The decoded result is discarded, because the call only checks that Value still
                // decodes as FullType.
                Amr.Type.CreateDataFromRValue(FullType, Value);
            }
            catch
            {
                SetValueFromData(FullType.NewData());
            }

            return Value;
        }
    }
}
