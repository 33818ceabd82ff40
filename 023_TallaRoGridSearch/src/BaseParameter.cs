/*
 * Describes grid-search parameter sets through reflection: public properties marked IsParameter on
 * a BaseParameter subclass become ParameterProperty records holding value, type, display text and
 * validation rules. BaseParameter.GetParameterProperties rebuilds that list on every call and
 * appends DynamicProperties, and GetValue and SetValue look entries up in it by name.
 * AmrTypeChecker parses a type, range and step expression and checks a value against it, while
 * attribute classes implementing IValueConstraint are applied by IsPropertyValid. The
 * type-descriptor classes expose the list to component-model consumers such as property grids.
 * BaseParameterTypeDescriptor keeps one static descriptor list, so InitFields must run with a
 * parameter instance before GetProperties returns anything useful.
 */
using TallaRo.Data.Dialogs;
using ZENLEVIO.Common;
using ZENLEVIO.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace TallaRo.GridSearch
{
    /// <summary>
    /// Marker read by ParameterProperty.ReadFromReflection to set
    /// ParameterProperty.IgnoreExporting; the run-result properties of BaseParameter carry it.
    /// </summary>
    public class IgnoreExporting : Attribute
    {
    }

    public class NotUsedInGridSearch : Attribute
    {
    }

    /// <summary>
    /// Tags a parameter property with a SpecialProperty; ReadFromReflection copies it into
    /// ParameterProperty.StoppingCondition.
    /// </summary>
    public class StoppingConditionAttribute : Attribute
    {
        public SpecialProperty StoppingCondition { get; set; }

        public StoppingConditionAttribute(SpecialProperty stoppingCondition)
        {
            this.StoppingCondition = stoppingCondition;
        }
    }

    /// <summary>
    /// Parses an expression such as "Integer&lt;1,100,5&gt;?" into an expected type, inclusive min
    /// and max bounds and an optional step, then validates boxed values against them.
    /// </summary>
    [DebuggerDisplay("{expression}")]
    public class AmrTypeChecker
    {
        private string expression;
        private string expectedType = null;
        private double minValue = 0;
        private double maxValue = 0;
        private double? stepValue = null;
        /// <summary>
        /// Set only when type, min and max all parsed; while false, IsValueValid accepts every
        /// value.
        /// </summary>
        private readonly bool isValid;

        public AmrTypeChecker(string expression)
        {
            this.expression = expression;
            // The match is not anchored, so the first matching substring is used and surrounding
            // text is ignored. Bounds accept only digits and dots, so an expression with a
            // negative bound does not match and leaves the checker invalid.
            var m = parser.Match(expression);
            if (!m.Success) return;
            var g = m.Groups;
            this.expectedType = g["type"].Value;
            // A failed parse returns early with isValid still false, even though expectedType has
            // already been set.
            if (!double.TryParse(g["min"].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out minValue)) return;
            if (!double.TryParse(g["max"].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out maxValue)) return;
            double step;
            // The step group is empty when absent, so TryParse fails and stepValue stays null,
            // which disables the step check.
            if (double.TryParse(g["step"].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out step))
            {
                this.stepValue = Convert.ToDouble(step);
            }
            // A trailing '?' makes the expected type nullable, e.g. "Integer?"; a boxed nullable
            // value reports its underlying type, so the '?' is ignored when comparing.
            if (g["nillable"].Success) this.expectedType += "?";
            isValid = true ;
        }

        /// <summary>
        /// Maps a runtime type to the names used in expressions; any type other than int, float and
        /// their nullables yields "Unknown", which never equals a parsed name such as "Integer".
        /// </summary>
        private string mapTypeToAmrType(Type t)
        {
            if (t == typeof(int)) return "Integer";
            else if (t == typeof(int?)) return "Integer?";
            else if (t == typeof(float)) return "Real";
            else if (t == typeof(float?)) return "Real";
            else
            {
                return "Unknown";
            }
        }

        public bool IsValueValid(object rawValue, out string error)
        {
            error = null;

            // A null value and an unparsed expression both count as valid, with error left null.
            if (!isValid || rawValue == null) return true;

            // GetType on a boxed int? returns int, so both nullable and plain values reach the
            // same names in mapTypeToAmrType.
            Type t = rawValue.GetType();
            string amrType = mapTypeToAmrType(t);

            // Only the base name is compared, so both "Integer?" and "Integer" accept an int.
            if (this.expectedType.TrimEnd('?') != amrType)
            {
                error = Translator.Tr("Type mismatch. Expected {0} but got {1}.",
                    this.expectedType, amrType);
                return false;
            }

            // Bounds are inclusive: with "Integer<1,100>", 1 and 100 pass while 0 and 101 fail.
            double t2 = Convert.ToDouble(rawValue);
            
            if (t2 < minValue)
            {
                error = Translator.Tr("Value {0} is smaller than minimal {1} accepted value.",
                    t2, minValue);
                return false;
            }

            if (t2 > maxValue)
            {
                error = Translator.Tr("Value {0} is smaller than maximal {1} accepted value.",
                    t2, maxValue);
                return false;
            }

            // The step is counted from minValue, not from zero. With min 1 and step 5, 11 gives
            // left 10 and mod 0 and passes, while 12 gives mod 1 and fails.
            if(stepValue.HasValue)
            {
                double left = t2 - minValue;
                double mod = left % stepValue.Value;
                // The 0.001 tolerance on both sides absorbs floating-point remainders: with min 0
                // and step 0.3, 0.9 % 0.3 can come out just under 0.3, and the second test treats
                // that as a whole multiple.
                if (Math.Abs(mod) > 0.001 && Math.Abs(stepValue.Value - Math.Abs(mod)) > 0.001)
                {
                    error = Translator.Tr("Value {0} is not divisable by expected step value {1}.",
                        t2, stepValue);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Groups: type is a word, min and max are unsigned decimals inside angle brackets, step is
        /// an optional third number, and a trailing ? fills nillable.
        /// </summary>
        private static Regex parser = new Regex(
            @"(?<type>\w+)\<(?<min>[0-9.]+),(?<max>[0-9.]+)(,(?<step>[0-9.]+))?\>(?<nillable>\?)?");
    }

    /// <summary>
    /// One parameter as seen by the UI and by validation: its value, type, write source and the
    /// metadata gathered from attributes.
    /// </summary>
    [DebuggerDisplay("{Name} {Value}")]
    public class ParameterProperty
    {
        /// <summary>
        /// Created only when the property has an AmrType attribute; while null, IsValid always
        /// succeeds.
        /// </summary>
        AmrTypeChecker amrTypeChecker;
        public string Name { get; set; }

        /// <summary>
        /// Value taken when the record was built; for reflected properties it is not refreshed when
        /// BaseParameter.SetValue writes through reflection, but the next GetParameterProperties
        /// call reads it again.
        /// </summary>
        public object Value { get; set; }

        public bool IgnoreExporting { get; set; }

        public Type EnumType { get; set; }

        public bool HasEmptyValue { get; set; }

        public Type Type { get; set; }

        /// <summary>
        /// Decides where BaseParameter.SetValue writes: reflection-sourced properties are set on
        /// the BaseParameter itself, others on Owner.
        /// </summary>
        public PropertySource Source { get; set; }

        /// <summary>
        /// The object holding the property; ReadFromReflection sets it to the parent passed in.
        /// </summary>
        public object Owner { get; set; }


        public string Description { get; internal set; }

        public string DisplayName { get; internal set; }

        public string AmrType { get; internal set; }

        public object DefaultValue { get; internal set; }

        public string ShortName { get; internal set; }

        public string Category { get; internal set; }

        public bool Readonly { get; internal set; }

        public bool IgnoreInProperty { get; internal set; }

        public SpecialProperty StoppingCondition { get; set; }

        /// <summary>
        /// Translated name, followed by the short name in parentheses when one is set.
        /// </summary>
        public string NameWithShort
        {
            get
            {
                string out_name = Translator.Tr(Name);
                if (!string.IsNullOrEmpty(ShortName))
                    out_name += " (" + Translator.Tr(ShortName) + ")";
                return out_name;
            }
        }

        /// <summary>
        /// Builds tooltip text from name, category, description, AMR type and default, separating
        /// the first three blocks with a blank line, and passes the text to
        /// StringHelpers.ReduceLinesWidth with a width of 30.
        /// </summary>
        public string Tooltip
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (!string.IsNullOrEmpty(NameWithShort))
                {
                    sb.AppendLine(NameWithShort);
                    sb.AppendLine();
                }

                if (!string.IsNullOrEmpty(Category))
                {
                    sb.AppendLine(Translator.Tr(this.Category));
                    sb.AppendLine();
                }

                if (!string.IsNullOrEmpty(Description))
                {
                    sb.AppendLine(Translator.Tr(this.Description));
                    sb.AppendLine();
                }
                
                if (!string.IsNullOrEmpty(AmrType))
                {
                    sb.AppendLine(Translator.Tr("Type") + ": " + AmrType);
                }

                // DefaultValue comes from a DefaultValueAttribute and stays null without one, so
                // this line is then left out.
                if (DefaultValue != null)
                {
                    sb.AppendLine(Translator.Tr("Default") + ": " + DefaultValue.ToString());
                }

                return StringHelpers.ReduceLinesWidth(sb.ToString(), 30);
            }
        }

        /// <summary>
        /// Builds a record from a property and its attributes, or returns null for a property that
        /// is not a parameter; BaseParameter.GetParameterProperties skips the nulls.
        /// </summary>
        public static ParameterProperty ReadFromReflection(PropertyInfo prop, object parent)
        {
            var attrs = prop.GetCustomAttributes();
            // Without IsParameter the property is not a parameter; Browsable(false) hides it even
            // when IsParameter is present.
            if (!attrs.Any(a => a is IsParameter)) return null;
            var brow = attrs.OfType<BrowsableAttribute>()
                .FirstOrDefault(c => c != null);
            if (brow != null)
            {
                if (!brow.Browsable) return null;
            }

            var pp = new ParameterProperty();

            pp.Name = prop.Name;
            // Reads the current value at build time, so the record is a snapshot.
            pp.Value = prop.GetValue(parent);
            pp.Type = prop.PropertyType;

            if (attrs.Any(a => a is IgnoreExporting)) pp.IgnoreExporting = true;

            var enumType = attrs.OfType<IsValidEnumValue>().FirstOrDefault();
            if (enumType != null) pp.EnumType = enumType.EnumType;

            var emptyValue = attrs.OfType<HasEmptyValue>().FirstOrDefault();
            if (emptyValue != null) pp.HasEmptyValue = true;

            pp.Source = PropertySource.Reflection;

            var dispName = attrs.OfType<TranslatedDisplayName>().FirstOrDefault();
            if (dispName != null) pp.DisplayName = dispName.DisplayName;

            var descr = attrs.OfType<DescriptionAttribute>().FirstOrDefault();
            if (descr != null) pp.Description = descr.Description;

            var amrType = attrs.OfType<AmrType>().FirstOrDefault();
            if (amrType != null)
            {
                pp.AmrType = amrType.Definition;
                pp.amrTypeChecker = new AmrTypeChecker(amrType.Definition);
            }

            var defaultValue = attrs.OfType<DefaultValueAttribute>().FirstOrDefault();
            if (defaultValue != null) pp.DefaultValue = defaultValue.Value;

            var shortDisplay = attrs.OfType<TranslatedShortDisplayName>().FirstOrDefault();
            // ShortName and Category are stored already translated.
            if (shortDisplay != null) pp.ShortName = Translator.Tr(shortDisplay.ShortDisplayName);

            var category = attrs.OfType<TranslatedPropertyCategory>().FirstOrDefault();
            if (category != null) pp.Category = Translator.Tr(category.Title);

            var condition = attrs.OfType<StoppingConditionAttribute>().FirstOrDefault();
            if (condition != null) pp.StoppingCondition = condition.StoppingCondition;

            // A property without a setter, such as the computed OverallScore or Time, is marked
            // read-only.
            pp.Readonly = !prop.CanWrite;
            pp.Owner = parent;

            IgnoreInProperty ignoreInProperty = attrs
                        .OfType<ZENLEVIO.Controls.IgnoreInProperty>()
                        .FirstOrDefault();

            if (ignoreInProperty != null) pp.IgnoreInProperty = true;

            return pp;
        }

        /// <summary>
        /// Adds at most one error per property, since the checker stops at the first failed rule
        /// (type, min, max, step).
        /// </summary>
        public bool IsValid(List<string> errorList)
        {
            if (amrTypeChecker != null)
            {
                string err;
                if (!amrTypeChecker.IsValueValid(this.Value, out err))
                {
                    errorList.Add(err);
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Routes component-model queries for this type and its subclasses through
    /// BaseParameterDescriptionProvider, so property grids see the parameter list rather than the
    /// plain properties.
    /// </summary>
    [TypeDescriptionProvider(typeof(BaseParameterDescriptionProvider))]
    public abstract class BaseParameter
    {
        /// <summary>
        /// Properties added by subclasses at run time; GetParameterProperties appends them after
        /// the reflected ones.
        /// </summary>
        protected List<ParameterProperty> DynamicProperties = new List<ParameterProperty>();

        [IgnoreExporting]
        [Browsable(false)]
        public virtual Status Status { get; set; }
        [IgnoreExporting]
        [Browsable(false)]
        public virtual string Message { get; set; }
        [IgnoreExporting]
        [Browsable(false)]
        public float? Score { get; set; }
        [IgnoreExporting]
        [Browsable(false)]
        public float? RawTestSetScore { get; set; }
        /// <summary>
        /// Carries no IsParameter, so it never appears in the parameter list.
        /// </summary>
        public string CustomParameters { get; set; }

        /// <summary>
        /// Computed read-only parameter showing Score with two decimals in the current culture, or
        /// "-" when unset; 0.456 shows as "0.46".
        /// </summary>
        [IgnoreExporting]
        [IsParameter, TranslatedShortDisplayName("Score (All)"),
            Description("Training score for training set.")]
        public string OverallScore
        {
            get
            {
                if (!Score.HasValue) return "-";

                return Score.Value.ToString("F2");
            }
        }
        [IgnoreExporting]
        [IsParameter, Description("Training score for validation set."),
            TranslatedShortDisplayName("Score (Val.)")]
        public string TestSetScore
        {
            get
            {
                if (!RawTestSetScore.HasValue) return "-";

                return RawTestSetScore.Value.ToString("F2");
            }
        }

        [IgnoreExporting]
        [Browsable(false)]
        public DateTime? StartTime { get; set; }
        [IgnoreExporting]
        [Browsable(false)]
        public DateTime? EndTime { get; set; }
        [IgnoreExporting]
        [Browsable(false)]
        public string ModelPath { get; set; }
        [IgnoreExporting]
        [Browsable(false)]
        public string ReportFile { get; set; }

        /// <summary>
        /// Whole seconds between StartTime and EndTime from GetTimeInSeconds, or "-" when either is
        /// missing.
        /// </summary>
        [IsParameter, IgnoreExporting,
            Description("Training time in seconds."),
            TranslatedShortDisplayName("Time [s]")]
        public string Time
        {
            get
            {
                int? timeInSeconds = GetTimeInSeconds();
                return timeInSeconds?.ToString() ?? "-";
            }
        }

        /// <summary>
        /// Shows only the file-name part of ModelPath, or "-" when no path is set.
        /// </summary>
        [IsParameter, IgnoreExporting,
            Description("Saved model location."),
            TranslatedShortDisplayName("Model")]
        public string ModelName
        {
            get
            {
                if (string.IsNullOrEmpty(ModelPath)) return "-";
                return Path.GetFileName(ModelPath);
            }
        }

        public abstract void Assign(
            object dataToSet,
            BaseParameter parameter,
            int? maxIterations,
            int? maxTime,
            int? noImprove,
            float? validationScore);

        public abstract bool IsValid(ref string errorMessage, BaseParameter defaultValue);
        public abstract BaseParameter Clone();
        public abstract string SerializeToString();
        public abstract void DeserializeFromString(string data);

        /// <summary>
        /// Runs every IValueConstraint attribute of the named property on value and collects one
        /// message per failed constraint. A property that does not exist gives false with an empty
        /// error list.
        /// </summary>
        public static bool IsPropertyValid(Type type, string propertyName,
            object value, out List<string> errors)
        {
            errors = new List<string>();
            var prop = type.GetProperty(propertyName);
            if (prop == null) return false;
            var name = (prop as MemberInfo).Name;
            var validAttr = prop.GetCustomAttributes(true);
            bool isValid = true;
            // The constraints in this file cast value to int? or read it as a string, so value
            // should be a boxed int, a string or null for them.
            foreach (var v in validAttr.OfType<IValueConstraint>())
            {
                string err = "";
                if (!v.IsValid(value, name, ref err))
                {
                    errors.Add(name + ": " + err +
                        " " + Translator.Tr("(Current: {0})",
                        value.ToString()));
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Passes when value is null or at least min, so a value equal to min is accepted: 3 with
        /// min 3 passes, while 2 fails with "name &lt; 3".
        /// </summary>
        protected static bool AssertValueGreaterThan(int? value, int min, string name, ref string errorMessage)
        {
            if (value.HasValue && value.Value < min)
            {
                errorMessage = string.Format("{0} < {1}", name, min);
                return false;
            }
            return true;

        }

        /// <summary>
        /// factor must be non-zero, since % by zero throws. Null passes; 12 with factor 4 passes,
        /// 10 fails with "name % 4 != 0".
        /// </summary>
        protected bool AssertValueIsDividable(int? value, int factor, string name, ref string errorMessage)
        {
            if (value.HasValue)
            {
                if (value.Value % factor != 0)
                {
                    errorMessage = string.Format("{0} % {1} != 0", name, factor);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Inclusive range, with null passing; max is tested first, so only one message is set per
        /// call.
        /// </summary>
        protected bool AssertValueInRange(int? value, int min, int max, string name, ref string errorMessage)
        {
            if (value.HasValue)
            {
                if (value.Value > max)
                {
                    errorMessage = string.Format("{0} > {1}", name, max);
                    return false;
                }
                if (value.Value < min)
                {
                    errorMessage = string.Format("{0} < {1}", name, min);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Serializes this instance with the given serializer; any exception yields null instead of
        /// propagating, so callers must handle a null result.
        /// </summary>
        protected string SerializeToString(XmlSerializer serializer)
        {
            try
            {
                using (var stringWriter = new StringWriter())
                {
                    serializer.Serialize(stringWriter, this);
                    return stringWriter.ToString();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Clears the results of a previous run (times, files, scores, status, message) and leaves
        /// parameter values and CustomParameters untouched.
        /// </summary>
        internal void ResetStatistics()
        {
            StartTime = null;
            EndTime = null;
            ReportFile = null;
            ModelPath = null;
            Score = null;
            RawTestSetScore = null;
            Status = Status.None;
            Message = null;
        }

        /// <summary>
        /// Null unless both times are set; the int cast truncates, so 59.9 seconds gives 59, and an
        /// EndTime before StartTime gives a negative count.
        /// </summary>
        internal int? GetTimeInSeconds()
        {
            int timeInSeconds;
            if (!this.StartTime.HasValue || !this.EndTime.HasValue)
                return null;
            timeInSeconds = (int)(this.EndTime.Value - this.StartTime.Value).TotalSeconds;
            return timeInSeconds;
        }

        /// <summary>
        /// Base answer is no custom default for any name; subclasses override this and
        /// GetDefaultValue together.
        /// </summary>
        public virtual bool HasCustomDefaultValue(string name)
        {
            return false;
        }

        public virtual object GetDefaultValue(string columnName)
        {
            return null;
        }

        /// <summary>
        /// Rebuilds the list from reflection on every call, so values are current but each lookup
        /// scans all public properties. Reflected entries come first, so for a duplicated name the
        /// name lookups below find the reflected one.
        /// </summary>
        public List<ParameterProperty> GetParameterProperties()
        {
            var t = GetType();
            var list = new List<ParameterProperty>();
            foreach (var p in t.GetProperties())
            {
                var pp = ParameterProperty.ReadFromReflection(p, this);
                if (pp == null) continue;
                list.Add(pp);
            }

            list.AddRange(DynamicProperties);

            return list;
        }

        /// <summary>
        /// Returns null both when the name is unknown and when the stored value is null.
        /// </summary>
        internal object GetValue(string name)
        {
            var list = GetParameterProperties();
            var prop = list.FirstOrDefault(p => p.Name == name);
            if (prop == null) return null;
            return prop.Value;
        }

        /// <summary>
        /// An unknown name is ignored without error.
        /// </summary>
        public void SetValue(string name, object value)
        {
            var list = GetParameterProperties();
            var prop = list.FirstOrDefault(p => p.Name == name);
            if (prop == null) return;
            SetValue(prop, value);
        }

        /// <summary>
        /// For reflection-sourced properties the name must exist on this object's runtime type with
        /// a setter, as it is looked up and written directly.
        /// </summary>
        internal void SetValue(ParameterProperty property, object value)
        {
            if (property.Source == PropertySource.Reflection)
            {
                Type t = GetType();
                PropertyInfo p = t.GetProperty(property.Name);
                p.SetValue(this, value, null);
            }
            else
            {
                Type t = property.Owner.GetType();
                PropertyInfo p = t.GetProperty(property.Name);
                // Failures while writing to the owner are swallowed and leave property.Value
                // unchanged; on success Value is read back so it holds what the setter actually
                // stored.
                try
                {
                    p.SetValue(property.Owner, value);
                    property.Value = p.GetValue(property.Owner);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// First throws when no parameter has this name, unlike GetParameter, which returns null.
        /// </summary>
        internal Type GetParameterType(string name)
        {
            return GetParameterProperties().Where(p => p.Name == name).First().Type;
        }
        public ParameterProperty GetParameter(string name)
        {
            return GetParameterProperties().Where(p => p.Name == name).FirstOrDefault();
        }
    }

    public class BaseParameterTypeDescriptor : CustomTypeDescriptor
    {
        /// <summary>
        /// Static, so one list serves every instance and subclass; the last InitFields call decides
        /// what GetProperties returns.
        /// </summary>
        private static List<PropertyDescriptor> descriptors
            = new List<PropertyDescriptor>();
        /// <summary>
        /// Clears and refills the shared list from pn's current parameters, one descriptor per
        /// entry with its name, type and read-only flag. It must run before a property grid asks
        /// for properties, or the grid sees an empty or stale set.
        /// </summary>
        public static void InitFields(BaseParameter pn)
        {
            descriptors.Clear();
            var props = pn.GetParameterProperties();
            foreach (var prop in props)
            {
                var c = new CustomPropertyDescriptor(prop.Name,
                    prop.Type, prop.Readonly);
                descriptors.Add(c);
            }
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return new PropertyDescriptorCollection(
                descriptors.ToArray()
                );
        }
        /// <summary>
        /// Attribute filters are ignored and the full list is returned.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        public override AttributeCollection GetAttributes()
        {
            return base.GetAttributes();
        }
    }

    /// <summary>
    /// Exposes one parameter by name; reads and writes go through BaseParameter.GetValue and
    /// SetValue, so each access rebuilds the parameter list.
    /// </summary>
    public class CustomPropertyDescriptor : PropertyDescriptor
    {
        private readonly Type type;
        private readonly bool isReadonly;

        public CustomPropertyDescriptor(string name, Type type, bool isReadonly) : base(name, null)
        {
            this.type = type;
            this.isReadonly = isReadonly;
        }

        /// <summary>
        /// A component that is not a BaseParameter yields null.
        /// </summary>
        public override object GetValue(object component)
        {
            var a = component as BaseParameter;
            if (a == null) return null;

            return a.GetValue(this.Name);
        }

        public override bool IsReadOnly
        {
            get
            {
                return isReadonly;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// The != compares object references, so separately boxed equal values count as different
        /// and the write and ValueChanged event still happen.
        /// </summary>
        public override void SetValue(object component, object newValue)
        {
            var a = component as BaseParameter;
            if (a == null) return;
            object oldValue = a.GetValue(this.Name);
            if (newValue != oldValue)
            {
                a.SetValue(Name, newValue);
                OnValueChanged(component, new PropertyChangedEventArgs(base.Name));
            }
        }

        /// <summary>
        /// Reset is not supported and values are never marked for designer serialization.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(BaseParameter); }
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }
    }

    /// <summary>
    /// Hands out one BaseParameterTypeDescriptor per provider instance, whatever type or instance
    /// is asked about.
    /// </summary>
    public class BaseParameterDescriptionProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// The parameterless constructor takes the provider registered for BaseProperty as parent.
        /// </summary>
        public BaseParameterDescriptionProvider()
            : this(TypeDescriptor.GetProvider(typeof(BaseProperty)))
        {

        }

        public BaseParameterDescriptionProvider(TypeDescriptionProvider parent)
            : base(parent)
        {

        }

        private ICustomTypeDescriptor descriptor = null;

        /// <summary>
        /// Created on first request and reused afterwards; objectType and instance are not used.
        /// </summary>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            if (descriptor == null) descriptor = new BaseParameterTypeDescriptor();
            return descriptor;
        }
    }

    /// <summary>
    /// Constraint requiring an int value to be a multiple of Divider, with null passing; a Divider
    /// of 0 makes % throw.
    /// </summary>
    public class IsDividable : Attribute, IValueConstraint
    {
        public int Divider { get; }

        public IsDividable(int divider)
        {
            this.Divider = divider;
        }

        protected bool AssertValueIsDividable(int? value, string name, ref string errorMessage)
        {
            if (value.HasValue)
            {
                if (value.Value % (Divider) != 0)
                {
                    errorMessage = Translator.Tr("Value of '{0}' should be dividable by {1}.",
                        name, Divider);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The cast needs a boxed int or null; other boxed numeric types throw
        /// InvalidCastException.
        /// </summary>
        public bool IsValid(object value, string name, ref string errorMessage)
        {
            int? x = (int?)value;
            if (!AssertValueIsDividable(x, name, ref errorMessage)) return false;
            return true;
        }
    }

    /// <summary>
    /// Constraint requiring an int value of at least MinValue; equal values and null pass.
    /// </summary>
    public class IsGreaterOrEqual : Attribute, IValueConstraint
    {
        public int MinValue { get; }
        public IsGreaterOrEqual(int minValue)
        {
            MinValue = minValue;
        }

        protected bool AssertValueGreaterThan(int? value, string name, ref string errorMessage)
        {
            if (value.HasValue && value.Value < MinValue)
            {
                errorMessage = Translator.Tr("Value of '{0}' should be greater or equal to {1}.",
                    name, MinValue);
                return false;
            }
            return true;

        }

        public bool IsValid(object value, string name, ref string errorMessage)
        {
            int? x = (int?)value;
            if (!AssertValueGreaterThan(x, name, ref errorMessage)) return false;
            return true;

        }
    }

    /// <summary>
    /// Inclusive range constraint; max is tested before min, so one message at most is produced.
    /// </summary>
    public class InRange : Attribute, IValueConstraint
    {
        public int MinValue { get; }
        public int MaxValue { get; }

        public InRange(int minValue, int maxValue)
        {
            this.MinValue = minValue;
            MaxValue = maxValue;
        }

        protected bool AssertValueInRange(int? value, string name, ref string errorMessage)
        {
            if (value.HasValue)
            {
                if (value.Value > MaxValue)
                {
                    errorMessage = Translator.Tr("Value of '{0}' should be smaller or equal to {1}.",
                        name, MaxValue);
                    return false;
                }
                if (value.Value < MinValue)
                {
                    errorMessage = Translator.Tr("Value of '{0}' should be greater or equal to {1}.",
                        name, MinValue);
                    return false;
                }
            }
            return true;
        }

        public bool IsValid(object value, string name, ref string errorMessage)
        {
            int? x = (int?)value;
            if (!AssertValueInRange(x, name, ref errorMessage)) return false;
            return true;

        }
    }

    /// <summary>
    /// Checks that a string names a defined member of EnumType; null and empty strings pass, and
    /// non-string values pass because as gives null.
    /// </summary>
    public class IsValidEnumValue : Attribute, IValueConstraint
    {

        public Type EnumType { get; }
        public IsValidEnumValue(Type type)
        {
            this.EnumType = type;
        }

        public bool IsValid(object value, string name, ref string errorMessage)
        {
            string v = value as string;
            if (v == null) return true;
            if (string.IsNullOrEmpty(v)) return true;
            try
            {
                // Enum.Parse is case-sensitive here and also accepts numeric text, so "7" parses
                // even when no member has that value, and IsDefined then rejects it. Parse
                // failures such as an unknown name reach the catch and get the same message.
                var x = Enum.Parse(EnumType, v);
                bool valid = Enum.IsDefined(EnumType, x);
                if (!valid)
                {
                    errorMessage = Translator.Tr("Invalid value '{0}' for filed '{1}'",
                    value, name);
                    return false;
                }
                return true;
            }
            catch
            {
                errorMessage = Translator.Tr("Invalid value '{0}' for filed '{1}'",
                    value, name);
                return false;
            }
        }
    }

    /// <summary>
    /// Marks a property for inclusion in the parameter list built by ReadFromReflection.
    /// </summary>
    public class IsParameter : Attribute
    {
        public IsParameter()
        {
        }
    }

    /// <summary>
    /// Sets ParameterProperty.HasEmptyValue when present on a parameter property.
    /// </summary>
    public class HasEmptyValue : Attribute
    {
        public HasEmptyValue()
        {
        }
    }
}
