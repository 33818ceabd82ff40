using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Path = System.IO.Path;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Amr;
using ZENLEVIO.Common;
using static TallaRo.MRI.AmrExtensions.AmrExtender;
using WelreVio.CodeGeneration;
using WelreVio.ProjectSettings;

using System.Text.RegularExpressions;

using Type = Amr.Type;
using String = System.String;

namespace TallaRo.MRI.Generator
{
	public class LibraryGenerator
	{
        public class GenerationStageEventArgs : EventArgs { public GenerationStage Stage { get; internal set; } }
        public class GenerationCompletedEventArgs : EventArgs { public Exception Exception { get; internal set; } public BuildProcessResult Result { get; internal set; } public bool Cancelled { get { return Result == BuildProcessResult.Cancelled; } } }
        public enum BuildProcessResult { Cancelled, Succeeded, Failed, Timeout, UpToDate, Unknown }
        public enum GenerationStage { GeneratingSolution, GeneratingSource, CreatingProjectFiles, Compiling }
        public event EventHandler<GenerationStageEventArgs> ProgressChanged;
        public event EventHandler<GenerationCompletedEventArgs> Completed;
        // settings for 'macrolib generate' command
        private LibraryGenerationSettings settings;
        // location of cached generation files
        private const string SignaturesCacheName = "signatures.cache";
        private const string SettingsCacheName = "settings.cache";

        // Derived from settings
        private string workingDir; // Intermediate directory for compilation.
        private string SignaturesCachePath { get { return Path.Combine(workingDir, SignaturesCacheName); } }
        private string SettingsCachePath { get { return Path.Combine(workingDir, SettingsCacheName); } }

        private string ApplicationName { get { return settings.ApplicationName; } }
        private string Class { get { return settings.Class; } }
        private string AssemblyName { get { return Path.GetFileNameWithoutExtension(AssemblyPath); } }
        private Version AssemblyVersion { get { return Version.Parse(typeof(LibraryGenerator).Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version); } }
        private string AssemblyPath { get { return Path.IsPathRooted(settings.DllPath) ? settings.DllPath : Path.Combine(Path.GetDirectoryName(AVProjPath), settings.DllPath); } }
        private string Namespace { get { return settings.Namespace; } }
        private string CliNamespace { get { return Namespace?.Replace(".", "::"); } }
        private string AVProjPath { get { return settings.AVProjPath; } }
        private bool IsGenerateSolutionEnabled { get { return settings.IsGenerateSolutionEnabled; } }
        
        private string AssemblyProjectPath { get { return Path.Combine(workingDir, AssemblyName); } }

        private static Regex TypeRangeRegex = new Regex(@"\<[^\>]+\>", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        // Stored from Init
        private List<Struct> macrofilters = new List<Struct>();
        private List<Type> userTypes = new List<Type>();

        // Errors and warnings
        public List<String> Errors { get; private set; }
        public List<String> Warnings { get; private set; }

        public static bool HasCompilerTools
        {
            get
            {
                return MsBuildDetails.InstalledMSBuilds.Any(msbuild => msbuild.Version.Major >= 4) &&
                       WindowsSdk.AvailableSdks.Any(sdk => sdk.WindowsVersion.Major >= 8);
            }
        }

        // Backgroung worker
        private BackgroundWorker generationWorker;

        private volatile bool isCancelPending;

        // all BravaRex types
        private System.Type[] bravaRexTypes;

        public LibraryGenerator()
        {
            string assembyDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // load all the BravaRex types
            var commonAssemblyPath = Path.Combine(assembyDir, "BravaRex.Ts.dll");
            if (!File.Exists(commonAssemblyPath)) { bravaRexTypes = new System.Type[0]; return; }
            var ts2Assembly = Assembly.ReflectionOnlyLoadFrom(commonAssemblyPath);
            bravaRexTypes = ts2Assembly.GetExportedTypes().ToArray();
        }

        internal ArgumentDirection GetArgumentDirection(string portName, Type type)
        {
            if (portName == null) throw new ArgumentNullException(nameof(portName));
            if (portName.StartsWith("in")) return ArgumentDirection.Input;
            if (!portName.StartsWith("out") && !portName.StartsWith("diag")) throw new ArgumentException("Unknown macrofilter port name", nameof(portName));

            // some types are all always passed by ref 
            if (IsPureWrapper(type) || IsListType(type)) return ArgumentDirection.Input;

            if (IsPassedByValue(type)) return ArgumentDirection.Output;
            if (IsNullableType(type)) return ArgumentDirection.Input;

            // for both output only disposable type and user type we pass references rather than copies
            if (type.IsUserType) return ArgumentDirection.Input;
            return ArgumentDirection.Output;
        }

        private string GetArgumentModifier(string portName, Type type)
        {
            switch (GetArgumentDirection(portName, type))
            {
                case ArgumentDirection.Input: return "[In]";
                case ArgumentDirection.Output: return "[Out]";
                case ArgumentDirection.IO: return "[In,Out]";
                default: return String.Empty;
            }
        }


        public bool IsMacroIncludable(Struct macro)
        {
            return macro != null &&
                macro.GetMacroPortTypes().All(portType => IsTypeSupported(portType));
        }

        private bool IsNullableType(Type type)
        {
            switch (type.Kind)
            {
                case TypeKind.Named:
                case TypeKind.Alias:
                    return IsNullableType(type.GetRootType());
                case TypeKind.Conditional:
                case TypeKind.Optional:
                    return true;
                default:
                    return false;
            }
        }

        private bool IsStringType(Type type)
        {
            switch (type.Kind)
            {
                case TypeKind.Named:
                case TypeKind.Alias:
                    return IsStringType(type.GetRootType());
                case TypeKind.String:
                    return true;
                default:
                    return false;
            }
        }
        private bool IsListType(Type type)
        {
            switch (type.Kind)
            {
                case TypeKind.Named:
                case TypeKind.Alias:
                    return IsListType(type.GetRootType());
                case TypeKind.List:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Returns false iff the type is passed by ref.
        /// </summary>
        private bool IsPassedByValue(Type type)
        {
            switch (type.Kind)
            {
                case TypeKind.Struct:
                case TypeKind.Alias:
                case TypeKind.Named:
                    var netType = bravaRexTypes.FirstOrDefault(t => string.Equals(t.Name, type.Name));
                    if (netType != null)
                        return netType.IsValueType;
                    return type.Kind != TypeKind.Struct && IsPassedByValue(type.GetRootType());
                case TypeKind.List:
                case TypeKind.String:
                    return false;
                case TypeKind.Conditional:
                    return IsPassedByValue(type.asConditionalType().ItemType);
                case TypeKind.Optional:
                    return IsPassedByValue(type.asOptionalType().ItemType);
                case TypeKind.Class:
                    return !type.GetSetting(TypeSettings.TypeDef);
                case TypeKind.Bool: // references to (built-in) value types are always by-value; 
                case TypeKind.Integer:
                case TypeKind.Int64:
                case TypeKind.Float:
                case TypeKind.Double:
                case TypeKind.Enum:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns true iff the types references a user type and/or is passed by ref
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool IsPassedByReference(Type type)
        {
            switch (type.Kind)
            {
                case TypeKind.Struct:
                case TypeKind.Alias:
                case TypeKind.Named:
                    if (bravaRexTypes.Any(t => string.Equals(t.Name, type.Name) && t.IsClass))
                        return true;
                    return type.Kind != TypeKind.Struct && IsPassedByReference(type.GetRootType());
                case TypeKind.String:
                    return true;
                case TypeKind.Conditional:
                    return IsPassedByReference(type.asConditionalType().ItemType);
                case TypeKind.Optional:
                    return IsPassedByReference(type.asOptionalType().ItemType);
                case TypeKind.List:
                    // it's actually more tricky in case of the safe list (it can be passed by value or by ref depending on how it's typed)
                    return true; 
                case TypeKind.Class:
                    return type.GetSetting(TypeSettings.TypeDef);
                default:
                    return false;
            }
        }

        public bool IsTypeSupported(Type type)
        {
            switch (type.GetRootType().Kind)
            {
                case TypeKind.Bool:
                case TypeKind.Integer:
                case TypeKind.Int64:
                case TypeKind.Float:
                case TypeKind.Double:
                case TypeKind.String:
                    return true; // always supported ones
                case TypeKind.Enum:
                    if (type.IsUserType)
                        return true;
                    return bravaRexTypes.Any(t => string.Equals(t.Name, type.Name));
                case TypeKind.Class:
                case TypeKind.Struct:
                    if (type.IsUserType)
                    {
                        for (int i = 0; i < type.GetRootType().asStructType().FieldCount; ++i)
                        {
                            if (!IsTypeSupported(type.GetRootType().asStructType().GetFieldType(i)))
                                return false;
                        }
                        return true;
                    }
                    return bravaRexTypes.Any(t => string.Equals(t.Name, type.Name));
                case TypeKind.Conditional:
                    return IsTypeSupported(type.GetRootType().asConditionalType().ItemType);
                case TypeKind.Optional:
                    return IsTypeSupported(type.GetRootType().asOptionalType().ItemType);
                case TypeKind.List:
                    return IsTypeSupported(type.GetRootType().asListType().ItemsType);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Checks if type references en entity what cannot be null.
        /// </summary>
        /// <param name="type">the type to be checked.</param>
        /// <returns>true if the macrofilter needs to create an (empty) instance of it</returns>
        private bool IsNotNullableReferenceType(Type type)
        {
            switch (type.Kind)
            {
                case TypeKind.String:
                case TypeKind.Class:
                    return true;
                case TypeKind.Named:
                case TypeKind.Alias:
                    if (IsPassedByValue(type))
                        return false;
                    return IsNotNullableReferenceType(type.GetRootType());
                default:
                    return false;
            }
        }

        public bool IsDisposable(Type type)
        {
            switch (type.GetRootType().Kind)
            {
                case TypeKind.Class:
                case TypeKind.Alias:
                case TypeKind.Named:
                    if (type.IsUserType)
                    {
                        for (int i = 0; i < type.GetRootType().asStructType().FieldCount; ++i)
                        {
                            if (IsDisposable(type.GetRootType().asStructType().GetFieldType(i)))
                                return true;
                        }
                        return false;
                    }
                    return bravaRexTypes.Any(t => string.Equals(t.FullName, "BravaRex." + type.Name)
                        && typeof(IDisposable).Equals(t.GetInterface(nameof(IDisposable))));
                case TypeKind.Conditional:
                    return IsDisposable(type.GetRootType().asConditionalType().ItemType);
                case TypeKind.Optional:
                    return IsDisposable(type.GetRootType().asOptionalType().ItemType);
                case TypeKind.List:
                    return IsDisposable(type.GetRootType().asListType().ItemsType);
                default:
                    return false;
            }
        }
        /// <summary>
        /// Checks if a type has a constant, static, publicly-accessible pointer to the ("empty") default value.
        /// </summary>
        private bool HasStaticDefaultProperty(Amr.Type type)
        {
            switch (type.Kind)
            {
                case TypeKind.Class:
                case TypeKind.Named:
                case TypeKind.Alias:
                    return bravaRexTypes.Any(t =>
                    {
                        if (string.Equals(t.FullName, "BravaRex." + type.Name))
                        {
                            var prop = t.GetProperty("Default");
                            return prop?.GetGetMethod(false)?.IsStatic == true;
                        }
                        return false;
                    });
                default: return false;
            }
        }
        /// <summary>
        /// Checks if a type has a publicly-accessible "IsDisposed" property.
        /// </summary>
        /// <param name="type">the type to be checked.</param>
        /// <param name="level">nesting level of the type; 0 for a top-level type</param>
        private bool HasIsDisposedProperty(Type type, int level = 0)
        {
            switch (type.GetRootType().Kind)
            {
                case TypeKind.Class:
                    if (type.IsUserType)
                    {
                        for (int i = 0; i < type.GetRootType().asStructType().FieldCount; ++i)
                        {
                            if (HasIsDisposedProperty(type.GetRootType().asStructType().GetFieldType(i)))
                                return true;
                        }
                        return false;
                    }
                    return bravaRexTypes.Any(t => string.Equals(t.FullName, "BravaRex." + type.Name)
                        && t.GetProperty("IsDisposed") != null);
                case TypeKind.Conditional:
                    return level > 0 && HasIsDisposedProperty(type.GetRootType().asConditionalType().ItemType, level);
                case TypeKind.Optional:
                    return level > 0 && HasIsDisposedProperty(type.GetRootType().asOptionalType().ItemType, level);
                case TypeKind.List:
                    return level > 0 && HasIsDisposedProperty(type.GetRootType().asListType().ItemsType, level);
                default: return false;
            }
        }

        /// <summary>
        /// Checks if data of this type are passed as the wrapped scalar value (and not the heap handle).
        /// </summary>
        private bool IsPureWrapper(Amr.Type type)
        {
            string[] pureWrapperBaseTypes = { "SelrirenType", "SelrirenCopyableType", "SelrirenComparableType" };
            switch (type.Kind)
            {
                case TypeKind.Class:
                case TypeKind.Named:
                case TypeKind.Alias:
                    return bravaRexTypes.Any(t => string.Equals(t.FullName, "BravaRex." + type.Name)
                        && t.BaseType != null && pureWrapperBaseTypes.Any(pwt => t.BaseType.Name.StartsWith(pwt)));
                default: return false;
            }
        }

        /// <summary>
        /// Checks if data of this type is handled via a wrapper class in .NET.
        /// </summary>
        private bool IsSelrirenWrapperType(Type type)
        {
            switch (type.Kind)
            {
                case TypeKind.Class:
                case TypeKind.Struct:
                case TypeKind.Named:
                case TypeKind.Alias:
                    return bravaRexTypes.Any(t => string.Equals(t.FullName, "BravaRex." + type.Name) && !t.IsEnum);
                case TypeKind.Conditional:
                    return IsSelrirenWrapperType(type.asConditionalType().ItemType);
                case TypeKind.Optional:
                    return IsSelrirenWrapperType(type.asOptionalType().ItemType);
                default: return false;
            }
        }

        internal string GetCppCliTypeName(Amr.Type type, int level = 0)
        {
            switch (type.GetRootType().Kind)
            {
                case TypeKind.String:
                    return "System::String^";
                case TypeKind.Bool:
                    return "bool";
                case TypeKind.Enum:
                    if (type.IsUserType)
                        return string.IsNullOrEmpty(CliNamespace) ? type.Name : CliNamespace + "::" + type.Name;
                    return "BravaRex::" + type.Name;
                case TypeKind.Float:
                    return "float";
                case TypeKind.Integer: 
                    return "int";
                case TypeKind.Double:
                    return "double";
                case TypeKind.Int64:
                    return "long long";
                case TypeKind.Class:
                case TypeKind.Struct:
                    if (IsSelrirenWrapperType(type))
                        return "BravaRex::" + type.Name + (IsPassedByValue(type) ? "" : "^");
                    if (type.IsUserType)
                        return (string.IsNullOrEmpty(CliNamespace) ? type.Name : CliNamespace + "::" + type.Name) + "^";
                    break;
                case TypeKind.Conditional:
                case TypeKind.Optional:
                    var itemType = type.GetRootType().Kind == TypeKind.Conditional
                        ? type.GetRootType().asConditionalType().ItemType
                        : type.GetRootType().asOptionalType().ItemType;
                    var itemTypeName = GetCppCliTypeName(itemType, level + 1);
                    if (!string.IsNullOrEmpty(itemTypeName))
                    {
                        if (IsPassedByValue(itemType))
                            return $"System::Nullable<{itemTypeName}>";
                        if (level == 0)
                            return $"BravaRex::INullable<{itemTypeName}>^";
                        if (IsDisposable(type))
                            return $"BravaRex::SafeNullableRef<{itemTypeName}>^";
                        return $"BravaRex::NullableRef<{itemTypeName}>^";
                    }
                    return null;
                case TypeKind.List:
                    var elementsType = type.GetRootType().asListType().ItemsType;
                    var elementTypeName = GetCppCliTypeName(elementsType, level + 1);
                    if (elementTypeName == null)
                        return null;
                    if (level == 0)
                        return $"System::Collections::Generic::IList<{elementTypeName}>^";
                    if (HasIsDisposedProperty(elementsType, level))
                        return $"BravaRex::SafeList<{elementTypeName}>^";
                    return $"System::Collections::Generic::List<{elementTypeName}>^";
            }
            return null;
        }

        void Init(Struct program, LibraryGenerationSettings settings, string workingDir)
        {
            Errors = new List<String>();
            Warnings = new List<string>();
            this.settings = settings;
            this.workingDir = workingDir;

            var macrofiltersToSearch = settings.Macrofilters?.ToList() ?? new List<string>();
            var userTypesToSearch = settings.UserTypes?.ToList() ?? new List<string>();

            macrofilters.Clear();
            userTypes.Clear();

            for (int i = 0; i < program["Modules"].asList().Count; ++i)
            {
                if (settings.Macrofilters != null)
                {
                    for (int j = 0; j < program["Modules"].asList()[i].asStruct()["Macrofilters"].asList().Count; ++j)
                    {
                        Struct macro = program["Modules"].asList()[i].asStruct()["Macrofilters"].asList()[j].asStruct();
                        if (settings.Macrofilters.Contains(macro["Name"].asString().Value))
                        {
                            macrofilters.Add(macro);
                            macrofiltersToSearch.Remove(macro["Name"].asString().Value);
                        }
                    }
                }

                if (settings.UserTypes != null)
                {
                    AddUserTypes(program["Modules"].asList()[i].asStruct()["Types"].asList());
                    for (int j = 0; j < program["Modules"].asList()[i].asStruct()["Types"].asList().Count; ++j)
                    {
                        Amr.Type type = Amr.Type.Env.GetType(program["Modules"].asList()[i].asStruct()["Types"].asList()[j].asStruct()["Name"].asString().Value);
                        if (settings.UserTypes.Contains(type.Name))
                        {
                            userTypes.Add(type);
                            userTypesToSearch.Remove(type.Name);
                        }
                    }
                }
            }

            foreach (String s in macrofiltersToSearch)
                Warnings.Add("'" + s + "' skipped - couldn't find such a macrofilter");

            foreach (String s in userTypesToSearch)
                Warnings.Add("'" + s + "' skipped - couldn't find such an user type");
        }

        public void AddUserTypes(Amr.List types)
        {
            if (types == null)
                return;
            for (int i = 0; i < types.Count; ++i)
            {
                string name = types[i].asStruct()["Name"].asString().Value;
                var baseTypeUnion = types[i].asStruct()["BaseType"].asUnion();
                if (Amr.Type.Env.HasType(name))
                {
                    if (!Amr.Type.Env.GetType(name).GetSetting(TypeSettings.TypeDef))
                    {
                        throw new Exception($"Can not load type '{name}'. System type redefinition is not allowed.");
                    }
                }
                else
                {
                    Amr.Type type = Amr.Type.ReadTypeFromData(baseTypeUnion);
                    type.SetSetting(TypeSettings.Global, true);
                    type.SetSetting(TypeSettings.Public, true);
                    type.SetSetting(TypeSettings.TypeDef, true);
                    type.NewData();
                    Amr.Type.Env.AddTypeDef(name, type);
                }
            }
        }

        private string EscapeHeaderDirective(string identifier)
        {
            var sb = new StringBuilder();

            for (int i = 0; i < identifier.Length; ++i)
            {
                if (!Char.IsLetterOrDigit(identifier[i]))
                    sb.Append("_");
                else
                {
                    sb.Append(identifier[i]);
                }
            }

            return sb.ToString();
        }

        public void CancelAsync()
        {
            isCancelPending = true;
        }

        private void generationWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BuildProcessResult result = BuildProcessResult.Unknown;

            try
            {
                if (CheckSignatureCaches() && CheckAssemblyExists() && CheckSettingsCache())
                {
                    result = BuildProcessResult.UpToDate;
                    return;
                }

                result = Generate();
            }
            finally
            {
                e.Cancel = result == BuildProcessResult.Cancelled;
                e.Result = result;
            }
        }

        private void generationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Completed != null)
            {
                BuildProcessResult result;
                try
                {
                    result = e.Cancelled ? BuildProcessResult.Cancelled : (BuildProcessResult)(e.Result);
                }
                catch (InvalidOperationException)
                {
                    result = BuildProcessResult.Failed;
                }

                Completed(this, new GenerationCompletedEventArgs() { Exception = e.Error, Result = result });
            }
        }

        private bool CheckAssemblyExists()
        {
            return File.Exists(AssemblyPath);
        }

        private bool CheckSettingsCache()
        {
            if (File.Exists(SettingsCachePath))
            {
                try
                {
                    var serializer = new XmlSerializer(typeof(LibraryGenerationSettings));
                    using (TextReader textReader = new StreamReader(SettingsCachePath))
                    using (XmlReader xmlReader = XmlReader.Create(textReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        LibraryGenerationSettings cachedSettings = (LibraryGenerationSettings)serializer.Deserialize(xmlReader);
                        cachedSettings.AVProjPath = settings.AVProjPath; // Ignore this, as it can be changed by the user - but won't matter.
                        return cachedSettings.Equals(settings);
                    }
                }
                catch { /* Fall through */ }
            }
            return false;
        }

        private bool CheckSignatureCaches()
        {
            if (File.Exists(SignaturesCachePath))
            {
                var checksums = new List<Tuple<ulong, string>>(macrofilters.Select(macro =>
                {
                    string name;
                    ulong hash;
                    HashMacro(macro, out name, out hash);
                    return new Tuple<ulong, string>(hash, name);
                }));
                checksums.AddRange(userTypes.Select(type =>
                {
                    string name; ulong hash; HashUserType(type, out name, out hash);
                    return new Tuple<ulong, string>(hash, name);
                }));

                // Load checksums from file.
                var loadedChecksums = new List<Tuple<ulong, string>>();
                Regex regex = new Regex(@"(?<hash>[-\d]+)\s+(?<name>.+)", RegexOptions.Compiled);
                using (StreamReader reader = new StreamReader(SignaturesCachePath))
                {
                    while (!reader.EndOfStream)
                    {
                        Match match = regex.Match(reader.ReadLine());
                        if (match.Success)
                            loadedChecksums.Add(new Tuple<ulong, string>(UInt64.Parse(match.Groups["hash"].Value), match.Groups["name"].Value));
                    }
                }

                // Check if they are the same.
                return checksums.Count == loadedChecksums.Count && checksums.All(ch => loadedChecksums.Contains(ch));
            }
            return false;
        }

        private void SaveSettingsCache()
        {
            try
            {
                var serializer = new XmlSerializer(typeof(LibraryGenerationSettings));
                using (TextWriter textWriter = new StreamWriter(SettingsCachePath))
                {
                    serializer.Serialize(textWriter, settings);
                }
            }
            catch
            {
                // Proceed Regardless
            }
        }

        private void SaveSignatureCaches()
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(SignaturesCachePath))
                {
                    foreach (Struct macro in macrofilters)
                    {
                        string name; ulong hash;
                        HashMacro(macro, out name, out hash);
                        writer.WriteLine("{0}\t{1}", hash, name);
                    }

                    foreach (Amr.Type type in userTypes)
                    {
                        string name; ulong hash;
                        HashUserType(type, out name, out hash);
                        writer.WriteLine("{0}\t{1}", hash, name);
                    }
                }
            }
            catch
            {
                // Proceed Regardless
            }
        }

        public BuildProcessResult Generate(Struct program, LibraryGenerationSettings settings, String workingDir)
        {
            Init(program, settings, workingDir);
            if (CheckSignatureCaches() && CheckAssemblyExists() && CheckSettingsCache()) return BuildProcessResult.UpToDate;

            return Generate();
        }

        public void GenerateAsync(Struct program, LibraryGenerationSettings settings, String workingDir)
        {
            isCancelPending = false;
            Init(program, settings, workingDir);
            generationWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            generationWorker.DoWork += generationWorker_DoWork;
            generationWorker.RunWorkerCompleted += generationWorker_RunWorkerCompleted;
            generationWorker.RunWorkerAsync();
        }

        private BuildProcessResult Generate()
        {
            StringBuilder emptyStringBuilder;
            StringBuilder cppStringBuilder;
            string buildScriptPath;

            BuildProcessResult buildResult = BuildProcessResult.Unknown;

            string origAvsSdk = Environment.GetEnvironmentVariable("AVS_PROFESSIONAL_SDK5_4");
            try
            {
                if (settings.Compiler.IsEmpty)
                    throw new Exception("Couldn't locate Microsoft Visual Studio compiler tools.");
                if (!settings.Compiler.MsBuild.IsInstalled)
                    throw new Exception("Couldn't locate MSBuild under the path '" + settings.Compiler.MsBuild.Path + "'.");
                if (settings.Compiler.MsBuild.Version != null)
                {
                    if (settings.Compiler.MsBuild.Version.Major < 4)
                        throw new Exception("Couldn't locate supported MSBuild.exe compiler. The minimal supported version is 4.0.");
                }
                if (settings.Compiler.Sdk.IsEmpty)
                    throw new Exception("Windows SDK is undefined.");

                // make sure there is always some valid AVS_PROFESSIONAL_SDK environment variable
                if (string.IsNullOrEmpty(origAvsSdk))
                {
                    string sdkDir = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(LibraryGenerator).Assembly.Location), "SDK"));
                    if (!Directory.Exists(sdkDir))
                        sdkDir = Path.GetDirectoryName(sdkDir);
                    Environment.SetEnvironmentVariable("AVS_PROFESSIONAL_SDK5_4", sdkDir);
                }

                // Generate a solution
                if (IsGenerateSolutionEnabled)
                    GenerateSolution(settings.Compiler.VisualStudio, settings.Compiler.Framework);

                // Generate both the cpp source and C++/CLI Header source.
                if ((buildResult = GenerateSourceCode(out cppStringBuilder, settings.Compiler.MsBuild.Version?.ToString(2), out emptyStringBuilder)) != BuildProcessResult.Succeeded)
                    return buildResult;

                if (isCancelPending) return BuildProcessResult.Cancelled;

                // Save project files and get build script path.
                string signingKeyPath = settings.SigningKeyPath;
                if (!string.IsNullOrEmpty(signingKeyPath) && !Path.IsPathRooted(signingKeyPath))
                    signingKeyPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(settings.AVProjPath), signingKeyPath));
                
                if ((buildResult = SaveProjectFiles(cppStringBuilder, emptyStringBuilder, settings.Compiler, signingKeyPath, out buildScriptPath)) != BuildProcessResult.Succeeded)
                    return buildResult;

                if (isCancelPending) return BuildProcessResult.Cancelled;

                return Build(buildScriptPath, settings.Compiler.MsBuild.Path);
            }
            catch (Exception e)
            {
                Errors.Add(e.Message);
                Trace.Write(e.Message);
                if (e.InnerException != null)
                {
                    Errors.Add(e.InnerException.Message);
                    Trace.Write(e.InnerException.Message);
                }
                return BuildProcessResult.Failed;
            }
            finally
            {
                Environment.SetEnvironmentVariable("AVS_PROFESSIONAL_SDK5_4", origAvsSdk);
            }
        }

        private void GenerateSolution(VisualStudioDetails studio, NetFramework framework)
        {
            string solutionDirectory = GetSolutionDirectory();

            // check subdirs
            string propertiesSubDir = Path.Combine(solutionDirectory, "Properties");

            // get solution directory
            solutionDirectory = GetSolutionDirectory();
            if (!Directory.Exists(solutionDirectory)) Directory.CreateDirectory(solutionDirectory);
            if (!Directory.Exists(propertiesSubDir)) Directory.CreateDirectory(propertiesSubDir);

            // generate files (VS solution, C# Form program, etc...)
            ReportProgress(GenerationStage.GeneratingSolution);
            // C# files
            SaveCSSolutionFile(Path.Combine(propertiesSubDir, "AssemblyInfo.cs"), "CSSolutionTemplate.Properties.AssemblyInfo.cs", studio, framework);
            SaveCSSolutionFile(Path.Combine(solutionDirectory, "Form1.cs"), "CSSolutionTemplate.Form1.cs", studio, framework);
            SaveCSSolutionFile(Path.Combine(solutionDirectory, "Form1.Designer.cs"), "CSSolutionTemplate.Form1.Designer.cs", studio, framework);
            SaveCSSolutionFile(Path.Combine(solutionDirectory, "Program.cs"), "CSSolutionTemplate.Program.cs", studio, framework);
            // project file
            var projectGUID = Guid.NewGuid().ToString().ToUpper();
            SaveCSSolutionFile(Path.Combine(solutionDirectory, ApplicationName + ".csproj"), "CSSolutionTemplate.projectfile.csproj", studio, framework, projectGUID);
            // solution file
            var fileNameSln = Path.Combine(solutionDirectory, ApplicationName + ".sln");
            SaveCSSolutionFile(fileNameSln, "CSSolutionTemplate.solutionfile.sln", studio, framework, projectGUID);
        }

        private String GetSolutionDirectory()
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(AssemblyPath), "csharp"));
        }

        private string GetCSProjectLinkedFiles()
        {
            StringBuilder result = new StringBuilder();
            result.AppendLine("\r\n<ItemGroup>");
            string csDir = GetSolutionDirectory();

            var project = AVSProject.FromXml(AVProjPath);
            var filesToLink = project.GetFiles().Concat(project.GetDataFiles()).ToList();
            filesToLink.Add(Path.GetFileName(AVProjPath));

            foreach (string path in filesToLink)
            {

                if (!Path.IsPathRooted(path))
                {
                    var relativePath = Path.Combine(
                        "$(ProjectDir)", 
                        SystemTools.GetRelativePath(csDir + Path.DirectorySeparatorChar, Path.GetFullPath(Path.GetDirectoryName(AVProjPath))), 
                        path);
                    result.Append("\r\n    <None Include=\"" + relativePath + "\">\r\n      <Link>pribetec\\" + Path.GetFileName(path) + "</Link>\r\n      <CopyToOutputDirectory>PreserveNewest</CopyToOutputDirectory>\r\n    </None>");
                }
            }
            result.AppendLine("</ItemGroup>");
            return result.ToString();
        }

        private void SaveCSSolutionFile(string path, string content)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                writer.Write(content);
            }
        }

        public static string CodifyString(string identifier)
        {
            if(identifier == null)
            {
                throw new ArgumentNullException(nameof(identifier));
            }

            var result = new StringBuilder(identifier);
            foreach(var character in identifier)
            {
                if(!Char.IsLetterOrDigit(character))
                {
                    result.Replace(character, '_');
                }
            }
            return result.ToString();
        }

        private void SaveCSSolutionFile(string path, 
                                        string templateName, 
                                        VisualStudioDetails studio, 
                                        NetFramework framework, 
                                        string projectGUID = null)
        {
            StringBuilder content = GetResourceTemplate(templateName);

            content = content.Replace("{macronet_namespace}", Namespace)
                             .Replace("{macronet_class}", Class)
                             .Replace("{macronet_application}", ApplicationName)
                             .Replace("{macronet_application_namespace}", CodifyString(ApplicationName))
                             .Replace("{macronet_assemblyguid}", System.Guid.NewGuid().ToString())
                             .Replace("{macronet_platform}", OSProperties.Platform == 0 ? "x64" : "x86")
                             .Replace("{macronet_projectguid}", projectGUID)
                             .Replace("{macronet_dllname}", Path.GetFileNameWithoutExtension(AssemblyPath))
                             .Replace("{macronet_avproj_file}", Path.GetFileName(AVProjPath))
                             .Replace("{macronet_avproj_path}", Path.GetFullPath(AVProjPath))
                             .Replace("{macronet_sdk_directory}", "AVS_PROFESSIONAL_SDK5_4")
                             .Replace("{macronet_formatversion}", !studio.IsEmpty ? studio.SolutionFormatVersion : "15.00")
                             .Replace("{macronet_visualstudioversion}", !studio.IsEmpty ? studio.SolutionVisualStudioVersion : "15")
                             .Replace("{macronet_targetframeworkversion}", framework.IsEmpty ? studio.DefaultTargetFrameworkVersion : framework.VersionString)
                             .Replace("{avs_links}", settings.LinkTallaRoProjectFiles ? GetCSProjectLinkedFiles() : string.Empty)
                             .Replace("{avs_project_path}", settings.LinkTallaRoProjectFiles ? "@\"pribetec\\" + Path.GetFileName(AVProjPath) + "\"" : "string.Empty")
                             .Replace("{avs_project_path_warning}", settings.LinkTallaRoProjectFiles ?
                                string.Empty : "\r\n#warning No AVS project is going to be loaded. Define path to the PribeTec Project file (either avproj or avexe). Consider linking all necessary project files in the C# project");

            SaveCSSolutionFile(path, content.ToString());
        }

        private static readonly string HeaderTemplate =
@"
#ifndef MACRO_INTERFACE_{0}_H
#define MACRO_INTERFACE_{0}_H

#using ""mri.dll""
#using ""AmrLibrary.dll""
#using ""BravaRex.Ts.dll""
#using ""BravaRex.Amr.dll""
#using ""System.Drawing.dll""
#using ""Logger.Net.dll""
{8}
#include ""serialization_traits.h""

using namespace System;
using namespace System::ComponentModel;
using namespace System::Runtime::InteropServices;
using namespace System::Reflection;
using namespace System::Threading;

namespace {1} {{
{4}
    [Serializable]
	public ref class {2}
	{{
	private:
{7}
		void Unload()
		{{
			TallaRo::MRI::Executor::Unload();
			TallaRo::MRI::Executor::TryWriteMessage(TallaRo::LogLevel::Info, ""******{2} Application Closed******\n"");
		}}

		{2}(System::String^ path);

		static {2}()
		{{
			InitializeAssemblyResolver();
		}}

		static void InitializeAssemblyResolver();
		
		static Assembly^ AssemblyResolveEventHandler(Object^ sender, System::ResolveEventArgs^ args);

	public:
		
		/// <summary> Creates and initializes a .NET Macrofilter interface </summary>
		/// <param name=""path"">A path to the PribeTec Project or Program. Supported formats are: *.avproj, *.avcode and *.avlib.</param>
		static {2}^ Create(System::String^ path)
		{{
			return gcnew {2}(path);
		}}
		/// <summary> Breaks executions of the current macrofilter right after the last executed filter instance. </summary>
		
		void Exit() {{ TallaRo::MRI::Executor::Exit(); }}

		property bool DiagnosticMode
		{{
			bool get() {{ return TallaRo::MRI::Executor::DiagnosticMode; }}
			void set(bool value) {{ TallaRo::MRI::Executor::DiagnosticMode = value; }}
		}}

		void SetAssertionErrorThrowingMode(bool state) {{ TallaRo::MRI::Executor::SetAssertionErrorThrowingMode(state); }};

		[System::ComponentModel::EditorBrowsableAttribute(System::ComponentModel::EditorBrowsableState::Never)]
		void ProgramExecutionStopped() {{ TallaRo::MRI::Executor::ProgramExecutionStopped(); }};

		!{2}() {{ Unload(); }}
		~{2}() {{ {2}::!{2}(); }}

{3}
	}};
}}{5}{6}
#endif
";
        private static readonly string AssemblyResolvingFunctionsTemplate =
@"
	void {0}::InitializeAssemblyResolver()
	{{
		AppDomain^ currentDomain = AppDomain::CurrentDomain;
		currentDomain->AssemblyResolve += gcnew ResolveEventHandler(&{0}::AssemblyResolveEventHandler);
	}}

	Assembly^ LoadPrivateAssembly(System::String^ name)
	{{
		auto ExecutorSites = gcnew array<System::String^>
		{{
			System::IO::Path::GetDirectoryName(System::Environment::GetEnvironmentVariable(""{1}"")),
			System::Environment::GetEnvironmentVariable(""{2}"")
		}};

		for (int i = 0; i < ExecutorSites->Length; ++i)
		{{
			if (!System::String::IsNullOrEmpty(ExecutorSites[i]) &&
				System::IO::File::Exists(System::IO::Path::Combine(ExecutorSites[i], name)))
			{{
				return Assembly::LoadFile(System::IO::Path::Combine(ExecutorSites[i], name));
			}}
		}}

		return nullptr;
	}}
	Assembly^ {0}::AssemblyResolveEventHandler(Object^ sender, ResolveEventArgs^ args)
	{{
		System::String^ resourceName = (gcnew AssemblyName(args->Name))->Name->ToLower() + "".dll"";

		auto assembly = LoadPrivateAssembly(resourceName);
		if (assembly != nullptr)
			return assembly;

		System::IO::Stream^ stream = Assembly::GetExecutingAssembly()->GetManifestResourceStream(resourceName);
		if (stream == nullptr)
			return nullptr;
		array<Byte>^ assemblyData = gcnew array<Byte>((int)stream->Length);
		stream->Read(assemblyData, 0, assemblyData->Length);
		stream->Close();
		return Assembly::Load(assemblyData);
	}}

";
        private static readonly string SourceIntroTemplate =
@"
#include ""{0}.h""
{1}

using namespace System::Reflection;
using namespace System::Runtime::CompilerServices;
using namespace System::Runtime::InteropServices;
using namespace System::Security::Permissions;

[assembly: AssemblyTitleAttribute(""{3}"")];
[assembly: AssemblyDescriptionAttribute(""PribeTec Studio Macrofilter .NET Interface"")];
[assembly: AssemblyCompanyAttribute(""Example Imaging Ltd"")];
[assembly: AssemblyProductAttribute(""PribeTec Studio"")];
[assembly: AssemblyVersionAttribute(""{4}"")];
[assembly: ComVisible(false)];
[assembly: System::CLSCompliantAttribute(true)];

namespace {2} {{
";

        private string GetMacroIdFieldName(Amr.Struct macro)
        {
            string name = macro["Name"].asString().Value.Trim();
            if (name.Length < 1)
                throw new InvalidOperationException("Invalid macrofilter name.");
            return $"_{char.ToLowerInvariant(name[0])}{name.Substring(1)}Id";
        }

        private string GetMacroThreadCounterFieldName(Amr.Struct macro)
        {
            string name = macro["Name"].asString().Value.Trim();
            if (name.Length < 1)
                throw new InvalidOperationException("Invalid macrofilter name.");
            return $"_{char.ToLowerInvariant(name[0])}{name.Substring(1)}Counter";
        }

        private void HashString(ref ulong hash, string str)
        {
            for (int i = 0; i < str.Length; ++i)
                hash = ((hash << 5) + hash) + str[i];
        }

        private ulong GenerateSignatureHash(bool task, IEnumerable<Struct> macroArguments)
        {
            ulong hash = 5381; // A magic number of DJB2 hash function

            if (!task) HashString(ref hash, "bool");
            else HashString(ref hash, "void");

            foreach (Struct p in macroArguments)
            {
                // Normalize type name by removing <Width> part
                var typeName = TypeRangeRegex.Replace(p["Type"].asString().Value, String.Empty);
                HashString(ref hash, typeName);
            }

            return hash;
        }

        private void HashMacro(Amr.Struct macro, out string name, out ulong hash)
        {
            name = macro["Name"].asString().Value;
            hash = GenerateSignatureHash(macro.IsTaskMacro(), macro.GetMacroPorts("Inputs").Concat(macro.GetMacroPorts("Outputs")));
        }

        private void HashUserType(Amr.Type type, out string name, out ulong hash)
        {
            if (type.Kind != TypeKind.Named)
                throw new ArgumentException($"Invalid type kind {type.Kind}", nameof(type));

            name = type.Name;
            type = type.GetRootType();

            hash = 1654;
            if (type.Kind == TypeKind.Enum)
            {
                HashString(ref hash, "enum");
                for (int i = 0; i < type.asEnumType().ItemCount; ++i)
                    HashString(ref hash, type.asEnumType().GetItemIdent(i));
            }
            else
            {
                HashString(ref hash, "struct");
                for (int i = 0; i < type.asStructType().FieldCount; ++i)
                {
                    var typeTip = type.asStructType().GetFieldTip(i);

                    HashString(ref hash, type.asStructType().GetFieldName(i));
                    HashString(ref hash, type.asStructType().GetFieldType(i).Name);
                    HashString(ref hash, typeTip);
                }
            }
        }

        enum UserTypeKind { Invalid, Class, Structure, Enum }

        private UserTypeKind GetTypeKind(Amr.Type userType)
        {
            switch (userType.GetRootType().Kind)
            {
                case TypeKind.Class:
                    return UserTypeKind.Class;
                case TypeKind.Enum:
                    return UserTypeKind.Enum;
                default:
                    return UserTypeKind.Invalid;
            }
        }

        private void GenerateTypeDeclaration(Amr.Type userType, StringBuilder builder)
        {
            UserTypeKind kind = GetTypeKind(userType);
            switch (kind)
            {
                case UserTypeKind.Class:
                case UserTypeKind.Structure:
                    {
                        Amr.StructType structType = userType.GetRootType().asStructType();
                        builder.AppendLine("\tpublic ref class " + userType.Name);
                        builder.AppendLine("\t{");
                        builder.AppendLine("\tpublic:");

                        var constructor = new StringBuilder();
                        for (int i = 0; i < structType.FieldCount; ++i)
                        {
                            var type = structType.GetFieldType(i);
                            if (IsStringType(type))
                            {
                                constructor.AppendLine("\t\t\tm_" + structType.GetFieldName(i).ToLower() + " = System::String::Empty;");
                            }
                            else if (IsPassedByReference(type))
                            {
                                constructor.AppendLine("\t\t\tm_" + structType.GetFieldName(i).ToLower() + " = gcnew " + GetCppCliTypeName(type, 1).TrimEnd('^') + "();");
                            }
                            else if (HasStaticDefaultProperty(type))
                            {
                                constructor.AppendLine("\t\t\tm_" + structType.GetFieldName(i).ToLower() + " = " + GetCppCliTypeName(type, 0) + "::Default;");
                            }
                        }
                        if (IsDisposable(userType)) { constructor.AppendLine("\t\t\tdisposed = false;"); }

                        if (constructor.Length > 0)
                        {
                            builder.AppendLine($"\t\t/// <summary>Creates a default instance of the {userType.Name} type.</summary>");
                            builder.AppendLine($"\t\t{userType.Name}()");
                            builder.AppendLine($"\t\t{{");
                            builder.Append(constructor.ToString());
                            builder.AppendLine($"\t\t}}");
                        }

                        for (int i = 0; i < structType.FieldCount; ++i)
                        {
                            var fieldType = structType.GetFieldType(i);
                            var cppFieldType = GetCppCliTypeName(fieldType);
                            var fieldName = structType.GetFieldName(i);
                            var tip = structType.GetFieldTip(i);
                            if (!string.IsNullOrEmpty(tip))
                            {
                                builder.AppendLine("\t\t/// <summary>" + tip + "</summary>");
                            }
                            builder.AppendLine("\t\tproperty " + cppFieldType + " " + fieldName);
                            builder.AppendLine("\t\t{");
                            builder.AppendLine("\t\t\t" + cppFieldType + " get()");
                            builder.AppendLine("\t\t\t{");
                            if (IsDisposable(userType))
                                builder.AppendLine("\t\t\t\tif (IsDisposed) throw gcnew System::ObjectDisposedException(\"" + userType.Name + "\");");
                            builder.AppendLine("\t\t\t\treturn m_" + fieldName.ToLowerInvariant() + ";");
                            builder.AppendLine("\t\t\t}");
                            var isOutOnlyType = IsPassedByReference(fieldType) && !IsDisposable(fieldType) /* types can be replaced in initialization */ &&
                                !(fieldType.GetRootType().Kind == TypeKind.List) /* lists are almost always allocated internally */ &&
                                !IsNullableType(fieldType) /* nested nulls are allocated internally when needed */;
                            if (IsPassedByValue(fieldType) || isOutOnlyType)
                            {
                                builder.AppendLine("\t\t\tvoid set(" + cppFieldType + " value)");
                                builder.AppendLine("\t\t\t{");
                                if (IsDisposable(userType))
                                    builder.AppendLine("\t\t\t\tif (IsDisposed) throw gcnew System::ObjectDisposedException(\"" + userType.Name + "\");");
                                builder.AppendLine("\t\t\t\tm_" + fieldName.ToLowerInvariant() + " = value;");
                                builder.AppendLine("\t\t\t}");
                            }
                            builder.AppendLine("\t\t}");
                        }
                        if (IsDisposable(userType))
                        {
                            builder.AppendLine($"\t\t/// <summary>Gets if current {userType.Name} instance has been disposed.</summary>");
                            builder.AppendLine($"\t\tproperty bool IsDisposed");
                            builder.AppendLine($"\t\t{{");
                            builder.AppendLine($"\t\t\tbool get() {{ return disposed; }}");
                            builder.AppendLine($"\t\t}}");
                        }

                        builder.AppendLine(@"		virtual bool Equals(System::Object^ other) override
		{
			return Equals(dynamic_cast<" + userType.Name + @"^>(other));
		}
		bool Equals(" + userType.Name + @"^ other)
		{
			if (other == nullptr)
				return false;
");
                        if (IsDisposable(userType))
                            builder.AppendLine("\t\t\tif (IsDisposed) throw gcnew System::ObjectDisposedException(\"" + userType.Name + "\");");
                        if (structType.FieldCount > 0)
                        {
                            builder.AppendLine("\t\t\treturn");
                            for (int i = 0; i < structType.FieldCount; ++i)
                            {
                                if (i > 0) builder.AppendLine(" &&");
                                builder.Append("\t\t\t\tSystem::Object::Equals(m_" + structType.GetFieldName(i).ToLower() + ", other->" + structType.GetFieldName(i) + ")");
                            }
                            builder.AppendLine(";");
                        }
builder.AppendLine(@"		}");
                        if (IsDisposable(userType))
                        {
builder.AppendLine(@"		~" + userType.Name + @"()
		{
			disposed = true;
			this->!" + userType.Name + @"();
		}
	protected:
		!" + userType.Name + @"()
		{");
                            for (int i = 0; i < structType.FieldCount; ++i)
                            {
                                if (IsDisposable(structType.GetFieldType(i)))
                                    builder.AppendLine("\t\t\tdelete m_" + structType.GetFieldName(i).ToLower() + ";");
                            }
            builder.AppendLine(@"		}");
                        }
builder.AppendLine(@"	private:");
                        for (int i = 0; i < structType.FieldCount; ++i)
                        {
                            builder.AppendLine("\t\t" + GetCppCliTypeName(structType.GetFieldType(i), 1) + "\tm_" + structType.GetFieldName(i).ToLower() + ";");
                        }
                        if (IsDisposable(userType))
                            builder.AppendLine("\t\tbool\tdisposed;");
                        builder.AppendLine();
builder.AppendLine(@"	};");
                    } break;
                case UserTypeKind.Enum:
                    {
builder.AppendLine(@"	public enum class " + userType.Name + @" : int
	{");
                        Amr.EnumType enumType = userType.GetRootType().asEnumType();
                        for (int i = 0; i < enumType.ItemCount; ++i)
                        {
                            if (i > 0) builder.AppendLine(",");
                            builder.Append("\t\t" + enumType.GetItemIdent(i));
                        }
                        builder.AppendLine();
builder.AppendLine(@"	};");
                    }
                    break;
            }
        }

        private BuildProcessResult GenerateSourceCode(out StringBuilder cppBuilder, string frameworkVersion, out StringBuilder headerBuilder)
        {
            ReportProgress(GenerationStage.GeneratingSource);

            headerBuilder = new StringBuilder();
            cppBuilder = new StringBuilder();

            cppBuilder.AppendFormat(SourceIntroTemplate, AssemblyName, "", Namespace.Replace(".", "{ namespace "), ApplicationName, AssemblyVersion.ToString(4));

            cppBuilder.AppendFormat(@"
	{0}::{0}(System::String^ path)
	{{
", Class);
            cppBuilder.Append(@"		TallaRo::MRI::Executor::Load(path);
");
            cppBuilder.Append($@"		TallaRo::MRI::Executor::SetAssertionErrorThrowingMode(true);
");
            foreach (var macro in macrofilters)
            {
                string macroName; ulong macroHash;
                HashMacro(macro, out macroName, out macroHash);
                string idFieldName = GetMacroIdFieldName(macro);
                cppBuilder.AppendFormat($@"		{idFieldName} = TallaRo::MRI::Executor::InitMacro(""{macroName}"");
");
                cppBuilder.Append($@"		if ({idFieldName} < 0)
			throw gcnew System::ApplicationException(System::String::Format(""Macrofilter '{macroName}' is either missing or corrupted in '{{0}}'!"", path));
");
                cppBuilder.AppendLine();
                cppBuilder.Append($@"		if (!TallaRo::MRI::Executor::CheckMacro(""{macroName}"", {macroHash}))
			throw gcnew System::ApplicationException(System::String::Format(""Interface of the '{macroName}' macrofilter has changed in '{{0}}'.\r\nTry to generate .NET Macrofilters Interface assembly again."", path));
");
                cppBuilder.AppendLine();
            }

            cppBuilder.AppendFormat($@"		TallaRo::MRI::Executor::TryWriteMessage(TallaRo::LogLevel::Info, ""Macrofilter .NET Interface Application '{Class}' is up and running."");
");
            cppBuilder.Append(@"	}

");

            var macroDeclarations = new StringBuilder();
            var macroIdFields = new StringBuilder();
            foreach (var macro in macrofilters)
            {
                int ctr = 0;
                string summaryText;
                if (macro.IsTaskMacro())
                    summaryText = string.Format("Executes the '{0}' macrofilter until all its iterations are completed.", macro["Name"].asString().Value);
                else
                    summaryText = string.Format("Executes a single '{0}' macrofilter iteration and returns true if there are still some iterations available and false otherwise.", macro["Name"].asString().Value);

                StringBuilder paramsText = new StringBuilder();
                foreach (Struct p in macro.GetMacroPorts("Inputs").Concat(macro.GetMacroPorts("Outputs")))
                {
                    string tip = p["Tip"].asString().Value;
                    if (!String.IsNullOrEmpty(tip))
                        paramsText.AppendFormat("\r\n\t\t/// <param name=\"{0}\">{1}</param>", p["Name"].asString().Value, tip);
                }

                var macroName = macro["Name"].asString().Value;
                var macroIdFieldName = GetMacroIdFieldName(macro);
                var threadCtrFieldName = GetMacroThreadCounterFieldName(macro);

                macroIdFields.AppendFormat($"\t\tint {macroIdFieldName};\r\n");
                macroIdFields.AppendFormat($"\t\tint {threadCtrFieldName};\r\n");
                macroDeclarations.Append(
$@"
		/// <summary>
		/// {summaryText}
		/// </summary>{paramsText}
		{(macro.IsTaskMacro() ? "void" : "bool")} {macroName}(");

                cppBuilder.AppendFormat($"	{(macro.IsTaskMacro() ? "void" : "bool")} {Class}::{macroName}(");

                foreach (Struct p in macro.GetMacroPorts("Inputs"))
                {
                    if (ctr++ > 0) { macroDeclarations.Append(","); cppBuilder.Append(","); }

                    string cppType = GetCppCliTypeName(p.GetPortType());
                    macroDeclarations.AppendFormat($"\r\n\t\t\t[In] {cppType} {p["Name"].asString()}");
                    cppBuilder.AppendFormat($"\r\n\t\t[In] {cppType} {p["Name"].asString()}");
                }

                foreach (Struct p in macro.GetMacroPorts("Outputs"))
                {
                    var portType = p.GetPortType();
                    if (ctr++ > 0) { macroDeclarations.Append(","); cppBuilder.Append(","); }

                    var cppType = GetCppCliTypeName(portType);
                    var cppModifier = GetArgumentModifier(p["Name"].asString().Value, portType);
                    string icrPrefix = (GetArgumentDirection(p["Name"].asString().Value, portType) & ArgumentDirection.Output) == ArgumentDirection.Output ? "%" : String.Empty;

                    macroDeclarations.AppendFormat($"\r\n\t\t\t{cppModifier} {cppType}{icrPrefix} {p["Name"].asString()}");
                    cppBuilder.AppendFormat($"\r\n\t\t{cppModifier} {cppType}{icrPrefix} {p["Name"].asString()}");
                }
                macroDeclarations.AppendLine(");");
                cppBuilder.AppendLine(")\r\n	{");

                cppBuilder.AppendLine($"		try\r\n		{{");

                cppBuilder.Append(
$@"			if (Interlocked::Increment({threadCtrFieldName}) > 1)
				throw gcnew System::InvalidOperationException(""Cannot execute Macrofilter '{macroName}' concurrently in many threads."");
");
                cppBuilder.AppendLine(
$@"			// Prepare this function unit for execution again
			TallaRo::MRI::Executor::ReinitMacro({macroIdFieldName});");

                foreach (Struct p in macro.GetMacroPorts("Inputs"))
                {
                    var portType = p.GetPortType();
                    if (IsNotNullableReferenceType(portType))
                    {
                        cppBuilder.AppendLine($"\t\t\tif ({p["Name"].asString().Value} == nullptr)");
                        cppBuilder.AppendLine($"\t\t\t\tthrow gcnew System::ArgumentNullException(\"{p["Name"].asString().Value}\");");
                    }

                    if (HasIsDisposedProperty(portType))
                    {
                        cppBuilder.AppendLine($"\t\t\tif ({p["Name"].asString().Value} != nullptr && {p["Name"].asString().Value}->IsDisposed)");
                        cppBuilder.AppendLine($"\t\t\t\tthrow gcnew System::ObjectDisposedException(\"{p["Name"].asString().Value}\");");
                    }
                }

                foreach (Struct p in macro.GetMacroPorts("Outputs"))
                {
                    var portType = p.GetPortType();
                    if (!IsPassedByValue(portType))
                    {
                        if (IsNullableType(portType) || HasIsDisposedProperty(portType))
                        {
                            var indent = "\t\t\t";
                            if (p.GetPortName().StartsWith("diag"))
                            {
                                cppBuilder.AppendLine($"{indent}if (DiagnosticMode) {{");
                                indent += "\t";
                            }

                            if (!IsPassedByValue(portType) && !IsNullableType(portType))
                            {
                                cppBuilder.AppendLine($"{indent}if ({p["Name"].asString().Value} == nullptr)");
                                cppBuilder.AppendLine($"{indent}\tthrow gcnew System::ArgumentNullException(\"{p["Name"].asString().Value}\");");
                            }

                            if (HasIsDisposedProperty(portType))
                            {
                                cppBuilder.AppendLine($"{indent}if ({p["Name"].asString().Value} != nullptr && {p["Name"].asString().Value}->IsDisposed)");
                                cppBuilder.AppendLine($"{indent}\tthrow gcnew System::ObjectDisposedException(\"{p["Name"].asString().Value}\");");
                            }

                            if (p.GetPortName().StartsWith("diag"))
                            {
                                cppBuilder.AppendLine("\t\t\t}");
                            }
                        }
                    }
                }
                cppBuilder.AppendLine();

                if (macro["Inputs"].asList().Count > 0)
                {
                    cppBuilder.AppendLine("\t\t\t//initialize inputs");
                    int inIdx = 0;
                    foreach (Struct p in macro.GetMacroPorts("Inputs"))
                    {
                        var localWriterName = "local_" + p["Name"].asString().Value + "Writer";
                        cppBuilder.AppendLine($"\t\t\t// {p["Name"].asString().Value}");
                        cppBuilder.AppendLine($"\t\t\tBravaRex::Amr::BinaryWriter {localWriterName}(BravaRex::Amr::BinaryMode::Internal);");
                        cppBuilder.AppendLine($"\t\t\tBravaRex::Serialization::serializer<{GetCppCliTypeName(p.GetPortType())}>::Write(%{localWriterName}, {p["Name"].asString().Value}); ");
                        cppBuilder.AppendLine($"\t\t\tTallaRo::MRI::Executor::SetProcessInputStream({macroIdFieldName}, {inIdx}, {localWriterName}.Buffer.ToPointer());");
                        ++inIdx;
                    }
                }

                cppBuilder.AppendLine($"\t\t\tTallaRo::MRI::Executor::Execute({macroIdFieldName});");
                if (macro["Inputs"].asList().Count > 0)
                {
                    var hasInputAlive = false;
                    foreach (Struct p in macro.GetMacroPorts("Inputs"))
                    {
                        var portType = p.GetPortType();
                        if (IsDisposable(portType))
                        {
                            if (!hasInputAlive)
                            {
                                cppBuilder.AppendLine("\t\t\t//keep inputs alive");
                                hasInputAlive = true;
                            }
                            cppBuilder.AppendFormat("\t\t\tSystem::GC::KeepAlive({0});\r\n", p["Name"].asString().Value);
                        }
                    }
                }
                if (macro["Outputs"].asList().Count > 0)
                {
                    cppBuilder.AppendLine("\t\t\t//update outputs");
                    int iOut = 0;
                    foreach (Struct p in macro.GetMacroPorts("Outputs"))
                    {
                        var indent = "\t\t\t";
                        if (p.GetPortName().StartsWith("diag"))
                        {
                            cppBuilder.AppendLine($"{indent}if (DiagnosticMode) {{");
                            indent += "\t";
                        }

                        var localName = p["Name"].asString().Value;
                        var localPtrName = "local" + localName + "Ptr";
                        var localReaderName = "local" + localName + "Reader";

                        cppBuilder.AppendLine($"{indent}// {localName}");
                        cppBuilder.AppendLine($"{indent}auto {localPtrName} = System::IntPtr(TallaRo::MRI::Executor::GetProcessOutputStream({macroIdFieldName}, {iOut}));");
                        cppBuilder.AppendLine($"{indent}if (System::IntPtr::Zero != {localPtrName})");
                        cppBuilder.AppendLine($"{indent}{{");
                        cppBuilder.AppendLine($"{indent}\tBravaRex::Amr::BinaryReader {localReaderName}({localPtrName}, BravaRex::Amr::BinaryMode::External);");
                        cppBuilder.AppendLine($"{indent}\tBravaRex::Serialization::serializer<{GetCppCliTypeName(p.GetPortType())}>::Read(%{localReaderName}, {localName});");
                        cppBuilder.AppendLine($"{indent}}}");
                        ++iOut;

                        if (p.GetPortName().StartsWith("diag"))
                        {
                            cppBuilder.AppendLine("\t\t\t}");
                        }
                    }
                }

                if (!macro.IsTaskMacro()) cppBuilder.AppendFormat($"\t\t\treturn TallaRo::MRI::Executor::HasMoreIterations({macroIdFieldName});\r\n");
                cppBuilder.AppendLine("\t\t}");
                cppBuilder.AppendLine("\t\tfinally");
                cppBuilder.AppendLine("\t\t{");
                cppBuilder.AppendLine("\t\t\tInterlocked::Decrement(" + threadCtrFieldName + ");");
                cppBuilder.AppendLine("\t\t}");
                cppBuilder.Append("\t}\r\n\r\n");
                if (!macro.IsTaskMacro())
                {
                    macroDeclarations.Append($"\r\n\t\t/// <summary> Resets state of the '{macroName}' macrofilter.</summary>\r\n\t\tvoid Reset{macroName}();\r\n");
                    cppBuilder.Append($@"	void {Class}::Reset{macroName}()
	{{
		TallaRo::MRI::Executor::ResetExecutionUnit({macroIdFieldName});
	}}

");
                }
            }

            var userTypesBuilder = new StringBuilder();
            if (userTypes.Count > 0)
            {
                foreach (var userType in userTypes)
                {
                    if (userTypesBuilder.Length == 0)
                        userTypesBuilder.AppendLine("	// User Types");
                    GenerateTypeDeclaration(userType, userTypesBuilder);
                }
            }


            var userTypeSerializersSpecialization = GetUserTypeSerializers();

            headerBuilder.AppendFormat(HeaderTemplate, EscapeHeaderDirective(AssemblyName.ToUpperInvariant()), Namespace.Replace(".", " { namespace "), Class, macroDeclarations, userTypesBuilder.ToString(), new string('}', Namespace.Count(c => c == '.')), userTypeSerializersSpecialization, macroIdFields, "");

            // Add functions for loading assemblies required by the assemblies used in the mri executable code.
            cppBuilder.AppendFormat(AssemblyResolvingFunctionsTemplate, Class, "AVS_PROFESSIONAL_SDK5_4", "AVS_RUNTIME_PATH5_4");

            cppBuilder.AppendLine(new string('}', Namespace.Count(c => c == '.') + 1));
            return BuildProcessResult.Succeeded;
        }

        private string GetUserTypeSerializers()
        {
            var sb = new StringBuilder();
            if (userTypes.Any())
            {
                sb.AppendLine();
                sb.AppendLine($"namespace BravaRex {{ namespace Serialization {{");
                foreach (var userType in userTypes)
                {
                    if (userType.GetRootType().Kind == TypeKind.Class)
                    {
                        var structType = userType.GetRootType().asStructType();
                        var fields = new List<Tuple<string, Amr.Type>>();
                        for (int i = 0; i < structType.FieldCount; ++i)
                        {
                            fields.Add(Tuple.Create(structType.GetFieldName(i), structType.GetFieldType(i)));
                        }
                        sb.Append($"	// serializer specialization\r\n	template<> struct BravaRex::Serialization::serializer<{GetCppCliTypeName(userType)}>\r\n	{{\r\n		static void Write(BravaRex::Amr::BinaryWriter^ writer, {GetCppCliTypeName(userType)} value)\r\n		{{\r\n{fields.Select(f => $"			BravaRex::Serialization::serializer<{GetCppCliTypeName(f.Item2)}>::Write(writer, value->{f.Item1});").Aggregate((s1, s2) => s1 + "\r\n" + s2)}\r\n		}}\r\n\r\n		static void Read(BravaRex::Amr::BinaryReader^ reader, {GetCppCliTypeName(userType)} value)\r\n		{{\r\n			if (value == nullptr)\r\n				throw gcnew System::ArgumentNullException(\"value\");\r\n{fields.Select(field => (IsDisposable(field.Item2) || field.Item2.GetRootType().Kind == TypeKind.List || (IsNullableType(field.Item2)) && IsPassedByReference(field.Item2)) ? $"			BravaRex::Serialization::serializer<{GetCppCliTypeName(field.Item2)}>::Read(reader, value->{field.Item1});" : $"			value->{field.Item1} = BravaRex::Serialization::serializer<{GetCppCliTypeName(field.Item2)}>::Read<{GetCppCliTypeName(field.Item2)}>(reader);").Aggregate((s1, s2) => s1 + "\r\n" + s2)}\r\n		}}\r\n");

                        sb.Append("\r\n		template < typename Ty >\r\n		static Ty Read(BravaRex::Amr::BinaryReader^ reader)\r\n		{\r\n			auto result = gcnew typename remove_hat<Ty>::type();\r\n			Read(reader, result);\r\n			return result;\r\n		}\r\n	};\r\n");
                    }
                }
                sb.AppendLine("} }");
            }
            return sb.ToString();
        }
        
        private StringBuilder GetResourceTemplate(string templateName)
        {
            using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("TallaRo.MRI.Generator.templates." + templateName)))
                return new StringBuilder(reader.ReadToEnd());
        }

        private BuildProcessResult SaveProjectFiles(StringBuilder cppSource, StringBuilder headerSource, CompilerSettings compiler, string signingKeyPath, out string buildScriptPath)
        {
            if (compiler.IsEmpty)
                compiler = CompilerSettings.Default;

            ReportProgress(GenerationStage.CreatingProjectFiles);

            // Generate vcxproj
            var cppHeaderPath = Path.Combine(AssemblyProjectPath, AssemblyName) + ".h";
            var cppFilePath = Path.Combine(AssemblyProjectPath, AssemblyName) + ".cpp";
            var vcxprojPath = Path.Combine(AssemblyProjectPath, AssemblyName) + ".vcxproj";
            buildScriptPath = Path.Combine(AssemblyProjectPath, "build.bat");

            if (!Directory.Exists(AssemblyProjectPath)) Directory.CreateDirectory(AssemblyProjectPath);

            // h file
            using (StreamWriter headerSw = new StreamWriter(cppHeaderPath, false)) headerSw.WriteLine(headerSource.ToString());

            // cpp file
            using (StreamWriter cppSw = new StreamWriter(cppFilePath, false)) cppSw.WriteLine(cppSource.ToString());

            var platform = OSProperties.Platform == 0 ? "x64" : "win32";

            // vcxproj file
            StringBuilder project = GetResourceTemplate("vs2010vcxproj.tmpl");
            project = project.Replace(@"{GUID}", string.Format("{{{0}}}", Guid.NewGuid().ToString()))
                             .Replace(@"{NAMESPACE}", Namespace)
                             .Replace(@"{AVS_SDK_DIR}", "AVS_PROFESSIONAL_SDK5_4")
                             .Replace(@"{OUTPUT_PATH}", System.Security.SecurityElement.Escape(Path.GetDirectoryName(AssemblyPath)))
                             .Replace(@"{OUTPUT_NAME}", System.Security.SecurityElement.Escape(Path.GetFileNameWithoutExtension(AssemblyPath)))
                             .Replace(@"{WinSDKVersion}", compiler.Sdk.WindowsVersion.ToString())
                             .Replace(@"{NetFramework}", compiler.Framework.VersionString);

            if (!String.IsNullOrEmpty(signingKeyPath))
            {
                project = project.Replace(@"{ASSEMBLY_SIGNING}", @"
        <LinkKeyFile>" + System.Security.SecurityElement.Escape(signingKeyPath) + @"</LinkKeyFile>
        <LinkDelaySign>false</LinkDelaySign>");
            }
            else project = project.Replace("{ASSEMBLY_SIGNING}", String.Empty);

            project = project.Replace(@"{DEBUG}", "false");
            using (StreamWriter projectSw = new StreamWriter(vcxprojPath, false)) projectSw.WriteLine(project.ToString());

            // cmd file
            using (StreamWriter scriptSw = new StreamWriter(buildScriptPath, false))
            {
                scriptSw.WriteLine("@echo off");

                if (!compiler.Sdk.IsEmpty)
                {
                    var sdkDir = compiler.Sdk.GetBinDirectory(OSProperties.Platform);
                    if (Directory.Exists(sdkDir))
                        scriptSw.WriteLine("set PATH=%PATH%;" + sdkDir);
                }

                scriptSw.Write("\"" + compiler.MsBuild.Path + "\"");
                scriptSw.Write(" \"" + Path.GetFileNameWithoutExtension(AssemblyPath) + ".vcxproj\"");
                scriptSw.Write(" /t:rebuild");
                scriptSw.Write(" /p:Platform=" + platform);
                scriptSw.Write(" /p:Configuration=Release");
                scriptSw.Write(" /nologo /clp:Summary /v:q");
                if (!compiler.VisualStudio.IsEmpty)
                {
                    scriptSw.Write(" /p:PlatformToolset=" + compiler.VisualStudio.DefaultPlatformToolset);
                    scriptSw.Write($" /p:VisualStudioVersion={compiler.VisualStudio.Version}");
                }
                scriptSw.WriteLine();
                scriptSw.WriteLine("exit %errorlevel% /b");
            }
            return BuildProcessResult.Succeeded;
        }

        private BuildProcessResult Build(string scriptPath, string msbuildPath)
        {
            ReportProgress(GenerationStage.Compiling);
            BuildProcessResult result = BuildProcessResult.Failed;

            // We manage the script inside its own domain to ensure the compiler does not have an open handle on the source files once it's complete.
            var scriptDomain = AppDomain.CreateDomain("macrolibBuildDomain");
            try
            {
                // Start the process in the build domain.    
                ProcessStartInfo scriptStartInfo = new ProcessStartInfo()
                {
                    Domain = "macrolibBuildDomain",
                    WorkingDirectory = Path.GetDirectoryName(scriptPath),
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    // Specify exe name.
                    FileName = scriptPath,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true
                };

                using (Process process = new Process { StartInfo = scriptStartInfo, EnableRaisingEvents = true })
                {
                    process.OutputDataReceived += Process_DataReceived;
                    process.ErrorDataReceived += Process_DataReceived;

                    if (!process.Start())
                    {
                        Errors.Add(String.Format("Couldn't start build script process for msbuild at {0}", msbuildPath));
                        return BuildProcessResult.Failed;
                    }
                    process.BeginErrorReadLine();
                    process.BeginOutputReadLine();

                    int progress = 0;
                    while (!process.WaitForExit(100))
                    {
                        // Keep the process waiting to avoid race-condition on the unloading the AppDomain
                        if (isCancelPending || progress > 120000) // timeout after about 120 seconds
                        {
                            process.Kill();
                            return progress > 120000 ? BuildProcessResult.Timeout : BuildProcessResult.Cancelled;
                        }
                        progress += 100;
                    }

                    if (process.ExitCode == 0)
                    {
                        result = BuildProcessResult.Succeeded;
                        SaveSignatureCaches();
                        SaveSettingsCache();
                    }
                    else Errors.Add(String.Format("Build script exited with code {0}. msbuild path: {1}", process.ExitCode, msbuildPath));
                }

                return result;
            }
            finally
            {
                // Unload the AppDomain once the script is finished.
                AppDomain.Unload(scriptDomain);
            }
        }

        private void Process_DataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(e.Data))
            {
                Errors.Add(string.Format("{0}\n", e.Data));
            }
        }

        private void ReportProgress(GenerationStage stage)
        {
            if (ProgressChanged != null) ProgressChanged(this, new GenerationStageEventArgs() { Stage = stage });
        }

    }
}
