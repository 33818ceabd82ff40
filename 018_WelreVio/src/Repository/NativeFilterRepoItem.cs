/*
 * Builds a repository entry for one native filter from its Amr description struct and serves the
 * parsed values through read-only properties. FromAmr is the only way to create an instance. It
 * reads scalar attributes and the filter group first, then converts each input and output port,
 * applying singleton, conditional-data, hidden-state, labeling and autoconnect settings. After the
 * port lists are stored on the item, it derives alignments, array synchronization attributes and
 * plugin configurations, which look ports up through the item itself. The attribute helpers all
 * scan the same "Attributes" list of Name/Value (and sometimes Parameter) structs.
 */
namespace WelreVio.Repository
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Text.RegularExpressions;
	using Amr;
	using String = System.String;
	using Enum = System.Enum;
	using Program;
	using Program.Autoconnect;
	using ZENLEVIO.Common;

	[System.Diagnostics.DebuggerDisplay("Name = {name}")]
	public class NativeFilterRepoItem : IRepoItem
	{
		/// <summary>
		/// Stays Empty unless the description carries a non-blank FilterGroup attribute.
		/// </summary>
		private RepoGroupDescription groupDescription = RepoGroupDescription.Empty;

		private string name, category, shortName, tip, usageTip, tags, hints, codeGenInfo, autoPreviewInfo;
		private FilterType filterType;
		private bool isTemplate;
		private UserLevel userLevel;
		/// <summary>
		/// Null when the DefaultSection attribute is missing or does not parse as an enum value.
		/// </summary>
		private MacrofilterVariantSectionType? defaultSection;
		private bool isGrabImage;
		private bool isReversible;
		private bool isDisabledInLite;
		private bool isArrayExecutionAllowed;
		private bool isOfflineExecutionEnabled;
		private bool isWeakFilter;
		private string customHelpUrl;
		private bool disableAutoLabeling;
		private string defaultEditor;

		private string sourceLibraryName, sourceLibraryDisplayName;
		private string[] licenseModules;
		private bool requiresAdditionalLicense;
		private bool threadUnsafe;
		private string threadUnsafeAlias;

		private Image icon16, icon24, icon32, icon48;
		/// <summary>
		/// Modules listed here do not count toward requiresAdditionalLicense; any other module name
		/// in the Module attribute does.
		/// </summary>
		private static readonly string[] nonCommericalModules = new string[] {
			"FoundationLite",
			"OpenCV",
			"ThirdParty",
			"Genicam",
		};

		private IList<IRepoInput> inputs;
		private IList<IRepoOutput> outputs;

		private IList<AlignedRepoPortSet> alignments;
		private IList<PluginConfiguration> pluginConfigurations;

		private RepoItemArraySyncAttributes arraySyncAttributes;

		public Image IconDescription { get; internal set; }

		private MacroAccess access;

		/// <summary>
		/// Private so that instances are only created and filled by FromAmr.
		/// </summary>
		private NativeFilterRepoItem()
		{
		}

		/// <summary>
		/// Returns null instead of throwing when a port name breaks the naming rule: inputs must
		/// start with "in", outputs with "out" or "diag". Callers must therefore handle a null
		/// result. An empty Name throws instead.
		/// </summary>
		internal static NativeFilterRepoItem FromAmr(string libName, Amr.Struct desc, Image imageBig, Image imageSmall, MacroAccess access)
		{
			NativeFilterRepoItem result = new NativeFilterRepoItem();

			result.sourceLibraryName = libName;
			result.sourceLibraryDisplayName = FiltersLibraryLoader.GetLibraryDisplayName(libName);
			result.name = desc["Name"].asString().Value;
			result.category = GetAttribute(desc, "Category");
			result.usageTip = GetAttribute(desc, "UsageTip");
			result.defaultEditor = GetAttribute(desc, "DefaultEditor");
			result.shortName = GetAttribute(desc, "ShortName");

			// FilterGroup is "Name<Option> [default] [ShortName<ShortOption>] [## description]".
			// For example, "Threshold<Basic> default Thr<B> ## Simple" yields Name "Threshold",
			// Option "Basic", default true, ShortName "Thr", ShortOption "B" and description
			// "Simple".
			string filterGroup = GetAttribute(desc, "FilterGroup").Trim();
			if (filterGroup.Length > 0)
			{
				string description = null;
				// The description is cut off before the regex runs, so text after "##" can never
				// be taken as part of a name or option.
				if (filterGroup.Contains("##"))
				{
					var splitIndex = filterGroup.IndexOf("##");
					description = filterGroup.Substring(splitIndex + 2).Trim();
					filterGroup = filterGroup.Substring(0, splitIndex).Trim();
				}
				// If the pattern does not match, every group value is an empty string, so the
				// group is still created, with empty fields and default false.
				Match regexMatch = Regex.Match(filterGroup, "(?<Name>[^<>]+)\\s*<(?<Option>[^<>]+)>(?<Default>\\s+default)?(\\s+((?<ShortName>[^<>]+)\\s*<(?<ShortOption>[^<>]+)>))?");
				string groupName = regexMatch.Groups["Name"].Value;
				string groupOption = regexMatch.Groups["Option"].Value;
				bool groupDefault = regexMatch.Groups["Default"].Value.Trim() == "default";
				string groupShortName = regexMatch.Groups["ShortName"].Value;
				string groupShortOption = regexMatch.Groups["ShortOption"].Value;

				result.groupDescription = new RepoGroupDescription(groupName, groupOption, groupDefault, description, groupShortName, groupShortOption);
			}

			result.tip = GetAttribute(desc, "Tip");
			result.tags = GetAttribute(desc, "Tags");
			result.codeGenInfo = GetAttribute(desc, "CodeGenInfo");
			result.autoPreviewInfo = GetAttribute(desc, "AutoPreview");
			result.filterType = GetEnumAttribute(desc, "FilterType", Repository.FilterType.PureFunction);
			result.userLevel = GetEnumAttribute(desc, "UserLevel", UserLevel.Basic);
			result.defaultSection = GetEnumAttribute<MacrofilterVariantSectionType>(desc, "DefaultSection");
			// These flags depend only on presence. Any non-empty value, even "false", sets them to
			// true, while a missing or empty attribute leaves them false.
			result.isGrabImage = !String.IsNullOrEmpty(GetAttribute(desc, "IsGrabImage"));
			result.isReversible = !String.IsNullOrEmpty(GetAttribute(desc, "IsReversible"));
			result.isDisabledInLite = !String.IsNullOrEmpty(GetAttribute(desc, "DisabledInLite"));
			result.isArrayExecutionAllowed = !String.IsNullOrEmpty(GetAttribute(desc, "AllowArrayExecution"));
			result.isOfflineExecutionEnabled = !String.IsNullOrEmpty(GetAttribute(desc, "AllowOfflineExecution"));
			result.isWeakFilter = !String.IsNullOrEmpty(GetAttribute(desc, "Placeholder"));
			result.customHelpUrl = GetAttribute(desc, "CustomHelpUrl");
			// Unlike the presence flags above, this one needs exactly "true".
			result.disableAutoLabeling = GetAttribute(desc, "DisableAutoLabeling") == "true";
			// Entries are split on commas and compared as written, without trimming. For example,
			// "OpenCV,Vision" leaves "Vision" after Except, so an additional license is required.
			// A missing Module attribute gives an empty array and false.
			result.licenseModules = GetAttribute(desc, "Module").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			result.requiresAdditionalLicense = result.licenseModules.Except(nonCommericalModules).Any();
			// TryGetAttribute is used here because presence alone marks the filter thread-unsafe.
			// The value "NotSet" means no alias.
			if (TryGetAttribute(desc, "ThreadUnsafe", out var alias))
			{
				result.threadUnsafe = true;
				if (alias != "NotSet")
				{
					result.threadUnsafeAlias = alias;
				}
			}

			result.icon16 = imageSmall;
			result.icon48 = imageBig;
			result.access = access;

			Amr.List inputs = desc["Inputs"].asList();
			Amr.List outputs = desc["Outputs"].asList();

			string singletons = GetAttribute(desc, "AllowedSingleton");
			string conditionalData = GetAttribute(desc, "RequiresConditionalData");
			var hiddenPorts = GetAttributeList(desc, "DefaultPortHiddenState");
			var labeledPorts = GetAttributeList(desc, "LabeledByDefault");

			if (String.IsNullOrEmpty(result.name))
				throw new InvalidOperationException("Empty name of filter reposition item.");

			if (String.IsNullOrEmpty(result.category))
				result.category = Path.GetFileNameWithoutExtension(libName);

			List<IRepoInput> resultInputs = new List<IRepoInput>(inputs.Count);
			List<IRepoOutput> resultOutputs = new List<IRepoOutput>(outputs.Count);

			// Both lists are space-separated input names. A missing attribute splits to a single
			// empty entry, which never equals a port name.
			string[] lstSingletons = singletons.Split(' ');
			string[] lstConditionals = conditionalData.Split(' ');
			var attributes = desc["Attributes"].asList();
			bool autoconnectHintsDefined = false;

			for (int i = 0; i < inputs.Count; i++)
			{
				var amrStructure = inputs[i].asStruct();
				FilterRepoInput input = FilterRepoInput.FromAmr(amrStructure);

				if (!input.Name.StartsWith("in"))
					return null;

				if (lstSingletons.Contains(input.Name))
					input.AllowedSingleton = true;
				if (lstConditionals.Contains(input.Name))
					input.RequiresConditionalData = true;

				PortDefaultHiddenState? hiddenState = GetPortHiddenState(hiddenPorts, input.Name);
				if (hiddenState != null)
					input.SetDefaultHiddenState(hiddenState.Value);

				// An input with no matching Autoconnect attribute is set to None here. This
				// matters for the pass after the loops, which only reassigns inputs when no input
				// got a hint at all.
				if (TryGetAutoconnectHint(desc, input.Name, out var hint))
				{
					input.AutoconnectHint = hint;
					autoconnectHintsDefined = true;
				}
				else
				{
					input.AutoconnectHint = AutoconnectHint.None;
				}

				resultInputs.Add(input);
			}

			for (int i = 0; i < outputs.Count; i++)
			{
				FilterRepoOutput output = FilterRepoOutput.FromAmr(outputs[i].asStruct());

				PortDefaultHiddenState? hiddenState = GetPortHiddenState(hiddenPorts, output.Name);
				if (hiddenState != null)
					output.SetDefaultHiddenState(hiddenState.Value);

				// An output is labeled when any LabeledByDefault attribute's value equals its
				// name. The Parameter part is ignored.
				bool isLabeled = labeledPorts.Any(l => l.Item1 == output.Name);
				output.LabeledByDefault = isLabeled;

				if (!output.Name.StartsWith("out") && !output.Name.StartsWith("diag"))
					return null;

				resultOutputs.Add(output);
			}

			// The lists must be stored before GetAlignments, RepoItemArraySyncAttributes.FromAmr
			// and GetPluginConfigurations run, because those find ports through the item passed to
			// them.
			result.inputs = resultInputs.AsReadOnly();
			result.outputs = resultOutputs.AsReadOnly();

			result.alignments = GetAlignments(attributes, result);

			// The null input name asks TryGetAutoconnectHint for a filter-wide entry. A bare
			// "None" attribute overrides every per-input hint set in the loop.
			if (TryGetAutoconnectHint(desc, null, out var unconditionalHint) && unconditionalHint == AutoconnectHint.None)
			{
				// unconditional none hint: set all inputs to none.
				foreach (var input in resultInputs.OfType<FilterRepoInput>())
				{
					input.AutoconnectHint = AutoconnectHint.None;
				}
			}
			else if (!autoconnectHintsDefined)
			{
				// no hints defined: main inputs get the default hint.
				foreach (var input in resultInputs.GetMainInputs().OfType<FilterRepoInput>())
				{
					input.AutoconnectHint = AutoconnectHint.Default;
				}
			}

			result.arraySyncAttributes = RepoItemArraySyncAttributes.FromAmr(attributes, result);

			// The item counts as a template as soon as any input or output has a generic type.
			result.isTemplate = resultInputs.Exists(pin => pin.Type.IsGeneric) || resultOutputs.Exists(pin => pin.Type.IsGeneric);
			result.pluginConfigurations = GetPluginConfigurations(attributes, result.inputs, result);

			return result;
		}

		/// <summary>
		/// Attribute tuples hold (Value, Parameter). The parameter names the port and the value is
		/// "Compact" or "Minimal". For example, entries ("Compact", "inA") and ("Minimal", "inA")
		/// combine into HiddenInCompact | HiddenInMinimal. Any other value throws, and a port with
		/// no entries gives null.
		/// </summary>
		private static PortDefaultHiddenState? GetPortHiddenState(List<Tuple<string, string>> hiddenPorts, string name)
		{
			var portState = hiddenPorts.Where(p => p.Item2 == name);
			if (!portState.Any())
				return null;

			PortDefaultHiddenState result = PortDefaultHiddenState.Visible;

			foreach (var port in portState)
			{
				if (port.Item1 == "Compact")
					result |= PortDefaultHiddenState.HiddenInCompact;
				else if (port.Item1 == "Minimal")
					result |= PortDefaultHiddenState.HiddenInMinimal;
				else
					throw new Exception("Invalid hidden state value");
			}

			return result;
		}

		/// <summary>
		/// The first matching Autoconnect attribute wins. An exact input name gives Default.
		/// "name:Hint" is parsed case-sensitively into the enum, so "inImage:None" gives None, and
		/// an unparsable hint throws. The bare value "None" only counts when inputName is null or
		/// empty.
		/// </summary>
		private static bool TryGetAutoconnectHint(Amr.Struct desc, string inputName, out AutoconnectHint hint)
		{
			var autoconnectAttributes = GetAttributes(desc, "Autoconnect");
			foreach (var autoconnectAttribute in autoconnectAttributes)
			{
				if (string.IsNullOrEmpty(autoconnectAttribute))
					continue;

				if (autoconnectAttribute == inputName)
				{
					hint = AutoconnectHint.Default;
					return true;
				}

				if (autoconnectAttribute.StartsWith(inputName + ":"))
				{
					var content = autoconnectAttribute.Substring(inputName.Length + 1);
					if (Enum.TryParse(content, out hint))
					{
						return true;
					}
					throw new Exception($"Unknown autoconnect hint '{content}'.");
				}

				if (string.IsNullOrEmpty(inputName) && autoconnectAttribute == "None")
				{
					hint = AutoconnectHint.None;
					return true;
				}
			}

			hint = AutoconnectHint.Default;
			return false;
		}


		/// <summary>
		/// Lazily yields the value of every attribute with the given name, in list order, so
		/// duplicates are all returned.
		/// </summary>
		private static IEnumerable<string> GetAttributes(Struct desc, string name)
		{
			Amr.List attributes = desc["Attributes"].asList();
			for (int i = 0; i < attributes.Count; i++)
			{
				var element = attributes[i];
				Amr.Struct ampEntry = element.asStruct();

				if (ampEntry["Name"].asString().ToString() == name)
				{
					yield return ampEntry["Value"].asString().ToString();
				}
			}
		}

		/// <summary>
		/// Stops at the first attribute with the given name. On a miss, value is empty and the
		/// result is false.
		/// </summary>
		private static bool TryGetAttribute(Amr.Struct desc, string name, out string value)
		{
			value = String.Empty;

			Amr.List attributes = desc["Attributes"].asList();
			for (int i = 0; i < attributes.Count; i++)
			{
				var element = attributes[i];
				Amr.Struct ampEntry = element.asStruct();

				if (ampEntry["Name"].asString().ToString() == name)
				{
					value = ampEntry["Value"].asString().ToString();
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns an empty string both for a missing attribute and for an empty one. Callers that
		/// must tell these apart use TryGetAttribute.
		/// </summary>
		private static string GetAttribute(Amr.Struct desc, string name)
		{
			if (TryGetAttribute(desc, name, out var value))
			{
				return value;
			}

			return string.Empty;
		}

		private static List<Tuple<string, string>> GetAttributeList(Amr.Struct desc, string name)
		{
			List<Tuple<string, string>> result = new List<Tuple<string, string>>();

			Amr.List attributes = desc["Attributes"].asList();
			for (int i = 0; i < attributes.Count; i++)
			{
				var element = attributes[i];
				Amr.Struct ampEntry = element.asStruct();

				if (ampEntry["Name"].asString().ToString() == name)
				{
					string value = ampEntry["Value"].asString().ToString();
					string parameter = ampEntry["Parameter"].asString().ToString();
					result.Add(Tuple.Create(value, parameter));
				}
			}

			return result;
		}

		/// <summary>
		/// Falls back to _default both when parsing fails and when the parsed result is null.
		/// </summary>
		private static T GetEnumAttribute<T>(Amr.Struct desc, string name, T _default) where T : struct
		{
			if (TryGetEnumAttribute(desc, name, out T? result) && result != null)
			{
				return result.Value;
			}

			return _default;
		}

		/// <summary>
		/// Nullable variant, used when "not set" must stay distinguishable from any enum value, as
		/// with DefaultSection.
		/// </summary>
		private static T? GetEnumAttribute<T>(Amr.Struct desc, string name, T? _default = null) where T : struct
		{
			if (TryGetEnumAttribute(desc, name, out T? result))
			{
				return result;
			}

			return _default;
		}

		private static bool TryGetEnumAttribute<T>(Amr.Struct desc, string name, out T? result) where T : struct
		{
			// Parsing ignores case. A missing attribute arrives as an empty string, which fails to
			// parse and yields null.
			if (Enum.TryParse(GetAttribute(desc, name), true, out T retVal))
			{
				result = retVal;
				return true;
			}

			result = null;
			return false;
		}

		private static IList<AlignedRepoPortSet> GetAlignments(Amr.List attributes, IRepoItem repoItem)
		{
			List<AlignedRepoPortSet> alignments = new List<AlignedRepoPortSet>();

			for (int i = 0; i < attributes.Count; i++)
			{
				var element = attributes[i];
				Amr.Struct ampEntry = element.asStruct();

				if (ampEntry["Name"].asString().Value == "Alignments")
				{
					// Value is "basePort;port1;port2…". For example, "inImage;outA;outB" aligns
					// outA and outB to inImage. An empty first entry gives a set with a null base
					// port.
					List<string> attrValues = ampEntry["Value"].asString().Value.Split(';').ToList();
					string basePortName = attrValues[0];
					attrValues.RemoveAt(0);

					IRepoPort basePort = null;
					if (!String.IsNullOrEmpty(basePortName))
					{
						// Inputs are searched before outputs, so when an input and an output share
						// a name, the input is used. An unknown name throws rather than being
						// skipped.
						basePort = repoItem.Inputs.FirstOrDefault(input => input.Name == basePortName);
						if (basePort == null)
							basePort = repoItem.Outputs.FirstOrDefault(output => output.Name == basePortName);
						if (basePort == null)
							throw new InvalidOperationException(string.Format("Alignment base port '{0}' not found in filter {1}.", basePortName, repoItem.Name));
					}

					List<IRepoPort> portSet = new List<IRepoPort>();
					// Blank entries, such as one left by a trailing ';', are skipped rather than
					// reported as missing ports.
					foreach (var portName in attrValues.Where(s => !String.IsNullOrWhiteSpace(s)))
					{
						if (repoItem.Inputs.Any(_input => _input.Name == portName))
							portSet.Add(repoItem.Inputs.First(_input => _input.Name == portName));
						else if (repoItem.Outputs.Any(_output => _output.Name == portName))
							portSet.Add(repoItem.Outputs.First(_output => _output.Name == portName));
						else
							throw new InvalidOperationException(string.Format("Aligned port '{0}' not found in filter {1}.", portName, repoItem.Name));
					}

					alignments.Add(new AlignedRepoPortSet(basePort, portSet, repoItem));
				}
			}

			return alignments;
		}

		private static IList<PluginConfiguration> GetPluginConfigurations(Amr.List attributes, IList<IRepoInput> inputs, IRepoItem repoItem)
		{
			// Only attributes with these three names produce plugin configurations. All other
			// attributes are ignored here.
			List<string> availableAttributes = new List<string>() { "DisplayData", "ClosedPath", "FileFilters" };
			List<PluginConfiguration> configurations = new List<PluginConfiguration>();

			for (int i = 0; i < attributes.Count; i++)
			{
				var attribute = attributes[i];
				var name = attribute.asStruct()["Name"].asString().Value;
				if (availableAttributes.Contains(name))
				{
					string value = attribute.asStruct()["Value"].asString().Value;

					// Value is "portName data…". For example, "inPath *.txt|*.csv" gives port
					// "inPath" and data "*.txt|*.csv". A value with no space, or with a leading
					// space, is taken whole as the port name, with empty data.
					int firstSpaceIndex = value.IndexOf(' ');
					string portName = firstSpaceIndex > 0 ? value.Substring(0, firstSpaceIndex) : value;
					string data = firstSpaceIndex > 0 ? (value.Substring(firstSpaceIndex + 1)).Trim() : String.Empty;

					// Only inputs are searched, so naming an output here throws.
					IRepoInput input = inputs.FirstOrDefault(inp => inp.Name == portName);
					if (input == null)
						throw new InvalidOperationException(String.Format("Attribute port '{0}' not found in filter '{1}'.", portName, repoItem.Name));

					PluginConfiguration config = new PluginConfiguration(input, name, data);
					configurations.Add(config);
				}
			}

			return configurations;
		}

		public string Name { get { return name; } }
		public string ShortName { get { return shortName; } }
		public string Category { get { return category; } }
		public MacroAccess Access { get { return access; } }

		/// <summary>
		/// The only settable property. FromAmr never fills this field from the description.
		/// </summary>
		public string Hints { get => hints; set => hints = value; }
		/// <summary>
		/// Tip and UsageTip pass through Translator.Tr on every read. The raw text stays stored.
		/// </summary>
		public string Tip { get { return ZENLEVIO.Common.Translator.Tr(tip); } }
		string IRepoItem.UsageTip { get => ZENLEVIO.Common.Translator.Tr(usageTip); }
		public string Tags { get { return tags; } }
		public RepoGroupDescription Group { get { return groupDescription; } }

		public string LibraryCategoryName { get { return sourceLibraryDisplayName; } }

		public FilterType FilterType { get { return filterType; } }
		public UserLevel UserLevel { get { return userLevel; } }
		public MacrofilterVariantSectionType? DefaultSection { get { return defaultSection; } }
		public bool IsGrabImage { get { return isGrabImage; } }
		public bool IsReversible { get { return isReversible; } }

		/// <summary>
		/// These are plain substring checks on Category and Name. For example, a Name ending in
		/// "Internal" is unapproved even if its category is not.
		/// </summary>
		public bool IsUnapproved { get { return this.Category.Contains("Unapproved") || this.Category.Contains("Experimental") || this.Name.Contains("Experimental") || this.Name.EndsWith("Internal"); } }
		public bool IsDeprecated { get { return this.Category.Contains("Deprecated") || this.Name.Contains("Deprecated"); } }
		public FilterKind FilterKind { get { return FilterKind.NativeFilter; } }

		//
		// specific information for native filter
		//
		public string CodeGenInfo { get { return codeGenInfo; } }
		public string AutoPreviewInfo { get { return autoPreviewInfo; } }
		/// <summary>
		/// Only PureFunction filters can be rerun. PureFunction is also the type used when the
		/// FilterType attribute is missing or unparsable.
		/// </summary>
		public bool CanRerun { get { return this.filterType == FilterType.PureFunction; } }
		public bool IsTemplate { get => isTemplate; }
		public string SourceLibraryName { get { return sourceLibraryName; } }

		//
		// icons
		//
		public Image Icon16 { get { return icon16; } }
		public Image Icon24
		{
			get
			{
				// The 24 and 32 pixel icons are made from icon48 on first request and then cached.
				// They stay null when no big image was given.
				if (this.icon24 == null && this.icon48 != null)
					this.icon24 = BitmapResizer.ResizeBitmap(this.icon48, 24, 24);
				return this.icon24;
			}
		}
		public Image Icon32
		{
			get
			{
				if (this.icon32 == null && this.icon48 != null)
					this.icon32 = BitmapResizer.ResizeBitmap(this.icon48, 32, 32);
				return this.icon32;
			}
		}
		public Image Icon48 { get { return icon48; } }

		//
		// inputs and outputs
		//
		public IList<IRepoInput> Inputs { get { return inputs; } }
		public IList<IRepoOutput> Outputs { get { return outputs; } }

		/// <summary>
		/// Re-evaluated on each enumeration, so later changes to an input's hint show up here.
		/// </summary>
		public IEnumerable<IRepoInput> AutoconnectableInputs { get { return inputs.Where(i => i.AutoconnectHint != AutoconnectHint.None); } }

		//
		// port alignments
		//
		public IList<AlignedRepoPortSet> Alignments { get { return alignments; } }

		//
		// array synchronializations
		//
		public IList<SingleFilterSynchroRepoPortsSet> SynchonizedArraysPortSets { get { return arraySyncAttributes?.SynchonizedArraysPortSets; } }

		/// <summary>
		/// These pass-throughs use ?. and yield null while arraySyncAttributes is null.
		/// </summary>
		public IList<ParallelFiltersSynchroRepoPortsSet> ParallelSynchronizedArraysPortSets { get { return arraySyncAttributes?.ParallelSynchronizedArraysPortSets; } }

		public ParallelSynchroInputsSet ParallelSynchroInputsSet { get { return arraySyncAttributes?.ParallelSynchroInputsSet; } }

		public IList<ArrayOutputWithConstSizedArray> ConstSizedArrayOutputs { get { return arraySyncAttributes?.ConstSizedArrayOutputs; } }

		public IList<CumulativeSingleFilterSynchroRepoPortsSet> CumulativeArraysPortSets { get { return arraySyncAttributes?.CumulativeArraysPortSets; } }

		public RepoItemArraySyncAttributes ArraySyncAttributes { get { return arraySyncAttributes; } }

		// plugin configurations
		public IList<PluginConfiguration> PluginConfigurations { get { return pluginConfigurations; } }

		/// <summary>
		/// Always true for native filters, independent of any parsed data.
		/// </summary>
		public bool IsValid => true;
		public bool IsDisabledInLite { get { return isDisabledInLite; } }
		public bool IsArrayExecutionAllowed { get { return isArrayExecutionAllowed; } }

		public bool IsOfflineExecutionEnabled { get { return isOfflineExecutionEnabled; } }

		public bool IsWeakFilter { get { return isWeakFilter; } }
		public string CustomHelpUrl { get { return customHelpUrl; } }
		public bool DisableAutoLabeling { get { return disableAutoLabeling; } }

		public string[] LicenseModules { get { return licenseModules; } }
		public bool RequiresAdditionalLicense { get { return requiresAdditionalLicense; } }

		public bool ThreadUnsafe { get => threadUnsafe; }

		/// <summary>
		/// Combines category and alias. For example, Category "Camera" with alias "Grab" gives
		/// "Camera (Grab)", and without an alias just "Camera".
		/// </summary>
		public string ThreadUnsafeAlias { get => string.IsNullOrEmpty(this.threadUnsafeAlias) ? this.Category : this.Category + " (" + this.threadUnsafeAlias + ")"; }

		public string DefaultEditor { get => defaultEditor; }

		public bool HasDefaultEditor { get => !String.IsNullOrEmpty(this.DefaultEditor); }

		/// <summary>
		/// Native filters accept every section type. The argument is not inspected.
		/// </summary>
		bool IRepoItem.CanUseInSection(MacrofilterVariantSectionType sectionType)
		{
			return true;
		}
	}
}
