/*
 * Presents a string choice from a fixed list as a property row that has no inline editor and is
 * edited through the "VariantList" plugin. The constructor builds the options list once, with the
 * current value at index 0 followed by each element. SetValueFromData accepts a new value only
 * when it matches one of those entries. An accepted, changed value updates currentOption, goes to
 * the base RValue and then raises ValueChanged, while repeated or unknown values do nothing.
 * SetDefaultData either defers to the controller in manual default mode or reapplies the stored
 * default through that same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Amr;
using TallaRo.Plugins.PropertiesTypes;

namespace ZENLEVIO.Controls.PropertyType
{
    public class CustomListSelector : RValue
    {
        protected List<string> startingList;
        protected string PropertyName;

        /// <summary>
        /// Built in the constructor and returned as is by GetValueAsUnwrappedData, so index 0 holds
        /// the option that was current at construction, not a later selection.
        /// </summary>
        protected readonly Amr.List options;

        protected string currentOption;

        private readonly string defaultData;

        public CustomListSelectorValueChanged ValueChanged;

        public CustomListSelector(PropertiesControl parentController, string name,
            List<string> elements, string defaultOption, string currentOption, bool manualNotify)
            : base(parentController, name, new StringType(),
                Amr.Type.WriteDataToRValue(new Amr.String(currentOption)), null
                )
        {
            Name = name;
            PropertyName = name;
            ValueHidden = false;
            Connected = false;
            ForkSelector = false;

            // The current option is the default unless defaultOption is non-empty; for example,
            // defaultOption "" with current "B" makes "B" the default.
            defaultData = currentOption;
            this.currentOption = currentOption;
            startingList = elements.ToList();
            if (manualNotify)
                SetState(ItemState.ManualNotify, true);

            SetState(ItemState.ImportDisabled, true);
            SetState(ItemState.Hideable, false);

            TypeDef tmp = new TypeDef("VariantList", new ListType("String"));
            options = tmp.NewData().asList();
            options.Add(new Amr.String(currentOption));
            foreach (var str in elements)
                options.Add(new Amr.String(str));
            if (!string.IsNullOrEmpty(defaultOption))
                defaultData = defaultOption;
        }

        /// <summary>
        /// Accessing currently selected option
        /// </summary>
        public string SelectedOption
        {
            get { return currentOption; }
        }

        /// <summary>
        /// Accessing currently selected option index
        /// </summary>
        public int SelectedOptionIndex
        {
            // Gives -1 when currentOption is not among the constructor's elements, because
            // startingList lacks the extra entry that options holds at index 0.
            get { return startingList.IndexOf(currentOption); }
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

        public override void SetDefaultData()
        {
            if (IsManualDefaultMode)
            {
                ParentController.RemoteSetDefaultData(this);
                return;
            }

            SetValueFromData(new Amr.String(defaultData));
        }

        public override Data GetValueAsUnwrappedData()
        {
            return options;
        }

        public override void OpenPlugin(bool fastOpen)
        {
            ParentController.CreateEditPlugin(this, "VariantList", Name, fastOpen);
        }

        public override bool CopyPasteEnabled
        {
            get
            {
                return false;
            }
        }

        internal override bool IsHideable
        {
            get
            {
                return false;
            }
        }

        public override void SetValueFromData(Data data)
        {
            // List data is reduced to its first item before it is matched against the options.
            if (data.TypeKind == Amr.TypeKind.LIST)
                data = data.asList()[0];
            bool found = false;
            for (int i = 0; i < options.Count; i++)
            {
                if (data.asString().Value == options[i].asString().Value)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
                return;

            if (currentOption != data.asString().Value)
            {
                currentOption = data.asString().Value;

                base.SetValueFromData(data);
                if (ValueChanged != null)
                    ValueChanged(this, currentOption);
            }
        }
    }
}
