namespace WelreVio.Program
{
    using Repository;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Full path to a port, that consists of module name, type and name of filter it is connected to, and port name type and name.
    /// Supports only global level filters and ports (no macrofilters!)
    /// </summary>
    [DebuggerDisplay("{Path}")]
    public readonly struct PortPath : IEquatable<PortPath>
    {
        private readonly string _moduleName;
        private readonly string _macrofilterName;

        /// <summary>
        /// Index of macrofilter variant
        /// </summary>
        private readonly int? _variantIndex;

        /// <summary>
        /// Index of filter instance
        /// </summary>
        private readonly int? _filterInstanceIndex;

        /// <summary>
        /// Name of port (without property)
        /// </summary>
        private readonly string _name;
        private readonly PortPropertyName _property;
        private readonly PortKind _kind;

        /// <summary>
        /// Whether current object is empty
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // A path lacking a module name or a port name is empty, whatever else it holds.
                return string.IsNullOrEmpty(_name) || string.IsNullOrEmpty(_moduleName);
            }
        }

        /// <summary>
        /// PortPath of port which is not valid.
        /// Use in case of search operations
        /// </summary>
        public static PortPath Empty { get; } = new PortPath();

        public PortKind Kind => _kind;

        /// <summary>
        /// Full path of referenced port
        /// </summary>
        public string Path
        {
            get
            {
                if (IsEmpty)
                {
                    return string.Empty;
                }

                var sb = new StringBuilder();
                sb.Append(_moduleName);
                sb.Append("::");
                // Example: "Mod::Macro.[1].(3).port.x" for variant 1 and filter instance 3; global
                // parameters give "Mod::port".
                if (!string.IsNullOrEmpty(_macrofilterName))
                {
                    sb.Append(_macrofilterName);
                    sb.Append(".");

                    if (_variantIndex.HasValue)
                    {
                        sb.Append($"[{_variantIndex.Value}].");
                    }

                    if (_filterInstanceIndex.HasValue)
                    {
                        sb.Append($"({_filterInstanceIndex}).");
                    }
                }

                sb.Append(_name);
                if (!_property.IsEmpty)
                {
                    sb.Append(".");
                    sb.Append(_property);
                }

                return sb.ToString();
            }
        }

        public PortPropertyName Property => _property;

        /// <summary>
        /// Name of a port without property, e.g. for path "MyModule::MyMacro.port" it will be "port"
        /// </summary>
        public string Name => _name;

        /// <summary>
        /// Initializes a new instance of the <see cref="PortPath"/> structure.
        /// </summary>
        /// <param name="moduleName">module name</param>
        /// <param name="macrofilterName">macrofilter name</param>
        /// <param name="variantIndex">variant index</param>
        /// <param name="filterInstanceIndex">filter instance index</param>
        /// <param name="name">name of the port - without property, e.g. port.x.y and port.z are the same.</param>
        /// <param name="property">name of the port property</param>
        /// <param name="kind">kind of port path</param>
        private PortPath(string moduleName, string macrofilterName, int? variantIndex, int? filterInstanceIndex, string name, PortPropertyName property, PortKind kind)
        {
            _moduleName = moduleName;
            _macrofilterName = macrofilterName;
            _variantIndex = variantIndex;
            _filterInstanceIndex = filterInstanceIndex;
            _name = name;
            _property = property;
            _kind = kind;
        }

        /// <summary>
        /// Creates <see cref="PortPath"/> from <see cref="FilterInstanceOutput"/> 
        /// </summary>
        /// <param name="port">a port for which to create a newly initialized <see cref="PortPath"/> instance</param>
        /// <returns>newly initialized <see cref="PortPath"/> instance</returns>
        public static PortPath Create(FilterInstanceOutput port)
        {
            var moduleName = port.ParentFilter.ParentModule.Name;
            var macrofilterName = port.ParentFilter.ParentMacro.Name;
            // The variant index is recorded only when the filter's section has a parent variant;
            // otherwise the path points at the initialization section.
            int? variant = port.ParentFilter.ParentSection.HasParentVariant ? port.ParentFilter.ParentVariant.FindVariantIndex() : null;
            // Outputs of expression filters are marked as formula outputs; the kind is not part of
            // equality.
            var kind = port.ParentFilter.FilterType.FilterKind == FilterKind.ExpressionsFilter ? PortKind.FormulaOutput : PortKind.FilterOutput;
            var instanceIndex = port.ParentFilter.FindInstanceIndex();

            return new PortPath(moduleName, macrofilterName, variant, instanceIndex, port.PropertyBaseName, port.Property, kind);
        }

        /// <summary>
        /// Creates <see cref="PortPath"/> from <see cref="FilterInstanceOutput"/> with additional property
        /// </summary>
        /// <param name="port">a port for which to create a newly initialized <see cref="PortPath"/> instance</param>
        /// <param name="property">additional property</param>
        /// <returns>newly initialized <see cref="PortPath"/> instance</returns>
        public static PortPath Create(FilterInstanceOutput port, PortPropertyName property)
        {
            var totalProperty = port.Property + property;

            // Just to validate that a property is correct
            port.ParentFilter.FindOutput(port.PropertyBaseName + "." + totalProperty.ToString());

            var moduleName = port.ParentFilter.ParentModule.Name;
            var macrofilterName = port.ParentFilter.ParentMacro.Name;
            int? variant = port.ParentFilter.ParentSection.HasParentVariant ? port.ParentFilter.ParentVariant.FindVariantIndex() : null;
            var kind = port.ParentFilter.FilterType.FilterKind == FilterKind.ExpressionsFilter ? PortKind.FormulaOutput : PortKind.FilterOutput;
            var instanceIdx = port.ParentFilter.FindInstanceIndex();

            return new PortPath(moduleName, macrofilterName, variant, instanceIdx, port.PropertyBaseName, totalProperty, kind);
        }

        public static PortPath Create(FilterInstanceInput port)
        {
            var moduleName = port.ParentFilter.ParentModule.Name;
            var macrofilterName = port.ParentFilter.ParentMacro.Name;
            int? variant = port.ParentFilter.ParentSection.HasParentVariant ? port.ParentFilter.ParentVariant.FindVariantIndex() : null;
            var instanceIndex = port.ParentFilter.FindInstanceIndex();

            return new PortPath(moduleName, macrofilterName, variant, instanceIndex, port.PropertyBaseName, port.Property, PortKind.FilterInstanceInput);
        }

        public static PortPath Create(GlobalParameterBase parameter)
        {
            var name = parameter.FullLocationDescription;
            PortKind kind;

            if (parameter is LinkParameterPort linkParameter)
            {
                kind = PortKind.Link;
                // Only the file name is kept, so links to files with the same name in different
                // folders produce equal paths.
                name = System.IO.Path.GetFileName(linkParameter.Path); // Full path is not supported, just the file name
            }
            else if (name.StartsWith("HMI."))
            {
                kind = PortKind.HMIOutput;
                // Removes the "HMI." prefix so the stored name is relative, for example
                // "HMI.Button" becomes "Button".
                name = name.Substring("HMI.".Length);
            }
            else
            {
                name = parameter.Name;
                kind = PortKind.GlobalParameter;
            }

            return new PortPath(parameter.ParentModule.Name, null, null, null, name, PortPropertyName.Empty, kind);
        }

        /// <summary>
        /// Creates <see cref="PortPath"/> from <see cref="VariantStartPort"/>
        /// </summary>
        /// <param name="startPort">a port for which to create a newly initialized <see cref="PortPath"/> instance</param>
        /// <returns>newly initialized <see cref="PortPath"/> instance</returns>
        public static PortPath Create(VariantStartPort startPort)
        {
            var moduleName = startPort.ParentModule.Name;
            var macrofilterName = startPort.ParentMacro.Name;
            // A start-port property is named after its base port, so the property is held in
            // Property and not repeated in the name.
            var name = (startPort as MacrofilterVariantStartPortProperty)?.BasePort.Name ?? startPort.Name;

            return new PortPath(moduleName, macrofilterName, null, null, name, startPort.Property, PortKind.VariantStartPort);
        }

        /// <summary>
        /// Creates <see cref="PortPath"/> from <see cref="VariantStartPort"/> with additional property
        /// </summary>
        /// <param name="startPort">a port for which to create a newly initialized <see cref="PortPath"/> instance</param>
        /// <param name="propertyName">additional property</param>
        /// <returns>newly initialized <see cref="PortPath"/> instance</returns>
        public static PortPath Create(VariantStartPort startPort, PortPropertyName propertyName)
        {
            var moduleName = startPort.ParentModule.Name;
            var macrofilterName = startPort.ParentMacro.Name;
            var name = (startPort as MacrofilterVariantStartPortProperty)?.BasePort.Name ?? startPort.Name;

            return new PortPath(moduleName, macrofilterName, null, null, name, startPort.Property + propertyName, PortKind.VariantStartPort);
        }

        /// <summary>
        /// Creates <see cref="PortPath"/> from <see cref="VariantEndPort"/>
        /// </summary>
        /// <param name="endPort">a port for which to create a newly initialized <see cref="PortPath"/> instance</param>
        /// <returns>newly initialized <see cref="PortPath"/> instance</returns>
        public static PortPath Create(VariantEndPort endPort)
        {
            var moduleName = endPort.ParentModule.Name;
            var macrofilterName = endPort.ParentMacro.Name;
            var name = (endPort as MacrofilterVariantEndPortProperty)?.BaseVariantPort.Name ?? endPort.Name;
            var variant = endPort.ParentMacroVariant.FindVariantIndex();

            // End ports always carry their variant index, while start ports never do.
            return new PortPath(moduleName, macrofilterName, variant, null, name, endPort.Property, PortKind.VariantEndPort);
        }

        public bool Exist(ProgramModel model)
        {
            return TryFind(this, model, out _);
        }

        public Port Find(ProgramModel model)
        {
            return TryFind(this, model, out var port) ? port : null;
        }

        public bool TryFind(ProgramModel model, out Port port)
        {
            return TryFind(this, model, out port);
        }

        private static bool TryFind(PortPath path, ProgramModel model, out Port port)
        {
            port = null;
            var module = model.ModulesWithMain.FirstOrDefault(m => m.Name == path._moduleName);
            if (module is null)
            {
                return false;
            }

            // Without a macrofilter name the path points at a global parameter, found by module
            // and name; a property is not used.
            if (string.IsNullOrEmpty(path._macrofilterName))
            {
                port = model.AllGlobalParameters.FirstOrDefault(p => p.ParentModule == module && p.Name == path._name);

                return port is object;
            }

            var macrofilter = module.Macrofilters.FirstOrDefault(m => m.Name == path._macrofilterName);
            if (macrofilter is null)
            {
                return false;
            }

            MacrofilterVariant variant;
            if (path._variantIndex is int index)
            {
                // An index outside the variant list gives null, so lookup fails quietly instead of
                // throwing.
                variant = macrofilter.Variants.ElementAtOrDefault(index);
                if (variant is null)
                {
                    return false;
                }
            }
            else
            {
                variant = null;
            }

            var fullName = path._name;
            if (!path._property.IsEmpty)
            {
                fullName = $"{fullName}.{path._property}";
            }

            if (path._filterInstanceIndex is int filterInstanceIndex)
            {
                var instance = variant is object
                    ? variant.InstancesWithInitialization.ElementAtOrDefault(filterInstanceIndex)
                    : macrofilter.SectionInitialization.Instances.ElementAtOrDefault(filterInstanceIndex);
                if (instance is null)
                {
                    return false;
                }

                port = instance.Ports.FirstOrDefault(p => p.Name == fullName);
            }
            else if (variant is object)
            {
                // Start ports are searched before end ports, so on a name clash the start port
                // wins.
                port = variant.VariantStartPorts.OfType<Port>().FirstOrDefault(p => p.Name == fullName) ?? variant.VariantEndPorts.FirstOrDefault(p => p.Name == fullName);
            }
            else
            {
                port = macrofilter.FindStartPort(fullName);
            }

            return port is object;
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">Another object to compare to.</param>
        /// <returns></returns>
        public bool Equals(PortPath other)
        {
            // Any two empty paths are equal, even when their other fields differ.
            if (other.IsEmpty)
            {
                return IsEmpty;
            }
            else if (IsEmpty)
            {
                return other.IsEmpty;
            }

            return this._moduleName == other._moduleName && this._macrofilterName == other._macrofilterName &&
                this._variantIndex == other._variantIndex && this._filterInstanceIndex == other._filterInstanceIndex &&
                this._name == other._name && this._property.Equals(other._property);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            return obj is PortPath && Equals((PortPath)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Just some random value
            return -5555331 ^ (_name?.GetHashCode() ?? 0) ^ _property.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="string" /> that represents this instance.</returns>
        public override string ToString()
        {
            // Gives a fixed string, not the path; use Path for the text.
            return "PortPath";
        }

        /// <summary>
        /// Creates path without port property
        /// </summary>
        /// <returns>New <see cref="PortPath"/> without property</returns>
        public PortPath GetBasePortPath()
        {
            // An empty path, or one without a property, is already the base path.
            if (_property.IsEmpty || IsEmpty)
            {
                return this;
            }

            return new PortPath(_moduleName, _macrofilterName, _variantIndex, _filterInstanceIndex, _name, PortPropertyName.Empty, _kind);
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="p1">The p1.</param>
        /// <param name="p2">The p2.</param>
        /// <returns>
        /// Result of the operator.
        /// </returns>
        public static bool operator ==(PortPath p1, PortPath p2) => p1.Equals(p2);

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="p1">The p1.</param>
        /// <param name="p2">The p2.</param>
        /// <returns>
        /// Result of the operator.
        /// </returns>
        public static bool operator !=(PortPath p1, PortPath p2) => !p1.Equals(p2);
    }
}
