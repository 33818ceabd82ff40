/*
 * Fills the properties of a derived options class from command-line arguments and, optionally, a
 * configuration file, using reflection over NamedOption and PositionOption attributes. The
 * constructor checks the declared option names, reads the configuration file named by a config
 * argument, then reads the command line, applies defaults to named options that were not given,
 * and raises ArgumentException for any required option still missing. Because the command line is
 * read after the file, its scalar values replace file values while array, dictionary and pair
 * values are added to them. SetOption turns raw text into typed values for every source. Usage
 * text and ToString are built from the same attributes, and ToString writes values in the format
 * LoadFromConfiguration reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace TallaRo.CommandLine
{
    /// <summary>
    /// Derived classes declare option properties with the attributes and must offer a public
    /// constructor taking only a string[] for TryCreate to find.
    /// </summary>
    public abstract class CmdOptions
    {
        /// <summary>
        /// Help is also set by the constructor's early scan of the raw arguments, which returns
        /// before any other parsing; the "?" shortcut is accepted because ShortOptionName allows a
        /// leading '?'.
        /// </summary>
        [NamedOption("help", "Displays this help", ShortcutName = "?")]
        public bool Help { get; protected set; }

        /// <summary>
        /// Because LoadFileToString is set, giving this option on the command line stores the
        /// file's text, not its path; the path is kept in ConfigurationFilePath.
        /// GetOptionProperties drops this option unless the class enables file configuration.
        /// </summary>
        [NamedOption("config", "cfg", "Configuration file with application parameters", HasPathValue = true, PathMustExist = true, LoadFileToString = true)]
        public string Configuration { get; protected set; }

        /// <summary>
        /// Set only when file configuration is enabled and a config token has a following argument.
        /// </summary>
        public string ConfigurationFilePath { get; }

        /// <summary>
        /// Hidden keeps this option out of the usage text and out of ToString output.
        /// </summary>
        [NamedOption("print-option-values", "Prints defined option values", Hidden = true)]
        public bool PrintValues { get; protected set; }

        /// <summary>
        /// Splits string[] values. ';' is also what LoadFromConfiguration uses to join continuation
        /// lines and what FormatValue uses to join arrays, so a value spread over several file
        /// lines becomes several array elements.
        /// </summary>
        private static readonly char[] separators = new[] { ';', ',', '\n' };

        /// <summary>
        /// Matches one configuration line: the first word is the option name and the rest of the
        /// line is the value. For example, "output   C:\out" gives name "output" and value
        /// "C:\out".
        /// </summary>
        private static readonly Regex ConfigurationFileOptionRegex = new Regex(@"^\s*(?<name>[\w\d-]+)(\s+(?<value>.+))?", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Matches %NAME% references, which LoadFromConfiguration replaces with environment
        /// variable values.
        /// </summary>
        private static readonly Regex EnvironmentVariableRegex = new Regex(@"%(?<variable>[\w\d]+)%", RegexOptions.Compiled);

        /// <summary>
        /// Parses a "key=value" or key="value" entry for dictionary and pair options. 'x="a b"'
        /// gives name x and value a b. A bare "flag" gives name flag and an empty value, because an
        /// unmatched group's Value is the empty string.
        /// </summary>
        private static readonly Regex DictionaryParameterRegex = new Regex(@"(?<name>[^=]+)(=""?(?<value>[^""]+)""?)?", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// A long name must start with a letter, digit or underscore (\w covers all three). Later
        /// characters may also be '-'.
        /// </summary>
        private const string LongOptionName = @"[\w\d][-_\w\d]*";

        /// <summary>
        /// Same as the long name rule, except that a short name may also start with '?'.
        /// </summary>
        private const string ShortOptionName = @"[\w\d?][-_\w\d]*";

        /// <summary>
        /// Used to exclude the config option from serialization and from option lists when file
        /// configuration is off.
        /// </summary>
        private const string ConfigurationOptionName = @"config";

        private const string ConfigurationOptionShortName = @"cfg";

        /// <summary>
        /// When true, leading tokens fill positional options before named options are read. When
        /// false, named options come first, an optional "--" ends them, and the remaining tokens go
        /// to positional options.
        /// </summary>
        private readonly bool PositionalOptionsFirst;

        /// <summary>
        /// Printed as the first line of the help text.
        /// </summary>
        private string introduction;

        /// <summary>
        /// Recomputed by reflection on every access and includes non-public properties.
        /// </summary>
        protected IEnumerable<PropertyInfo> NamedOptionProperties => GetOptionProperties<NamedOptionAttribute>(GetType());

        /// <summary>
        /// Sorted by Order. This order decides which positional property takes which argument
        /// token.
        /// </summary>
        protected IEnumerable<PropertyInfo> PositionOptionProperties => GetOptionProperties<PositionOptionAttribute>(GetType()).OrderBy(p => p.GetCustomAttribute<PositionOptionAttribute>().Order);

        /// <summary>
        /// Leaves every property unset and parses nothing. It allows instances to be built without
        /// arguments, for example to fill them later with the public LoadFromConfiguration.
        /// </summary>
        protected CmdOptions() { }

        /// <summary>
        /// The order of the steps matters: the configuration file first, then the command line,
        /// then defaults, then the required check, then optional printing. Defaults depend on
        /// definedOptions, and the required check depends on each loader removing the options it
        /// set from missingRequiredOptions.
        /// </summary>
        public CmdOptions(string[] args, string introduction, bool positionalFirst = true)
        {
            this.PositionalOptionsFirst = positionalFirst;
            // A null or empty introduction falls back to a greeting with the entry assembly's
            // name.
            if (string.IsNullOrEmpty(introduction))
            {
                this.introduction = $"Welcome to {(Assembly.GetEntryAssembly()?.GetName().Name) ?? "the application"}";
            }
            else
            {
                this.introduction = introduction;
            }

            // Tokens are compared case-insensitively as whole tokens, so "--HELP" matches but
            // "--help=x" does not. The constructor then returns before validation, defaults and
            // the required check, so a help request never fails on missing options.
            if (args.Select(a => a.ToLowerInvariant()).Intersect(new[] { "--help", "-help", "/help", "/?", "-?" }).Any())
            {
                Help = true;
                return;
            }

            // Attribute names are checked on every construction, so a badly declared name fails
            // even if that option is never used.
            var longOptionNameRegex = new Regex($"^{LongOptionName}$", RegexOptions.Compiled);
            var shortOptionNameRegex = new Regex($"^{ShortOptionName}$", RegexOptions.Compiled);
            foreach (var namedOptionProperty in NamedOptionProperties)
            {
                var namedOptionAttribute = namedOptionProperty.GetCustomAttribute<NamedOptionAttribute>();
                if (!longOptionNameRegex.Match(namedOptionAttribute.Name).Success)
                {
                    throw new ArgumentException($"Long parameter name '{namedOptionAttribute.Name}' does not match '{LongOptionName}'");
                }

                if (!string.IsNullOrEmpty(namedOptionAttribute.ShortcutName))
                {
                    if (!shortOptionNameRegex.Match(namedOptionAttribute.ShortcutName).Success)
                    {
                        throw new ArgumentException($"Short parameter name '{namedOptionAttribute.ShortcutName}' does not match '{ShortOptionName}'");
                    }
                }
            }

            // Starts with every required positional and named option. The loaders remove each
            // option they set, so whatever is left after loading was never supplied.
            var missingRequiredOptions = PositionOptionProperties.Concat(NamedOptionProperties).Select(p => p.GetCustomAttribute<BaseOptionAttribute>()).Where(a => a.Required).ToList();
            // Records named options that received a value, so defaults are not applied over them.
            // The configuration loader replaces this list, and the command-line loader appends to
            // it.
            var definedOptions = new List<NamedOptionAttribute>();

            if (SupportsConfigurationFile(this.GetType()))
            {
                // Accepts "-config", "--config", "/config" and "-cfg" as whole tokens, but not
                // "--cfg" or "/cfg".
                var configOption = new Regex(@"^(((-?-|/)config)|(-cfg))$", RegexOptions.Compiled);
                // FindIndex returns -1 when no token matches, so the +1 makes that 0. For ["-cfg",
                // "a.txt"] the index is 0 and configIndex is 1, pointing at the path. The bounds
                // check skips a config token that is the last argument.
                var configIndex = args.Select(p => p).ToList().FindIndex(option => configOption.IsMatch(option)) + 1;
                if (configIndex > 0 && configIndex < args.Length)
                {
                    // The config token and its path stay in args, so the later command-line pass
                    // sees them again as the Configuration option.
                    ConfigurationFilePath = args[configIndex];
                    if (!File.Exists(ConfigurationFilePath))
                    {
                        throw new FileNotFoundException("Configuration file not found", ConfigurationFilePath);
                    }

                    using (var reader = new StreamReader(ConfigurationFilePath))
                    {
                        // Relative paths inside the file resolve against the file's own directory.
                        // For a bare "a.txt" the directory is empty, so they resolve against the
                        // current directory.
                        LoadFromConfiguration(reader, missingRequiredOptions, Path.GetDirectoryName(args[configIndex]), out definedOptions);
                    }
                }
            }

            // This runs after the file is loaded. For scalars the later value wins, string[]
            // values are appended, and dictionary entries are merged.
            LoadFromCommandLine(args.ToList(), missingRequiredOptions, definedOptions);

            foreach (var propertyInfo in NamedOptionProperties)
            {
                var attr = propertyInfo.GetCustomAttributes(typeof(NamedOptionAttribute), false).OfType<NamedOptionAttribute>().First();
                // Defaults fill only named options not listed in definedOptions. Positional
                // options never get defaults here.
                if (attr.DefaultValue != null && !definedOptions.Contains(attr))
                {
                    // A default the property type accepts is stored as is. A string default goes
                    // through SetOption with an empty root, so a relative path default resolves
                    // against the current directory. A default of any other non-assignable type is
                    // not applied.
                    if (propertyInfo.PropertyType.IsAssignableFrom(attr.DefaultValue.GetType()))
                    {
                        propertyInfo.SetValue(this, attr.DefaultValue);
                    }
                    else if (attr.DefaultValue.GetType() == typeof(string))
                    {
                        SetOption(propertyInfo, attr, (string)attr.DefaultValue, string.Empty);
                    }
                }
            }

            // Each missing option's name goes on its own line under the heading.
            if (missingRequiredOptions.Count > 0)
            {
                var builder = new StringBuilder("Missing required parameter(s): ");
                foreach (var attr in missingRequiredOptions)
                {
                    builder.AppendLine();
                    builder.Append("  - " + attr.Name);
                }

                throw new ArgumentException(builder.ToString());
            }

            // Printing happens only after every value is final, including defaults.
            if (PrintValues)
            {
                PrintOptionValues();
            }
        }

        /// <summary>
        /// Returns null both after a help request (printing help when printInfo is set) and after
        /// any failure, whose message alone is written to standard error. Callers should treat null
        /// as a reason to stop.
        /// </summary>
        public static OptionsType TryCreate<OptionsType>(string[] args, bool printInfo = true)
            where OptionsType : CmdOptions
        {
            try
            {
                // GetConstructor finds only a public instance constructor whose single parameter
                // is string[].
                var constructor = typeof(OptionsType).GetConstructor(new[] { typeof(string[]) });
                if (constructor == null)
                {
                    throw new NotImplementedException("Your options class does not implement the required public constructor taking the string array (string[]).");
                }

                OptionsType cmdOptions = default(OptionsType);

                try
                {
                    cmdOptions = constructor.Invoke(new object[] { args }) as OptionsType;
                }
                catch (TargetInvocationException ex)
                {
                    // Reflection wraps constructor exceptions in TargetInvocationException. This
                    // loop walks the inner exceptions until it reaches an ArgumentException or the
                    // innermost one, so the message written below is the parser's own and not the
                    // wrapper's.
                    Exception innerException = ex;
                    while (innerException.InnerException != null && !(innerException is ArgumentException))
                    {
                        innerException = innerException.InnerException;
                    }

                    throw innerException;
                }

                // A help request produces an instance with only Help set, which is never returned
                // to the caller.
                if (!(cmdOptions is null) && cmdOptions.Help)
                {
                    if (printInfo)
                    {
                        cmdOptions.PrintHelp();
                    }

                    return default(OptionsType);
                }

                return cmdOptions;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }

            return default(OptionsType);
        }

        /// <summary>
        /// Converts one raw text value to the property's type and stores it. It is used for
        /// command-line, configuration-file and default values. pathRoot is the base for relative
        /// paths. Path options and types with a Parse method use the resolved path in resultValue;
        /// the other types parse the raw value.
        /// </summary>
        private void SetOption(PropertyInfo optionProperty, BaseOptionAttribute optionAttribute, string value, string pathRoot)
        {
            object resultValue = null;

            // Only non-array properties are resolved here. string[] paths are resolved element by
            // element further down.
            if (optionAttribute.HasPathValue && !optionProperty.PropertyType.IsArray && !optionProperty.PropertyType.Equals(typeof(string[])))
            {
                // With root "C:\cfg" and value "data\in.txt" the result is "C:\cfg\data\in.txt".
                // Blank and rooted values are kept as they are.
                if (!string.IsNullOrWhiteSpace(value) && !Path.IsPathRooted(value))
                {
                    resultValue = Path.GetFullPath(Path.Combine(pathRoot, value));
                }
                else
                {
                    resultValue = value;
                }

                var path = resultValue?.ToString();
                // A path may name a file or a directory. AllowWildcards turns off the existence
                // check so that patterns are allowed.
                if (!optionAttribute.AllowWildcards && optionAttribute.PathMustExist && !File.Exists(path) && !Directory.Exists(path))
                {
                    throw new ArgumentException($"Path '{path}' does not exist.");
                }

                // The path is replaced by the file's contents. When no file exists at the path,
                // the result becomes null, and the string branch below then falls back to the raw
                // value.
                if (optionAttribute.LoadFileToString)
                {
                    if (File.Exists(path))
                    {
                        using (var reader = new StreamReader(path))
                        {
                            resultValue = reader.ReadToEnd();
                        }
                    }
                    else
                    {
                        resultValue = null;
                    }
                }
            }

            // An empty value means the flag is present and sets true. Otherwise only text that
            // bool.TryParse accepts is allowed, so "--verbose=false" sets false.
            if (optionProperty.PropertyType.Equals(typeof(bool)) || optionProperty.PropertyType.Equals(typeof(bool?)))
            {
                resultValue = true;
                if (!string.IsNullOrEmpty(value))
                {
                    bool boolValue;
                    if (bool.TryParse(value, out boolValue))
                    {
                        resultValue = boolValue;
                    }
                    else
                    {
                        throw new FormatException($"'{value}' is not a valid boolean value for option '{optionAttribute.Name}'");
                    }
                }
            }
            else if (optionProperty.PropertyType.Equals(typeof(string)))
            {
                // This keeps a resolved path or loaded file text when one was computed above.
                resultValue = resultValue ?? value;
            }
            else if (optionProperty.PropertyType.Equals(typeof(string[])))
            {
                if (optionAttribute.HasPathValue)
                {
                    // Only the directory part goes through GetFullPath, and the file name, which
                    // may be a pattern, is appended unchanged. With root "C:\cfg", "logs\*.log"
                    // becomes "C:\cfg\logs\*.log".
                    resultValue = value.Split(separators)
                        .Select(path =>
                        {
                            if (Path.IsPathRooted(path))
                            {
                                return path;
                            }

                            return Path.Combine(Path.GetFullPath(Path.Combine(pathRoot, Path.GetDirectoryName(path))), Path.GetFileName(path));
                        })
                        .ToArray();
                }
                else
                {
                    // Empty entries are kept, so "a;;b" gives three elements. "a,b;c" gives ["a",
                    // "b", "c"].
                    resultValue = value.Split(separators);
                }

                // New elements are added after the current ones, so repeated options and file
                // values followed by command-line values accumulate. A file value "a;b" followed
                // by a command-line value "c" gives [a, b, c].
                if (optionProperty.GetGetMethod(true) != null)
                {
                    var currentValue = optionProperty.GetValue(this) as string[];
                    if (!(currentValue is null))
                    {
                        resultValue = currentValue.Concat(resultValue as string[]).ToArray();
                    }
                }
            }
            else if (optionProperty.PropertyType.Equals(typeof(int)) || optionProperty.PropertyType.Equals(typeof(int?)))
            {
                int intValue = 0;
                // An empty value fails parsing, so a nullable int option also needs a number.
                if (int.TryParse(value, out intValue))
                {
                    resultValue = intValue;
                }
                else
                {
                    throw new ArgumentException($"'{value}' is not a valid integer value for option '{optionAttribute.Name}'");
                }
            }
            else if (optionProperty.PropertyType.Equals(typeof(float)) || optionProperty.PropertyType.Equals(typeof(float?)))
            {
                float floatValue = 0;
                if (float.TryParse(value, out floatValue))
                {
                    resultValue = floatValue;
                }
                else
                {
                    throw new ArgumentException($"'{value}' is not a valid float value for option '{optionAttribute.Name}'");
                }
            }
            else if (optionProperty.PropertyType.IsEnum || ((optionProperty.PropertyType.IsGenericType && optionProperty.PropertyType.GetGenericArguments().Length == 1) && optionProperty.PropertyType.GetGenericArguments()[0].IsEnum))
            {
                var enumType = optionProperty.PropertyType.IsEnum ? optionProperty.PropertyType : optionProperty.PropertyType.GetGenericArguments()[0];

                // Commas are allowed only for [Flags] enums, where they combine several names.
                if (enumType.GetCustomAttribute<FlagsAttribute>() == null && value.Contains(","))
                {
                    throw new ArgumentException($"'{value}' is not valid value for option '{optionAttribute.Name}'. This property is not a bit field type and only single values are allowed.");
                }

                var possibleValues = Enum.GetNames(enumType).Aggregate((s1, s2) => s1 + ", " + s2);
                // Each comma-separated name is checked case-insensitively against the enum's
                // names, so numeric values are rejected. Enum.Parse then combines names, so "read,
                // write" gives Read | Write.
                foreach (var item in value.Split(new[] { ',' }).Where(n => !string.IsNullOrWhiteSpace(n)).Select(n => n.Trim()))
                {
                    if (Enum.GetNames(enumType).Select(n => n.ToLowerInvariant()).ToList().IndexOf(item.ToLowerInvariant()) == -1)
                    {
                        throw new ArgumentException($"'{item}' is not a valid value for option '{optionAttribute.Name}'. Allowed values are '{possibleValues}'");
                    }
                }

                resultValue = Enum.Parse(enumType, value, true);
            }
            else if (optionProperty.PropertyType.Equals(typeof(Dictionary<string, string>)))
            {
                // Each occurrence adds one key to the existing dictionary or replaces it.
                // "--param:a=1 --param:b=2" gives two entries, and for a repeated key the last
                // value wins.
                var currentValue = optionProperty.GetValue(this) as Dictionary<string, string>;
                if (currentValue == null)
                {
                    currentValue = new Dictionary<string, string>();
                }

                // The pattern is not anchored. It fails only on text made up entirely of '='
                // characters, including empty text.
                var match = DictionaryParameterRegex.Match(value);
                if (match.Success)
                {
                    currentValue[match.Groups["name"].Value] = match.Groups["value"].Value;
                }
                else
                {
                    throw new ArgumentException($"Cannot extract custom parameter from argument '{value}'.");
                }

                resultValue = currentValue;
            }
            else if (optionProperty.PropertyType.Equals(typeof(KeyValuePair<string, string>[])))
            {
                // Unlike the dictionary, this keeps order and duplicate names, because each
                // occurrence adds a new pair to a copy of the current array.
                var currentValue = optionProperty.GetValue(this) as KeyValuePair<string, string>[];
                var newValue = new List<KeyValuePair<string, string>>();
                if (currentValue != null)
                {
                    newValue.AddRange(currentValue);
                }

                var match = DictionaryParameterRegex.Match(value);
                if (match.Success)
                {
                    newValue.Add(new KeyValuePair<string, string>(match.Groups["name"].Value, match.Groups["value"].Value));
                }
                else
                {
                    throw new ArgumentException($"Cannot extract custom parameter from argument '{value}'.");
                }

                resultValue = newValue.ToArray();
            }
            else
            {   // look for static Parse function that returns value of the property type
                // Any other type needs a public static Parse(string) that returns exactly the
                // property type. Path options pass their resolved path to it.
                var parseMethod = optionProperty.PropertyType.GetMethod("Parse", BindingFlags.Static | BindingFlags.Public, null, new[] { typeof(string) }, null);
                if (parseMethod != null && parseMethod.ReturnType.Equals(optionProperty.PropertyType))
                {
                    try
                    {
                        resultValue = parseMethod.Invoke(null, new[] { resultValue ?? value });
                    }
                    catch (Exception ex)
                    {
                        // The inner exception from the invoked Parse is kept as the cause, so its
                        // message is not hidden by the reflection wrapper.
                        ex = ex.InnerException ?? ex;
                        throw new ArgumentException($"Invalid format for '{optionAttribute.Name}' option.", ex);
                    }
                }
                else
                {
                    throw new NotSupportedException($"'{optionProperty.PropertyType}' is not supported for option types.");
                }
            }

            try
            {
                // Reflection can set protected or private setters, which is why option properties
                // can keep non-public setters.
                optionProperty.SetValue(this, resultValue);
            }
            catch (Exception ex)
            {
                ex = ex.InnerException ?? ex;
                // Positional errors report the raw argument, and named errors report the converted
                // value.
                if (optionAttribute is PositionOptionAttribute)
                {
                    throw new ArgumentException($"Invalid value '{value}' for position argument '{optionAttribute.Name}'.", ex);
                }
                else
                {
                    throw new ArgumentException($"Invalid value '{resultValue}' for option '{optionAttribute.Name}'.", ex);
                }
            }
        }

        /// <summary>
        /// Each positional property, in Order, takes the front token whatever it looks like, and
        /// relative paths resolve against the current directory. It stops early when the tokens run
        /// out, leaving later positional options unset.
        /// </summary>
        private void LoadFromCommandLinePositional(List<string> arguments, List<BaseOptionAttribute> missingRequiredOptions, List<NamedOptionAttribute> loadedOptions)
        {
            foreach (var propertyInfo in PositionOptionProperties)
            {
                if (arguments.Count == 0)
                {
                    return;
                }

                var positionalAttribute = propertyInfo.GetCustomAttribute<PositionOptionAttribute>();
                SetOption(propertyInfo, positionalAttribute, arguments[0], Directory.GetCurrentDirectory());
                arguments.RemoveAt(0);

                missingRequiredOptions.Remove(positionalAttribute);
            }
        }

        /// <summary>
        /// Unmatched groups never compare equal. A null value in vals, such as a missing shortcut,
        /// matches nothing.
        /// </summary>
        private static bool IsGroupEqualToAny(Group capt, params string[] vals)
        {
            return capt.Success && vals.Any(val => string.Compare(capt.Value, val, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Consumes leading option tokens and stops at the first token that does not look like an
        /// option, leaving the rest for the positional pass or the leftover error.
        /// </summary>
        private void LoadFromCommandLineNamed(List<string> arguments, List<BaseOptionAttribute> missingRequiredOptions, List<NamedOptionAttribute> loadedOptions)
        {
            // "-x" and "/x" fill sname, and "--name" fills name, since "--" cannot start an sname.
            // Text after '=' or ':' is an inline value, so "--out=f.txt" gives name out and value
            // f.txt, and "-o:5" gives sname o and value 5.
            var regex = new Regex(@"^(?:(?:(?<marker>-|/)(?<sname>[\w\d][-_\w\d]*))|(?:(?<marker>--|/)(?<name>[\w\d][-_\w\d]*)))(?:[=:](?<value>.+))?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            while (arguments.Count > 0)
            {
                // With named options first, "--" is consumed and ends named parsing, so later
                // tokens that look like options can still go to positional properties.
                if (!PositionalOptionsFirst && arguments[0] == "--")
                {
                    arguments.RemoveAt(0);
                    return;
                }

                Match match = regex.Match(arguments[0]);
                if (!match.Success)
                {
                    break;
                }

                NamedOptionAttribute namedOption = null;
                PropertyInfo optionProperty = null;
                foreach (var propertyInfo in NamedOptionProperties)
                {
                    var attr = propertyInfo.GetCustomAttributes(typeof(NamedOptionAttribute), false).OfType<NamedOptionAttribute>().First();
                    // A "/" token matches either the long name or the shortcut.
                    if (match.Groups["marker"].Value == "/")
                    {
                        if (!IsGroupEqualToAny(match.Groups["name"], attr.Name, attr.ShortcutName) && !IsGroupEqualToAny(match.Groups["sname"], attr.Name, attr.ShortcutName))
                        {
                            continue;
                        }

                        namedOption = attr;
                        optionProperty = propertyInfo;
                        break;
                    }

                    // "--" tokens match only long names.
                    if (IsGroupEqualToAny(match.Groups["name"], attr.Name))
                    {
                        namedOption = attr;
                        optionProperty = propertyInfo;
                        break;
                    }

                    // Single-dash tokens match only shortcuts.
                    if (IsGroupEqualToAny(match.Groups["sname"], attr.ShortcutName))
                    {
                        namedOption = attr;
                        optionProperty = propertyInfo;
                        break;
                    }

                    // A single dash followed by a long name fails with a hint, unless an earlier
                    // property's shortcut has already matched that token.
                    if (IsGroupEqualToAny(match.Groups["sname"], attr.Name))
                    {
                        throw new ArgumentException($"Short argument matches long argument name, you should prepend argument with a dash '-' in '{arguments[0]}'");
                    }
                }

                if (namedOption == null)
                {
                    throw new ArgumentException($"Unrecognized argument '{arguments[0]}'");
                }

                // Inline values given as --name=value are taken from the same token.
                if (match.Groups["value"].Success)
                {
                    SetOption(optionProperty, namedOption, match.Groups["value"].Value, Directory.GetCurrentDirectory());
                    missingRequiredOptions.Remove(namedOption);
                    arguments.RemoveAt(0);
                    loadedOptions.Add(namedOption);
                }
                else if (optionProperty.PropertyType.Equals(typeof(bool)) || optionProperty.PropertyType.Equals(typeof(bool?)))
                {
                    // A flag without an inline value never takes the next token, so in "--flag
                    // false" the "false" token is left for the positional pass.
                    SetOption(optionProperty, namedOption, string.Empty, Directory.GetCurrentDirectory());
                    missingRequiredOptions.Remove(namedOption);
                    arguments.RemoveAt(0);
                    loadedOptions.Add(namedOption);
                }
                else if (arguments.Count > 1)
                {
                    // The next token is taken as the value as it is, even if it starts with a
                    // dash: in "--name -x" the value is "-x".
                    SetOption(optionProperty, namedOption, arguments[1], Directory.GetCurrentDirectory());
                    missingRequiredOptions.Remove(namedOption);
                    arguments.RemoveAt(0);
                    arguments.RemoveAt(0);
                    loadedOptions.Add(namedOption);
                }
                else
                {
                    // Reached when a non-flag option is the last token and has no inline value.
                    throw new ArgumentException($"Missing argument value for option '{arguments[0]}'");
                }
            }
        }

        /// <summary>
        /// Works on a copy so the caller's list is not changed. Any tokens neither pass consumed
        /// are reported together, joined with ", ".
        /// </summary>
        private void LoadFromCommandLine(List<string> cmdArguments, List<BaseOptionAttribute> missingRequiredOptions, List<NamedOptionAttribute> loadedOptions)
        {
            var arguments = new List<string>(cmdArguments);

            if (PositionalOptionsFirst)
            {
                LoadFromCommandLinePositional(arguments, missingRequiredOptions, loadedOptions);
            }

            LoadFromCommandLineNamed(arguments, missingRequiredOptions, loadedOptions);

            if (!PositionalOptionsFirst)
            {
                LoadFromCommandLinePositional(arguments, missingRequiredOptions, loadedOptions);
            }

            if (arguments.Count > 0)
            {
                throw new ArgumentException($"Unrecognized arguments '{arguments.Aggregate((s1, s2) => s1 + ", " + s2)}'");
            }
        }

        /// <summary>
        /// Applies configuration text with relative paths resolved against rootPath, following the
        /// same merge rules as SetOption. Required-option tracking and the list of loaded options
        /// are thrown away here.
        /// </summary>
        public void LoadFromConfiguration(string configuration, string rootPath)
        {
            using (var reader = new StringReader(configuration))
            {
                LoadFromConfiguration(reader, new List<BaseOptionAttribute>(), rootPath, out var loadedOptions);
            }
        }

        /// <summary>
        /// File format: a line whose first word equals a long option name, case-insensitively,
        /// starts that option, and the rest of the line is its value. Shortcut names are not
        /// recognized. A blank line or a line starting with ';' ends the current option. Any other
        /// line, including one whose first word is an unknown name, is trimmed and added to the
        /// current value after a ';'. For example, "input a.txt" followed by "  b.txt" gives the
        /// value "a.txt;b.txt".
        /// </summary>
        private void LoadFromConfiguration(TextReader reader, List<BaseOptionAttribute> missingRequiredOptions, string pathRoot, out List<NamedOptionAttribute> loadedOptions)
        {
            var lambdaLoadedOptions = new List<NamedOptionAttribute>();
            var optionValueBuilder = new StringBuilder();
            NamedOptionAttribute optionAttribute = null;
            PropertyInfo optionProperty = null;

            // Applies and records the buffered value only when an option is open, but always
            // resets the state. Text collected before the first known option is therefore
            // discarded.
            Action finishOption = () =>
            {
                if (optionProperty != null && optionAttribute != null)
                {
                    SetOption(optionProperty, optionAttribute, optionValueBuilder.ToString(), pathRoot);
                    missingRequiredOptions.Remove(optionAttribute);
                    lambdaLoadedOptions.Add(optionAttribute);
                }

                optionProperty = null;
                optionAttribute = null;
                optionValueBuilder.Clear();
            };

            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // Comment and blank checks run before variable substitution.
                if (line.TrimStart().StartsWith(";") || string.IsNullOrWhiteSpace(line))
                {
                    finishOption();
                    continue;
                }

                // An unset or empty variable leaves the %NAME% text unchanged.
                line = EnvironmentVariableRegex.Replace(line, (Match m) =>
                {
                    var variableName = m.Groups["variable"].Value;
                    var value = Environment.GetEnvironmentVariable(variableName);
                    if (string.IsNullOrEmpty(value))
                    {
                        return m.Value;
                    }

                    return value;
                });

                var optionMatch = ConfigurationFileOptionRegex.Match(line);
                var matchedProperty = optionMatch.Success
                    ? NamedOptionProperties.FirstOrDefault(p => p.GetCustomAttributes(typeof(NamedOptionAttribute), false).OfType<NamedOptionAttribute>().First().Name.Equals(optionMatch.Groups["name"].Value, StringComparison.InvariantCultureIgnoreCase))
                    : null;
                if (matchedProperty != null)
                {
                    // The previous option is applied before the new one starts. An option repeated
                    // in the file is therefore set twice, and array values accumulate.
                    finishOption();
                    // Only a line starting with a known option name starts a new option; any
                    // other line continues the current value.
                    optionProperty = matchedProperty;
                    optionAttribute = matchedProperty.GetCustomAttributes(typeof(NamedOptionAttribute), false).OfType<NamedOptionAttribute>().First();

                    if (optionAttribute != null && optionProperty != null)
                    {
                        // A name with no value adds nothing, which turns a bool option on when
                        // applied.
                        optionValueBuilder.AppendFormat("{0}{1}", optionValueBuilder.Length > 0 ? ";" : string.Empty, optionMatch.Groups["value"].Value);
                    }
                }
                else
                {
                    optionValueBuilder.AppendFormat("{0}{1}", optionValueBuilder.Length > 0 ? ";" : string.Empty, line.Trim());
                }
            }

            // Applies the last option, because the file can end without a blank line.
            finishOption();
            loadedOptions = lambdaLoadedOptions;
        }

        /// <summary>
        /// Matches by the exact, case-sensitive option name, including inherited attributes, and
        /// returns the first property found.
        /// </summary>
        private PropertyInfo GetOptionProperty(BaseOptionAttribute option)
        {
            return this.GetType()
                .GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(p => p.GetCustomAttributes<BaseOptionAttribute>(true).Any(a => a.Name.Equals(option.Name)));
        }

        /// <summary>
        /// Excludes hidden options, the config and help options, and unreadable properties. Path
        /// options are kept only when they are not loaded as file text and have a non-blank
        /// formatted value. Derived classes can narrow or widen this.
        /// </summary>
        protected virtual bool IsOptionSerializable(BaseOptionAttribute option)
        {
            return !option.Hidden &&
                !string.Equals(option.Name, ConfigurationOptionName) &&
                !string.Equals(option.Name, "help") &&
                GetOptionProperty(option).CanRead &&
                (!option.HasPathValue || (!option.LoadFileToString && !string.IsNullOrWhiteSpace(FormatValue(GetOptionProperty(option).GetValue(this)))));
        }

        /// <summary>
        /// Overwrites the file with ToString output, which LoadFromConfiguration can read back.
        /// </summary>
        public void SaveConfigurationFile(string path)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                writer.Write(ToString());
            }
        }

        /// <summary>
        /// Keeps only properties with exactly one attribute of type T, counted without inherited
        /// ones. The config option is dropped unless the type enables file configuration.
        /// </summary>
        private static IEnumerable<PropertyInfo> GetOptionProperties<T>(Type type)
            where T : BaseOptionAttribute
        {
            bool supportsConfigFile = SupportsConfigurationFile(type);
            return type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(p =>
                {
                    if (p.GetCustomAttributes(typeof(T), false).Length != 1)
                    {
                        return false;
                    }

                    var attr = p.GetCustomAttributes(typeof(T), false).OfType<T>().First();
                    return supportsConfigFile || !attr.Name.Equals(ConfigurationOptionName);
                });
        }

        /// <summary>
        /// Requires the FileConfigurableOptions attribute on the type itself with Value true. The
        /// attribute is not looked up on base classes, and without it the result is false.
        /// </summary>
        private static bool SupportsConfigurationFile(Type optionsType)
        {
            var customAttribute = optionsType.GetCustomAttributes(typeof(FileConfigurableOptionsAttribute), false).FirstOrDefault() as FileConfigurableOptionsAttribute;
            return customAttribute?.Value ?? false;
        }

        /// <summary>
        /// Prints usage for a type without creating an instance.
        /// </summary>
        public static void PrintUsage(Type optionsType, bool PositionalOptionsFirst = true)
        {
            var builder = new StringBuilder();
            PrintUsage(optionsType, builder, PositionalOptionsFirst);
            Console.WriteLine(builder.ToString());
        }

        private static void PrintUsage(Type optionsType, StringBuilder builder, bool PositionalOptionsFirst)
        {
            builder.AppendLine("Usage:");
            builder.Append($"{Assembly.GetEntryAssembly().GetName().Name} ");

            var maxOrder = GetOptionProperties<PositionOptionAttribute>(optionsType).Select(property => property.GetCustomAttribute<PositionOptionAttribute>().Order).DefaultIfEmpty(0).Max();
            var namedProperties = GetOptionProperties<NamedOptionAttribute>(optionsType).ToList();
            // Hidden options are left out. The sort key is built from each positional option's
            // Order and each named option's index in the named list, with offsets chosen by
            // PositionalOptionsFirst.
            var options = GetOptionProperties<BaseOptionAttribute>(optionsType)
                .Select(property => Tuple.Create(property, property.GetCustomAttributes(typeof(BaseOptionAttribute), false).OfType<BaseOptionAttribute>().First()))
                .Where(option => !option.Item2.Hidden)
                .OrderBy(option =>
                {
                    if (option.Item2 is PositionOptionAttribute)
                    {
                        return (option.Item2 as PositionOptionAttribute).Order + (PositionalOptionsFirst ? 0 : namedProperties.Count);
                    }
                    else
                    {
                        return namedProperties.IndexOf(option.Item1) + (PositionalOptionsFirst ? 1 : (maxOrder + 1));
                    }
                })
                .ToList();

            foreach (var option in options)
            {
                // Optional options are shown in brackets and named options as "--name". Enum
                // options list their lower-case names joined by '|'. Other non-bool options show
                // their placeholder or name.
                if (!option.Item2.Required)
                {
                    builder.Append("[");
                }

                if (option.Item2 is NamedOptionAttribute)
                {
                    builder.AppendFormat("--{0}", option.Item2.Name);
                }

                if (option.Item1.PropertyType.IsEnum || ((option.Item1.PropertyType.IsGenericType && option.Item1.PropertyType.GetGenericArguments().Length == 1) && option.Item1.PropertyType.GetGenericArguments()[0].IsEnum))
                {
                    var enumType = option.Item1.PropertyType.IsEnum ? option.Item1.PropertyType : option.Item1.PropertyType.GetGenericArguments()[0];
                    builder.Append(" {");
                    var idx = 0;
                    foreach (string enumElement in Enum.GetNames(enumType))
                    {
                        if (idx++ > 0)
                        {
                            builder.Append("|");
                        }

                        builder.Append(enumElement.ToLowerInvariant());
                    }

                    builder.Append("}");
                }
                else if (option.Item1.PropertyType.Equals(typeof(Dictionary<string, string>)) || option.Item1.PropertyType.Equals(typeof(KeyValuePair<string, string>[])))
                {
                    if (string.IsNullOrEmpty(option.Item2.ValuePlaceholder))
                    {
                        // Shown right after the option name because inline values may follow ':'.
                        // "--param:a=1" is parsed as name a with value 1.
                        builder.Append(":name[=value]");
                    }
                    else
                    {
                        builder.Append(" <" + option.Item2.ValuePlaceholder + ">");
                    }
                }
                else if (!option.Item1.PropertyType.Equals(typeof(bool)))
                {
                    builder.AppendFormat(" <{0}>", option.Item2.ValuePlaceholder ?? option.Item2.Name);
                }

                // A default value takes precedence over the default description.
                if (option.Item2.DefaultValue != null)
                {
                    builder.AppendFormat(" = {0}", ((option.Item2 as BaseOptionAttribute).DefaultValue).ToString());
                }
                else if (!string.IsNullOrEmpty(option.Item2.DefaultValueDescription))
                {
                    builder.AppendFormat(" = {0}", option.Item2.DefaultValueDescription);
                }

                if (!option.Item2.Required)
                {
                    builder.Append("] ");
                }
                else
                {
                    builder.Append(" ");
                }
            }

            // Each option's line is followed by its description on a tab-indented line and a blank
            // line.
            builder.AppendFormat("{0}{0}Options:{0}", Environment.NewLine);
            foreach (var option in options)
            {
                if (option.Item2 is PositionOptionAttribute)
                {
                    builder.AppendFormat("  <{0}>{2}\t\t{1}{2}{2}", option.Item2.Name, option.Item2.Description, Environment.NewLine);
                }
                else if (option.Item2 is NamedOptionAttribute && !string.IsNullOrEmpty((option.Item2 as NamedOptionAttribute).ShortcutName))
                {
                    builder.AppendFormat("  --{0}, -{1}{3}\t\t{2}{3}{3}", option.Item2.Name, (option.Item2 as NamedOptionAttribute).ShortcutName, option.Item2.Description, Environment.NewLine);
                }
                else
                {
                    builder.AppendFormat("  --{0}{2}\t\t{1}{2}{2}", option.Item2.Name, option.Item2.Description, Environment.NewLine);
                }
            }
        }

        public void PrintHelp()
        {
            Console.WriteLine(PrepareHelp().ToString());
        }

        public string PrintHelpToString()
        {
            return PrepareHelp().ToString();
        }

        /// <summary>
        /// Help text is the introduction, two blank lines, then the usage and option list.
        /// </summary>
        private StringBuilder PrepareHelp()
        {
            var builder = new StringBuilder();

            builder.AppendLine(introduction);
            builder.AppendLine();
            builder.AppendLine();

            PrintUsage(GetType(), builder, PositionalOptionsFirst);

            return builder;
        }

        /// <summary>
        /// Uses property names, not option names. string[] values print one element per line,
        /// indented 18 spaces, with the closing brace aligned under them.
        /// </summary>
        public void PrintOptionValues()
        {
            foreach (var propertyInfo in PositionOptionProperties.Concat(NamedOptionProperties))
            {
                var value = propertyInfo.GetValue(this);
                if (value is string[])
                {
                    Console.Write("{0,-15} = {{", propertyInfo.Name);
                    if ((value as string[]).Length > 0)
                    {
                        Console.WriteLine();
                        foreach (string arrayElem in (value as string[]))
                        {
                            Console.WriteLine("{0}{1}", new string(' ', 18), arrayElem);
                        }

                        Console.WriteLine("{0,17}", "}");
                    }
                    else
                    {
                        Console.WriteLine(" }");
                    }
                }
                else
                {
                    Console.WriteLine("{0,-15} = {1}", propertyInfo.Name, FormatValue(value));
                }
            }
        }

        /// <summary>
        /// Arrays are joined with ';', which the configuration reader splits back into elements.
        /// Null becomes an empty string.
        /// </summary>
        private string FormatValue(object value)
        {
            if (value is string[])
            {
                StringBuilder stringBuilder = new StringBuilder();
                var array = value as string[];
                for (var i = 0; i < array.Length; ++i)
                {
                    stringBuilder.AppendFormat("{0}{1}", i > 0 ? ";" : string.Empty, array[i]);
                }

                return stringBuilder.ToString();
            }
            else
            {
                return value?.ToString() ?? string.Empty;
            }
        }

        /// <summary>
        /// Writes one "name value" line per serializable option, with the name padded to 18
        /// characters, in the format LoadFromConfiguration reads. Values equal to the option's
        /// DefaultValue are skipped, and options without a default are always written.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            foreach (var propertyInfo in this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var attr = propertyInfo.GetCustomAttributes<BaseOptionAttribute>(true)
                    .FirstOrDefault(IsOptionSerializable);
                if (attr != null)
                {
                    if (!(attr.DefaultValue?.Equals(propertyInfo.GetValue(this)) ?? false))
                    {
                        builder.Append($"{attr.Name,-18}");
                        // The "G" format writes enum names, and [Flags] values are written as
                        // comma-separated names such as "Read, Write", which SetOption parses
                        // back.
                        if (propertyInfo.PropertyType.IsEnum)
                        {
                            builder.AppendLine(Enum.Format(propertyInfo.PropertyType, propertyInfo.GetValue(this), "G"));
                        }
                        else if (propertyInfo.PropertyType.Equals(typeof(string[])))
                        {
                            // A null or empty array yields a null entry so Aggregate does not throw,
                            // producing an empty line after the name.
                            builder.AppendLine(((propertyInfo.GetValue(this) as string[]) ?? new string[0]).DefaultIfEmpty().Aggregate((s1, s2) => s1 + "," + s2));
                        }
                        else
                        {
                            // A null value writes the name followed by an empty value.
                            builder.AppendLine(propertyInfo.GetValue(this)?.ToString());
                        }
                    }
                }
            }

            return builder.ToString();
        }
    }
}
