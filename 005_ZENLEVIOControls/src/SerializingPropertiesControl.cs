/*
 * Builds an editable property list from the public properties of any object and writes each edit
 * back to that object through reflection. SerializeToProperties reads each readable, writable
 * property of a supported type, turns its value and default into Amr data, and adds it as an
 * RValue, or as a Structure for Pixel, grouped by category. Names, defaults, types, descriptions
 * and categories come from attributes, from the FieldsDescriptor dictionary, or from optional
 * methods on the source object. The controls list links each created RValue to its member name.
 * DataChanged uses that list to convert the edited Amr data back to the CLR type and set it on the
 * source.
 */
using ZENLEVIO.Controls.PropertyType;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace ZENLEVIO.Controls
{

    public class SerializingPropertiesControl : PropertiesControl
    {
        /// <summary>
        /// Links a created property to the name of the source member it edits; DataChanged looks
        /// pairs up by that name.
        /// </summary>
        public class PropertyNamePair
        {
            public RValue Property { get; set; }
            public string Name { get; set; }

            public PropertyNamePair(RValue property, string name)
            {
                Property = property;
                Name = name;
            }
        }

        /// <summary>
        /// Rebuilt on every serialization, so it only ever holds the properties of the current data
        /// source.
        /// </summary>
        private readonly List<PropertyNamePair> controls = new List<PropertyNamePair>();

        /// <summary>
        /// Assigned only inside SerializeToProperties, after the old properties are cleared.
        /// </summary>
        private object dataSource = null;
        [DefaultValue(null), Browsable(false)]
        public object DataSource
        {
            get { return dataSource; }
            // Setting a source rebuilds every property at once; no separate call is needed.
            set
            {
                SerializeToProperties(value);
            }
        }

        [DefaultValue(null), Browsable(false)]
        public Dictionary<string, SerializingPropertyDescriptor> FieldsDescriptor
        {
            // Replacing the descriptor rebuilds the list for the current source so its names,
            // defaults, types and descriptions take effect at once.
            set
            {
                fieldsDescriptor = value;

                if (dataSource != null)
                    SerializeToProperties(dataSource);
            }
        }

        private Dictionary<string, SerializingPropertyDescriptor> fieldsDescriptor;

        private string storedTypeName;
        /// <summary>
        /// Keeps the member order first seen for a type name, so rebuilding the same type keeps its
        /// rows in the same order.
        /// </summary>
        private List<string> defaultFieldOrder = new List<string>();

        /// <summary>
        /// Hides the base event and starts with an empty handler, so Invoke in DataChanged runs
        /// even when nobody has subscribed.
        /// </summary>
        public new event Action<string, object> PropertyValueChanged = (a, b) => { };

        public SerializingPropertiesControl() 
        {
            // Every edit made in the list reaches the source object through DataChanged.
            PropertyChanged += DataChanged;
        }

        /// <summary>
        /// Accepts int, float, bool, string and Color, nullable forms of the four scalars and
        /// Color, and enums. A CLR enum not yet known to Amr.Type.Env is registered there as a side
        /// effect, which later lets MapType and GetValue treat it as an Amr enum.
        /// </summary>
        private bool IsTypeAllowed(Type type)
        {
            var allowedTypes = new List<Type>() { typeof(int), typeof(float), typeof(bool), typeof(string), typeof(Color) };

            // Only the listed types count as the underlying type here, so a nullable enum is
            // rejected.
            if (type.Name == "Nullable`1")
            {
                var underlyingType = type.GetGenericArguments()[0];
                return allowedTypes.Contains(underlyingType);
            }

            if (Amr.Type.Env.HasType(type.Name) && Amr.Type.Env.GetType(type.Name).GetRootType() is Amr.EnumType)
            {
                return true;
            }

            // The Amr enum gets one item per enum value, named by ToString and in Enum.GetValues
            // order, under the CLR type's short name.
            if (type.BaseType != null && type.BaseType.Name == "Enum" && !Amr.Type.Env.HasType(type.Name))
            {
                var enumType = new Amr.EnumType();

                foreach (var value in Enum.GetValues(type))
                    enumType.AddItem(value.ToString());

                Amr.Type.Env.AddTypeDef(type.Name, enumType);

                return true;
            }

            return allowedTypes.Contains(type);
        }

        /// <summary>
        /// Maps a CLR type to an Amr type name. Color has no mapping, so a Color member needs its
        /// type from an AmrType attribute or the fields descriptor, because this method throws
        /// otherwise.
        /// </summary>
        private static string MapType(Type type)
        {
            string amrType = null;
            if (type == typeof(int))
                amrType = "Integer";
            else if (type == typeof(float))
                amrType = "Real";
            else if (type == typeof(bool))
                amrType = "Bool";
            else if (type == typeof(string))
                amrType = "String";

            if (type.Name == "Nullable`1")
            {
                // For example, int? maps to "Integer" and then to "Integer?".
                return MapType(type.GetGenericArguments()[0]) + "?";
            }

            if (IsAmrEnumType(type))
            {
                return type.Name;
            }

            if (amrType == null)
                throw new Exception("Invalid type");

            return amrType;
        }

        private static bool IsAmrEnumType(Type type)
        {
            return Amr.Type.Env.HasType(type.Name) && Amr.Type.Env.GetType(type.Name).GetRootType() is Amr.EnumType;
        }

        /// <summary>
        /// Converts edited Amr data back to the CLR type of the source member; it is the inverse of
        /// PropertyValue.
        /// </summary>
        private static object GetValue(RValue source, Type type, Amr.Data value)
        {
            // A dynamic enum list writes back the index of the selected option, not its text.
            if (source is CustomListSelector list)
                return list.SelectedOptionIndex;
            if (type == typeof(int))
                return value.asInt().Value;
            if (type == typeof(float))
                return value.asFloat().Value;
            if (type == typeof(bool))
                return value.asBool().Value;
            if (type == typeof(string))
                return value.asString().Value;
            if (type == typeof(Color))
            {
                // A Pixel field beyond 0..255 is clamped, as a Color channel holds no more.
                var channels = value.asStruct().Select(c => Math.Max(0, Math.Min(255, (int)c.asFloat().Value))).ToArray();
                // Color.FromArgb takes alpha first, so the fourth channel, W, goes first.
                return Color.FromArgb(channels[3], channels[0], channels[1], channels[2]);
            }
            if (type.Name == "Nullable`1")
            {
                var underlyingType = type.GetGenericArguments()[0];
                // Nil data becomes null for a nullable member; otherwise the underlying type is
                // converted.
                if (value.IsNil)
                    return null;
                return GetValue(source, underlyingType, value);
            }
            if (Amr.Type.Env.HasType(type.Name) && Amr.Type.Env.GetType(type.Name).GetRootType() is Amr.EnumType)
            {
                // The enum value is parsed from the Amr data's text form with Enum.Parse.
                return Enum.Parse(type, value.ToString());
            }

            throw new Exception("Invalid type");
        }

        private RValue CreateProperty(string name, string type, object value, object _default = null)
        {
            var typeDefinition = Amr.Type.Env.GetType(type);
            Amr.Data defaultValue = null;

            var amrValue = PropertyValue(type, value, _default, out defaultValue);

            // Pixel values get a Structure row, which shows the X, Y, Z and W fields; every other
            // type gets a plain RValue.
            if (type != "Pixel")
            {
                var result = new RValue(this, name, typeDefinition, amrValue);
                result.SetDefaultData(defaultValue);
                return result;
            }
            else
            {
                var result = new Structure(this, name, typeDefinition, amrValue, null, defaultValue);
                result.SetDefaultData(defaultValue);
                return result;
            }
        }

        /// <summary>
        /// Wraps the current value and works out the default for an Amr type name. The enum types
        /// in Amr.Type.Env are tried first, then the fixed names in the switch, and any other name
        /// throws.
        /// </summary>
        private static Amr.Struct PropertyValue(string type, object value, object _default, out Amr.Data defaultValue)
        {
            Amr.Struct amrValue;

            //remove annotations between <>
            if (type.Contains("<"))
            {
                // Only the first <...> span is removed, so "Integer<0,10>" becomes "Integer".
                var indexBegin = type.IndexOf('<');
                var numberOfCharacters = type.IndexOf('>') - indexBegin + 1;
                type = type.Remove(indexBegin, numberOfCharacters);
            }

            var finalType = type;
            //type name
            if (Amr.Type.Env.HasType(type))
            {
                Amr.Type amrTypeDefinition = Amr.Type.Env.GetType(type);
                //enum type
                if (amrTypeDefinition.GetRootType() is Amr.EnumType)
                {
                    // The enum value is set by the text of the current value.
                    amrValue = Amr.Type.WriteDataToRValue(new Amr.Enum(amrTypeDefinition, value.ToString()));
                    if (_default == null)
                    {
                        defaultValue = amrTypeDefinition.NewData();
                    }
                    else
                    {
                        defaultValue = amrTypeDefinition.NewData();
                        // A given default is cast to int and used as the selected item index; with
                        // no default, the type's fresh data is used.
                        defaultValue.asEnum().Selected = (int)_default;
                    }
                    
                    return amrValue;
                }
            }

            switch (finalType)
            {
                case "Integer":
                    if (_default == null)
                    {
                        _default = 0;
                    }
                    amrValue = PrepareIntType(value, _default, out defaultValue);
                    break;
                case "Integer?":
                    // A nullable type without a default defaults to Amr.Null, and a null current
                    // value is stored as Amr.Null too.
                    defaultValue = (_default == null) ? new Amr.Null() : new Amr.Int((int)_default);

                    amrValue = PrepareConditionalType(value == null ? null : new Amr.Int((int)value));
                    break;
                case "Real?":
                    defaultValue = (_default == null) ? new Amr.Null() : new Amr.Float((float)_default);

                    amrValue = PrepareConditionalType(value == null ? null : new Amr.Float((float)value));
                    break;
                case "Real":
                    // Filled in here, so PrepareFloatType always gets a default from this path.
                    if (_default == null)
                    {
                        _default = 0.0f;
                    }
                    amrValue = PrepareFloatType(value, _default, out defaultValue);
                    break;
                case "Bool?":
                    defaultValue = (_default == null) ? new Amr.Null() : new Amr.Bool((bool)_default);

                    amrValue = PrepareConditionalType(value == null ? null : new Amr.Bool((bool)value));
                    break;
                case "Bool":
                    amrValue = PrepareBoolType(value, _default, out defaultValue);
                    break;
                case "String":
                    amrValue = PrepareStringType(value, _default, out defaultValue);
                    break;
                case "String?":
                    defaultValue = (_default == null) ? new Amr.Null() : new Amr.String((string)_default);

                    amrValue = PrepareConditionalType(value == null ? null : new Amr.String((string)value));
                    break;
                case "Pixel":
                    amrValue = PreparePixelType(value, _default, out defaultValue);
                    break;
                default:
                    throw new Exception("Invalid property type. " + type);
            }

            return amrValue;
        }

        /// <summary>
        /// Wraps a value or, for null, an Amr.Null.
        /// </summary>
        private static Amr.Struct PrepareConditionalType(Amr.Data value)
        {
            Amr.Data r = value;
            if (value == null)
                r = new Amr.Null();
            return Amr.Type.WriteDataToRValue(r);
        }

        private static Amr.Struct PrepareIntType(object value, object _default, out Amr.Data defaultValue)
        {
            Amr.Struct amrValue = Amr.Type.WriteDataToRValue(new Amr.Int((int)value));

            if (_default != null)
            {
                defaultValue = new Amr.Int((int)_default);
            }
            else
            {
                defaultValue = new Amr.Int(0);
            }

            return amrValue;
        }

        private static Amr.Struct PrepareFloatType(object value, object _default, out Amr.Data defaultValue)
        {
            Amr.Struct amrValue = Amr.Type.WriteDataToRValue(new Amr.Float((float)value));

            if (_default != null)
            {
                defaultValue = new Amr.Float((float)_default);
            }
            else
            {
                defaultValue = new Amr.Float(0.0f);
            }

            return amrValue;
        }

        private static Amr.Struct PrepareBoolType(object value, object _default, out Amr.Data defaultValue)
        {
            Amr.Struct amrValue = Amr.Type.WriteDataToRValue(new Amr.Bool((bool)value));

            if (_default != null)
            {
                defaultValue = new Amr.Bool((bool)_default);
            }
            else
            {
                defaultValue = new Amr.Bool(false);
            }

            return amrValue;
        }

        private static Amr.Struct PrepareStringType(object value, object _default, out Amr.Data defaultValue)
        {
            // A null string is shown and stored as empty text.
            if (value == null)
                value = "";
            Amr.Struct amrValue = Amr.Type.WriteDataToRValue(new Amr.String((string)value));

            if (_default != null)
            {
                defaultValue = new Amr.String((string)_default);
            }
            else
            {
                defaultValue = new Amr.String("");
            }

            return amrValue;
        }

        /// <summary>
        /// A Color is shown as a Pixel whose X, Y, Z and W hold its red, green, blue and alpha.
        /// </summary>
        private static Amr.Struct PreparePixelType(object value, object _default, out Amr.Data defaultValue)
        {
            Amr.Struct amrValue = Amr.Type.WriteDataToRValue(ColorToPixel((Color)value));

            if (_default != null)
            {
                defaultValue = ColorToPixel((Color)_default);
            }
            else
            {
                // Without a default, the Pixel default is the fresh data of the Pixel type.
                defaultValue = Amr.Type.Env.GetType("Pixel").NewData();
            }

            return amrValue;
        }

        private static Amr.Struct ColorToPixel(Color color)
        {
            var pixel = new Amr.Struct(Amr.Type.Env.GetType("Pixel"));
            pixel["X"] = new Amr.Float(color.R);
            pixel["Y"] = new Amr.Float(color.G);
            pixel["Z"] = new Amr.Float(color.B);
            pixel["W"] = new Amr.Float(color.A);
            return pixel;
        }

        private string GetNameFromAttributes(PropertyInfo member)
        {
            string result = null;
            // A translated display name is passed through Tr.
            object[] attributesObjects = member.GetCustomAttributes(typeof(TranslatedDisplayName), false);
            if (attributesObjects.Any())
            {
                var displayName = (TranslatedDisplayName) attributesObjects.First();
                result = Tr(displayName.DisplayName);
            }

            var candidates = member.GetCustomAttributes(typeof(DisplayNameAttribute), false).Where(m => !(m is TranslatedDisplayName));

            if (candidates.Any())
            {
                // A member may carry only one of the two name attributes.
                if (result != null)
                    throw new Exception("Duplicated DisplayName and TranslatedDisplayName");

                result = ((DisplayNameAttribute) candidates.First()).DisplayName;
            }

            // A fields descriptor entry wins over both name attributes.
            if (fieldsDescriptor != null && fieldsDescriptor.ContainsKey(member.Name))
                return fieldsDescriptor[member.Name].Name;

            return result;
        }

        private object GetDefaultValueFromAttributes(PropertyInfo member)
        {
            object value = null;
            object[] attributesObjects = member.GetCustomAttributes(typeof(DefaultValueAttribute), false);
            if (attributesObjects.Length > 0)
            {
                value = ((DefaultValueAttribute)attributesObjects.First()).Value;
            }

            // As with names, a descriptor entry wins over a DefaultValue attribute, even when the
            // entry's Default is null.
            if (fieldsDescriptor != null && fieldsDescriptor.ContainsKey(member.Name))
                return fieldsDescriptor[member.Name].Default;
            return value;
        }

        private string GetAmrTypeFromAttributes(PropertyInfo member)
        {
            // Unlike the name and default lookups, an AmrType attribute wins over the descriptor
            // here.
            object[] attributesObjects = member.GetCustomAttributes(typeof(AmrType), false);
            if (attributesObjects.Length > 0)
            {
                return ((AmrType)attributesObjects.First()).Definition;
            }

            if (fieldsDescriptor != null && fieldsDescriptor.ContainsKey(member.Name))
                return fieldsDescriptor[member.Name].Type;
            return null;
        }

        private string GetTitleFromAttributes(PropertyInfo member, out string alternative)
        {
            alternative = null;
            // With a translated category, the untranslated title is returned as the category key
            // and the translated text comes back through alternative.
            List<TranslatedPropertyCategory> attributesObjects = member.GetCustomAttributes(typeof(TranslatedPropertyCategory), false).OfType<TranslatedPropertyCategory>().ToList();
            if (attributesObjects.Any())
            {
                var category = attributesObjects.First();
                alternative = Tr(category.Title);
                return category.Title;
            }
            else
            {
                // A plain category has no translated title, so alternative stays null.
                object[] categoryObjects = member.GetCustomAttributes(typeof(PropertyCategory), false);
                if (categoryObjects.Length > 0)
                {
                    return ((PropertyCategory)categoryObjects.First()).Title;
                }
            }

            return null;
        }

        private string GetDescriptionFromAttributes(PropertyInfo member)
        {
            var attributesObjects = member.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // The attribute's description, translated, wins over the descriptor.
            if (attributesObjects.OfType<DescriptionAttribute>().Count() != 0)
            {
                var description = attributesObjects.OfType<DescriptionAttribute>().First();
                return Tr(description.Description);
            }

            if (fieldsDescriptor != null && fieldsDescriptor.ContainsKey(member.Name))
                return fieldsDescriptor[member.Name].Description;

            return null;
        }

        /// <summary>
        /// Rebuilds the list from the current source, for example after the source changed its own
        /// values or visibility.
        /// </summary>
        public void UpdateSource()
        {
            SerializeToProperties(dataSource);
        }

        private void SerializeToProperties(object newSource)
        {
            // Cleared before the rows so DataChanged cannot match a stale row.
            controls.Clear();

            SuspendRedrawing();
            try
            {
                ClearProperties(true);

                var type = newSource.GetType();
                dataSource = newSource;

                // Each optional method is looked up by name on the source type and called with a
                // member name. A non-null result from an Overriden method replaces the attribute
                // or descriptor value.
                MethodInfo typeMethodVisibility = type.GetMethod("IsPropertyVisible");
                MethodInfo typeMethodDisabled = type.GetMethod("IsPropertyDisabled");
                MethodInfo typeMethodReadonly = type.GetMethod("IsPropertyReadonly");
                MethodInfo typeMethodAmrType = type.GetMethod("OverridenPropertyType");
                MethodInfo typeMethodName = type.GetMethod("OverridenPropertyName");
                MethodInfo typeMethodDescription = type.GetMethod("OverridenPropertyDescription");
                MethodInfo typeMethodDefault = type.GetMethod("OverridenPropertyDefault");

                var properties = type.GetProperties().ToArray();
                // The cached order is reset when the type name or the property count changes.
                if (defaultFieldOrder.Count != properties.Length || storedTypeName != type.Name)
                {
                    defaultFieldOrder.Clear();
                    storedTypeName = type.Name;
                }
                if (defaultFieldOrder.Count == 0)
                {
                    foreach (var property in type.GetProperties())
                    {
                        defaultFieldOrder.Add(property.Name);
                    }
                }
                // Places each property at its index in the cached order.
                PropertyInfo[] orderedProperties = new PropertyInfo[properties.Length];
                foreach (var property in properties)
                {
                    int idx = defaultFieldOrder.IndexOf(property.Name);
                    orderedProperties[idx] = property;
                }
                foreach (var member in orderedProperties)
                {
                    // IsTypeAllowed runs first, and its enum registration must happen before
                    // MapType is called below. Write-only, read-only and IgnoreInProperty members
                    // are skipped.
                    if (IsTypeAllowed(member.PropertyType.UnderlyingSystemType) && member.CanRead && member.CanWrite
                        && member.GetCustomAttributes(typeof(IgnoreInProperty), false).Length == 0)
                    {
                        // A hidden member gets no row and no entry in controls, so it cannot be
                        // edited.
                        if (typeMethodVisibility != null && !(bool)typeMethodVisibility.Invoke(newSource, new[] { member.Name }))
                            continue;


                        //type contained annotation related to the default value
                        var defaultValue = GetDefaultValueFromAttributes(member);
                        // A null override keeps the attribute or descriptor default.
                        if (typeMethodDefault != null)
                        {
                            var overridenDefaultValue = GetOverridenObject(newSource, typeMethodDefault, member);
                            if (overridenDefaultValue != null)
                                defaultValue = overridenDefaultValue;
                        }

                        //type contained an amr type definition, otherwise we decide based on the return type itself
                        string amrType = GetAmrTypeFromAttributes(member) ?? MapType(member.PropertyType.UnderlyingSystemType);
                        // MapType is reached only when neither an attribute nor the descriptor
                        // gives a type. This override is checked afterwards and wins when it is
                        // not null.
                        if (typeMethodAmrType != null)
                        {
                            var overridenAmrType = GetOverridenString(newSource, typeMethodAmrType, member);
                            if (overridenAmrType != null)
                                amrType = overridenAmrType;
                        }

                        //create a property descriptor with the required info
                        RValue amrProperty = null;

                        // The value is read once and passed to whichever factory builds the row.
                        object currentValue = member.GetValue(newSource, null);

                        // A DynamicEnumType attribute replaces the typed row with a list selector,
                        // so amrType and defaultValue go unused for that member.
                        var dynamicEnum = member.GetCustomAttributes(true).OfType<DynamicEnumTypeAttribute>().FirstOrDefault();
                        if (dynamicEnum != null)
                        {
                            amrProperty = CreateDynamicEnumProperty(dynamicEnum, member.Name, newSource, currentValue);
                        }
                        else
                        {
                            amrProperty = CreateProperty(member.Name, amrType, currentValue, defaultValue);
                        }

                        if (amrProperty != null)
                        {
                            var tooltip = GetDescriptionFromAttributes(member);
                            if (typeMethodDescription != null)
                            {
                                var overridenDescriptin = GetOverridenString(newSource, typeMethodDescription, member);
                                if (overridenDescriptin != null)
                                    tooltip = overridenDescriptin;
                            }
                            amrProperty.Tooltip = tooltip;

                            // IsPropertyDisabled freezes the row and IsPropertyReadonly makes it
                            // read-only; both are asked separately.
                            if (typeMethodDisabled != null && (bool)typeMethodDisabled.Invoke(newSource, new[] { member.Name }))
                                amrProperty.IsFrozen = true;

                            if (typeMethodReadonly != null && (bool)typeMethodReadonly.Invoke(newSource, new[] { member.Name }))
                                amrProperty.IsReadonly = true;
                            //add to the list of things we can change
                            controls.Add(new PropertyNamePair(amrProperty, member.Name));

                            // The descriptor or attribute name is used first, and a non-null
                            // OverridenPropertyName result replaces it.
                            var alterativeName = GetNameFromAttributes(member);
                            if (typeMethodName != null)
                            {
                                var overridenName = GetOverridenString(newSource, typeMethodName, member);
                                if (overridenName != null)
                                    alterativeName = overridenName;
                            }


                            //name there is an alternative name the property will use that instead of
                            //its definition
                            if (alterativeName != null)
                            {
                                amrProperty.AlternativeName = alterativeName;
                            }

                            // Rows built here cannot be hidden by the user.
                            amrProperty.SetState(BaseProperty.ItemState.Hideable, false);

                            //check if there is a title above the field
                            //this is not a title for the property, but a title for the region in which
                            //that and other properties will be placed into
                            string alternativeName;
                            // categoryName groups rows under a heading; null is passed straight to
                            // AddProperty.
                            string categoryName = GetTitleFromAttributes(member, out alternativeName);
                            AddProperty(amrProperty, categoryName);

                            if (!string.IsNullOrEmpty(alternativeName))
                            {
                                // Only the first matching category that has no alternative title
                                // yet gets the translation, so the first member in a category sets
                                // its shown title.
                                var category = categories.FirstOrDefault(c => c.title == categoryName && string.IsNullOrEmpty(c.AlternativeTitle));
                                if (category != null)
                                    category.AlternativeTitle = alternativeName;
                            }
                        }
                        
                    }
                }
            }
            finally
            {
                // Redrawing resumes even if building a row throws.
                ResumeRedrawing();
            }
        }

        /// <summary>
        /// Builds a list selector whose options come from the source's List&lt;string&gt; property
        /// named by the attribute. The member's int value picks the option.
        /// </summary>
        private RValue CreateDynamicEnumProperty(DynamicEnumTypeAttribute dynamicEnum, string name, object newSource, object currentValue)
        {
            var list = new List<string>();
            var propertyName = dynamicEnum.PropertyName;
            var items = newSource.GetType().GetProperty(propertyName).GetValue(newSource) as List<string>;
            list.AddRange(items);
            if (!list.Any())
            {
                list.Add("none");
            }
            var value = list[0];
            // For options ["a","b"], a current value of 1 selects "b". A value of 5, a negative
            // value or a value that is not an int selects "a".
            if (currentValue is int)
            {
                int index = (int)currentValue;
                if (index >= 0 && index < list.Count)
                {
                    value = list[index];
                }
            }
            // The first option is also passed as the selector's default.
            var dynamicEnumProperty = new CustomListSelector(this, name, list, list[0], value, false);
            
            return dynamicEnumProperty;
        }

        /// <summary>
        /// The override method's result is cast to string, so it must return a string or null.
        /// </summary>
        private static string GetOverridenString(object obj, MethodInfo method, PropertyInfo member)
        {
            return (string)GetOverridenObject(obj, method, member);
        }

        private static object GetOverridenObject(object obj, MethodInfo method, PropertyInfo member)
        {
            return method.Invoke(obj, new object[] { member.Name });
        }

        /// <summary>
        /// Finds the row's member by name, converts the edited data with GetValue, sets it on the
        /// source, and raises PropertyValueChanged with the member name and the converted value.
        /// </summary>
        private void DataChanged(object sender, PropertyChangedArgs e)
        {
            if (dataSource == null)
                return;

            var sentProperty = (RValue)e.PropertySender;
            var sender_name = sentProperty.Name;
            var pair = controls.FirstOrDefault(c => sender_name == c.Name);

            // A row without a controls entry is treated as an error rather than ignored.
            if (pair == null)
                throw new Exception("Invalid property for object: " + sender_name);

            var field = dataSource.GetType().GetProperty(pair.Name);
            var sourceProperty = ((RValue)e.PropertySender);
            var value = sourceProperty.GetValueAsUnwrappedData();

            // A nil row becomes Amr.Null, which GetValue turns into null for nullable members.
            if (sourceProperty.IsValueNil())
                value = new Amr.Null();
            
            var fieldType = field.PropertyType.UnderlyingSystemType;
            var result = GetValue(sourceProperty, fieldType, value);

            // The event fires only after the source has been updated.
            field.SetValue(dataSource, result, null);
            PropertyValueChanged.Invoke(pair.Name, result);
        }
    }
}
