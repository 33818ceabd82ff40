/*
 * Builds property rows from port descriptions. PropertyState bundles a port's flags and connection
 * path. ProduceFork and the state-taking Produce check it first and return placeholder rows for
 * generic or invalid ports. They then create the row, either as a ForkSelector or through
 * RValue.CreateFromRValue, and apply the hidden, connected, error, hideable and tooltip settings.
 * The simpler Produce and ProduceQueue skip these checks and only fill in default data and the
 * tooltip; ProduceQueue also caps the array length.
 */
using Amr;
using ZENLEVIO.Controls.PropertyType;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Type = Amr.Type;

namespace ZENLEVIO.Controls
{
    public static class PropertiesFactory
    {
        public class PropertyState
        {
            public bool IsValid;
            public bool IsGeneric;
            public bool IsHidden;
            public bool IsConnected;
            public bool IsConnectionBroken;
            public bool IsHideable;
            public string InfoPath;
        }

        #region Fork
        public static BaseProperty ProduceFork(PropertiesControl parent, string name, List<string> variants, Type inputType, Struct value, Data defaultData, PropertyState state, string tip = null)
        {
            // Generic ports throw here, whereas Produce returns an Uninstantiated row for them.
            // Invalid ports become a Zombie row.
            if (state.IsGeneric)
                throw new ArgumentException("Not supported uninstantiated port used.");
            else if (!state.IsValid)
                return new Zombie(parent, name, state.IsHidden, state.IsConnected, tip);

            BaseProperty prop;

            var inputType_str = inputType.ToString();
            // implicit fork uses pointer enum select to allow other nullable enums as value 
            // fork input also uses pointer to hook to the correct variant
            if (inputType_str.EndsWith("*") || inputType_str.EndsWith("?"))
            {
                prop = Produce(parent, name, inputType, value, defaultData, state, tip);
                prop.ForkSelector = true;
            }
            else
            {
                // Other input types get a dedicated ForkSelector row built from the variant names.
                prop = new ForkSelector(parent, name, inputType, value, defaultData, variants, state.IsHidden, state.IsConnected, tip);
            }

            // Only RValue rows get the data source path, and only when the port is connected and
            // the path is non-empty.
            if (prop is RValue rprop && state.IsConnected && !string.IsNullOrEmpty(state.InfoPath))
                rprop.DataSource = state.InfoPath;
            return prop;
        }

        #endregion

        #region Basic Types
        public static BaseProperty Produce(
            PropertiesControl parent, string name, Type inputType,
            Struct value, Data defaultData, PropertyState state,
            string tip, RowPresenter baseParent = null)
        {
            bool typeNotSupported = state.IsGeneric;
            bool invalid = !state.IsValid;
            bool connectionBroken = state.IsConnectionBroken;
            bool connected = state.IsConnected;
            string path = state.InfoPath;
            bool hideable = state.IsHideable;
            bool hidden = state.IsHidden;

            if (typeNotSupported) // shouldn't happen
                return new Uninstantiated(parent, name, hidden, false, tip);

            if (invalid) // shouldn't happen
                return new Zombie(parent, name, hidden, connected, tip);

            // Missing default data is derived from the type, so CreateFromRValue always receives
            // default data.
            if (defaultData == null)
                defaultData = RValue.CreateDefaultData(inputType);

            RValue prop = RValue.CreateFromRValue(parent, name, inputType, value, defaultData, baseParent);

            // Referencing types start expanded when the row can hold children and its value is not
            // nil.
            if (inputType.GetSetting(TypeSettings.ReferencingType) && prop.Expandable && !prop.IsValueNil())
                prop.Expanded = true;

            prop.ValueHidden = hidden;
            prop.Connected = connected;

            // A connected port with a broken connection gets the invalid brush on itself and on
            // all its children, and shows an error icon.
            if (invalid || connected && connectionBroken)
            {
                prop.SetCustomBackColor(parent.InvalidPropertyBrush);
                prop.ErrorIconEnabled = true;
            }

            if (connected && !string.IsNullOrEmpty(path))
                prop.DataSource = path;

            // Hideable is only ever cleared here, never set, so when hideable is true the flag
            // stays as CreateFromRValue left it.
            if (!hideable)
                prop.SetState(BaseProperty.ItemState.Hideable, false);

            if (tip != null)
                prop.Tooltip = tip;

            return prop;
        }
        #endregion

        /// <summary>
        /// Unlike the state-taking overload, this one returns RValue and ignores an empty tooltip
        /// as well as a null one.
        /// </summary>
        public static RValue Produce(PropertiesControl parent, string name, Type type, Struct value, Data defaultData, string tip = null)
        {
            if (defaultData == null)
                defaultData = RValue.CreateDefaultData(type);

            RValue prop = RValue.CreateFromRValue(parent, name, type, value, defaultData, null);
            if (!string.IsNullOrEmpty(tip))
                prop.Tooltip = tip;

            return prop;
        }

        public static RValue ProduceQueue(PropertiesControl parent, string name, Type type, Struct value, Data defaultData, int maxLength, string tip = null)
        {
            if (defaultData == null)
                defaultData = RValue.CreateDefaultData(type);

            RValue prop = RValue.CreateFromRValue(parent, name, type, value, defaultData, null);
            // The length cap applies only when the created row is an array; other rows ignore
            // maxLength.
            if (prop is PropertyType.Array parray)
                parray.MaximalLength = maxLength;
            if (!string.IsNullOrEmpty(tip))
                prop.Tooltip = tip;

            return prop;
        }
    }
}
