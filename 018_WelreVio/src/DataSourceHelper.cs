/*
 * Finds, names and validates data-source labels on macrofilter ports, and lists the outputs an
 * input port may take data from. GetOutputs and TryGetLabelSource translate between labelable
 * ports and the output ports that carry their data. ContainsLabel checks a label against every
 * labeled port in the macro that contains those outputs. CanLabelPort and the
 * CreateUniqueLabelName overloads build on that check. GetPossibleSources and the GetDataSources
 * methods list candidates in a fixed order: start ports and registers, then global parameters,
 * then outputs of instances placed before the consuming filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreVio.ProgramAnalysis;
using WelreVio.Program;
using WelreVio.Expressions;
using ZENLEVIO.Common;

namespace WelreVio
{
    /// <summary>
    /// The S : T constraint lets a list of a derived element type be handed out as IList&lt;T&gt;.
    /// The wrapper is built over the given list instead of filling a new list here.
    /// </summary>
    public static class ListExtension<T>
    {
        public static IList<T> CastAsReadOnly<S>(IList<S> list) where S : T
        {
            return new ReadOnlyCastingCollection<T, S>(list);
        }
    }

    public static class DataSourceHelper
    {
        /// <summary>
        /// Handles only Port, VariantableStartPort and MacrofilterRegister, in that order. Any
        /// other port kind, or a null data type, gives String.Empty. The data type's IsArray flag
        /// is passed to CreatePortName.
        /// </summary>
        public static string CreateLabelName(ILabelablePort port)
        {
            string rawName = String.Empty;
            PinDataType type = null;
            if (port is Port)
            {
                rawName = (port as Port).Name;
                type = (port as Port).DataType;
            }
            else if (port is VariantableStartPort)
            {
                rawName = (port as VariantableStartPort).Name;
                type = (port as VariantableStartPort).DataType;
            }
            else if (port is MacrofilterRegister)
            {
                rawName = (port as MacrofilterRegister).Name;
                type = (port as MacrofilterRegister).DataType;
            }
            return type != null ? ProgramModel.CreatePortName(rawName, type.IsArray, true) : String.Empty;
        }
        
        /// <summary>
        /// Returns null for any port kind that GetLabeledPortDetails does not recognise.
        /// </summary>
        public static PinDataType GetPortType(ILabelablePort port)
        {
            string tempStr;
            PinDataType tempType;
            if (GetLabeledPortDetails(port, out tempStr, out tempType))
                return tempType;
            else return null;
        }

        /// <summary>
        /// This is an iterator, so the null check and the ApplicationException only happen once a
        /// caller starts enumerating. They do not happen at the call itself. An OutputPort yields
        /// only itself. Every other supported kind first yields its underlying start port.
        /// </summary>
        public static IEnumerable<OutputPort> GetOutputs(this ILabelablePort port)
        {
            if (port == null)
                throw new ArgumentNullException("port");

            var output = port as OutputPort;
            if (output != null)
            {
                yield return output;
                yield break;
            }

            Macrofilter parentMacro;

            var macrofilterInput = port as MacrofilterInput;
            if (macrofilterInput != null)
            {
                yield return macrofilterInput.Port;
                parentMacro = macrofilterInput.ParentMacro;
            }
            else
            {
                var register = port as MacrofilterRegister;
                if (register != null)
                {
                    yield return register.StartPort.Port;
                    parentMacro = register.ParentMacro;
                }
                else
                {
                    var property = port as MacrofilterStartPortProperty;
                    if (property != null)
                    {
                        yield return property.Port;
                        parentMacro = property.ParentMacro;
                    }
                    else
                    {
                        throw new ApplicationException(string.Format("Cannot get outputs from {0} port.", port.GetType()));
                    }
                }
            }

            // An extra output is yielded only when this port is the macro's fork and the macro is
            // a variant step with a Nil variant among more than one variant. For example, variants
            // {Nil, A} give Count 2, so ForkWithDroppedNullability is yielded second.
            var fork = port as IForkablePort;
            if (fork != null && parentMacro.Fork == fork && parentMacro.Structure == MacroStructure.VariantStep
                && parentMacro.HasVariant(VariantLabel.Nil) && parentMacro.Variants.Count > 1)
            {
                yield return parentMacro.ForkWithDroppedNullability;
            }
        }

        /// <summary>
        /// Both out values are reset first, so a false result leaves them empty and null. Port is
        /// tested before the macrofilter kinds, so a match there takes priority.
        /// </summary>
        public static bool GetLabeledPortDetails(ILabelablePort labelablePort, out string name, out PinDataType type)
        {
            name = String.Empty;
            type = null;

            if (labelablePort is Port)
            {
                name = (labelablePort as Port).Name;
                type = (labelablePort as Port).DataType;
                return true;
            }
            
            if (labelablePort is MacrofilterInput)
            {
                name = (labelablePort as MacrofilterInput).Name;
                type = (labelablePort as MacrofilterInput).DataType;
                return true;
            }

            if (labelablePort is MacrofilterRegister)
            {
                name = (labelablePort as MacrofilterRegister).Name;
                type = (labelablePort as MacrofilterRegister).DataType;
                return true;
            }

            if (labelablePort is MacrofilterStartPortProperty)
            {
                name = (labelablePort as MacrofilterStartPortProperty).Name;
                type = (labelablePort as MacrofilterStartPortProperty).DataType;
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// The parent macro is taken from the first variant, so all variants passed in must belong
        /// to the same macro. An empty sequence is never a conflict. Names compare with
        /// OrdinalIgnoreCase, so "Image" and "image" collide. Passing validHolder excludes that
        /// port, so relabeling a port does not clash with its own current label.
        /// </summary>
        public static bool ContainsLabel(this IEnumerable<MacrofilterVariant> variants, string name, ILabelablePort validHolder = null)
        {
            if (!variants.Any())
                return false;
            var parentMacro = variants.First().ParentMacro;
            return parentMacro.Inputs.OfType<ILabelablePort>().Concat(parentMacro.Registers).Concat(parentMacro.StartPortProperties)
                .Concat(variants.SelectMany(variant => variant.InstancesWithInitialization).SelectMany(instance => instance.Outputs))
                .Where(port => validHolder != port && port.HasLabel)
                .Where(port => String.Equals(name, port.DataSourceLabel, StringComparison.OrdinalIgnoreCase)).Any();
        }

        //throws if port label name is not valid
        public static void ValidatePortLabel(this ILabelablePort port, string name)
        {
            // The message from CanLabelPort becomes the exception text.
            string failureReason;
            if (!CanLabelPort(port, name, out failureReason))
                throw new Exception(failureReason);
        }

        /// <summary>
        /// The checks run in order, and the first failure wins: identifier syntax, then uniqueness
        /// among the variants that contain the port's first output, then expression alias validity.
        /// </summary>
        public static bool CanLabelPort(this ILabelablePort port, string name, out string failureReason)
        {
            if (port == null)
                throw new ArgumentNullException("port");

            // This prefix is prepended to the syntax and uniqueness failures only. An alias
            // failure keeps just the text from IsAliasValid.
            string deprecationWarning = Translator.Tr("'{0}' is not a valid label identifier.", name);
            if (!DataHelper.IsValidIdentifier(name, out failureReason))
            {
                failureReason = deprecationWarning + " " + failureReason;
                return false;
            }

            // FirstOrDefault starts GetOutputs, so an unsupported port kind throws here. The port
            // itself is passed as validHolder so that its existing label is ignored.
            var output = port.GetOutputs().FirstOrDefault();
            if (output != null && PortHelpers.GetContainingVariants(output).ContainsLabel(name, port))
            {
                failureReason = deprecationWarning + " " + Translator.Tr("Label '{0}' is already in use.", name);
                return false;
            }

            var instanceOutput = port as FilterInstanceOutput;
            var outputType = instanceOutput?.OutputType as ExpressionOutput;
            // Applies only to filter instance outputs whose output type is an ExpressionOutput.
            if (outputType != null && !outputType.IsAliasValid(name, out failureReason, out var _))
                return false;

            return true;
        }

        /// <summary>
        /// Tries the base name, then appends 2, 3 and so on. For example, with "Image" and "Image2"
        /// taken, the result is "Image3". No port is excluded, so every existing label counts.
        /// </summary>
        public static string CreateUniqueLabelName(this IEnumerable<MacrofilterVariant> variants, string baseName)
        {
            string result = baseName;
            int suffixNumber = 2;
            while (ContainsLabel(variants, result))
            {
                result = String.Format("{0}{1}", baseName, suffixNumber++);
            }

            return result;
        }

        public static string GetNameWithoutPrefix(this Port port)
        {
            return RemoveNamePrefix(port.Name);
        }
        
        /// <summary>
        /// At most one prefix is stripped, and matching is case-sensitive. For example, "inImage"
        /// gives "Image", "outRegion" gives "Region", and "prevValue" gives "Value". A name with
        /// none of the prefixes is returned unchanged.
        /// </summary>
        public static string RemoveNamePrefix(string baseName)
        {
            if (baseName.StartsWith("in"))
                baseName = baseName.Substring(2);
            else if (baseName.StartsWith("out") || baseName.StartsWith("reg"))
                baseName = baseName.Substring(3);
            else if (baseName.StartsWith("prev") || baseName.StartsWith("next") || baseName.StartsWith("diag"))
                baseName = baseName.Substring(4);
            return baseName;
        }

        /// <summary>
        /// An underscore is prepended when the name starts with a digit. For example, "in3Points"
        /// with removePrefix gives "3Points" and then "_3Points". For an empty string,
        /// FirstOrDefault yields '\0', which is not a digit, so the result stays empty.
        /// </summary>
        public static string RefineLabelBaseName(string baseName, bool removePrefix)
        {
            if (removePrefix)
                baseName = RemoveNamePrefix(baseName);
            if (char.IsDigit(baseName.FirstOrDefault()))
                baseName = "_" + baseName;
            return baseName;
        }

        /// <summary>
        /// First() throws if the port yields no outputs. Without a property path, the base is the
        /// output name with its prefix stripped. Otherwise the base is the last property segment,
        /// kept unstripped. Uniqueness is then checked across the variants containing that output.
        /// </summary>
        public static string CreateUniqueLabelName(this ILabelablePort port)
        {
            var output = port.GetOutputs().First();
            string baseName = output.Property.IsEmpty ? output.Name : output.Property.Last();
            baseName = RefineLabelBaseName(baseName, output.Property.IsEmpty);
            return PortHelpers.GetContainingVariants(output).CreateUniqueLabelName(baseName);
        }

        /// <summary>
        /// Gives true only when a label source exists and actually has a label. Otherwise the out
        /// value is null.
        /// </summary>
        public static bool HasLabel(Port sourcePort, out ILabelablePort labelable)
        {
            labelable = null;
            if (TryGetLabelSource(sourcePort, out labelable) && !labelable.HasLabel)
                labelable = null;
            return labelable != null;
        }
           

        /// <summary>
        /// Maps variant-level ports to the macro-level object that owns the label: variant inputs
        /// to their parent, register start and end ports to the register, and start-port properties
        /// to their parent. A dropped-nullability port resolves through its parent's port, which
        /// may recurse.
        /// </summary>
        public static bool TryGetLabelSource(Port sourcePort, out ILabelablePort labelable)
        {
            labelable = null;
            if (sourcePort is ILabelablePort portLabelable)
            {
                labelable = portLabelable;
            }
            else if (sourcePort is MacrofilterVariantInput variantInput)
            {
                labelable = variantInput.Parent;
            }
            else if (sourcePort is RegisterVariantStartPort registerStart)
            {
                labelable = registerStart.Register;
            }
            else if (sourcePort is RegisterVariantEndPort registerEnd)
            {
                labelable = registerEnd.Register;
            }
            else if (sourcePort is MacrofilterVariantStartPortProperty property)
            {
                labelable = property.Parent;
            }
            else if (sourcePort is DroppedNullabilityInputPort droppedNullability)
            {
                labelable = GetLabelSource(droppedNullability.Parent.Port);
            }

            return (labelable != null);
        }
           
        /// <summary>
        /// Returns null when TryGetLabelSource finds no owner.
        /// </summary>
        public static ILabelablePort GetLabelSource(this Port sourcePort)
        {
            ILabelablePort labelable;
            if (TryGetLabelSource(sourcePort, out labelable))
                return labelable;
            else return null;
        }

        public static PortPath[] GetPossibleSources(InputPort input, bool checkProperties, MacrofilterVariant defaultParentVariant = null)
        {
            // With no parent program there is no conversion analyser. Compatibility then falls
            // back to an exact match with the input type or its basic type.
            var connectionAnalyser = input.ParentProgram != null
                ? new Program.ConnectionAnalayser(input.ParentProgram.ConversionsProvider)
                : null;
            bool CheckTypeCompatibility(PinDataType type)
            {
                return connectionAnalyser == null
                    ? type == input.DataType.GetBasicType() || type == input.DataType
                    : connectionAnalyser.GetConnectionMode(type, input.DataType).IsValid;
            }

            FilterInstanceInput instanceInput = input as FilterInstanceInput;
            VariantEndPort end = input as VariantEndPort;
            MacrofilterVariant variant;
            if (instanceInput != null)
            {
                variant = PortHelpers.IsParentVariantApplicable(instanceInput) ? instanceInput.ParentMacroVariant : null;
            }
            else if (end != null)
            {
                variant = end.ParentMacroVariant;
            }
            else
            {
                variant = defaultParentVariant;
            }

            // Only filter instance inputs and variant end ports have sources. Every other input
            // kind gets an empty array.
            if (instanceInput == null && end == null)
                return Array.Empty<PortPath>();

            var program = input.ParentProgram;

            List<PortPath> portPathes = new List<PortPath>();

            IEnumerable<VariantStartPort> startPorts;
            // When no variant applies, start ports are gathered from the macro itself: its
            // variantable inputs, start-port properties and register start ports.
            if (variant != null)
                startPorts = variant.VariantStartPorts;
            else
                startPorts = instanceInput.ParentMacro.Inputs.OfType<VariantableStartPort>().Concat(instanceInput.ParentMacro.StartPortProperties)
                                .Concat(instanceInput.ParentMacro.Registers.Select(r => r.StartPort))
                                .Select(port => port.Port).ToList();
            foreach (var startPort in startPorts)
            {
                // With checkProperties set, start ports already pointing at a property are not
                // offered directly. Instead, each plain start port is expanded into its
                // properties, skipping status, statistics and hidden ones.
                if ((!checkProperties || startPort.Property.IsEmpty) && CheckTypeCompatibility(startPort.DataType))
                    portPathes.Add(PortPath.Create(startPort));
                if (checkProperties && startPort.Property.IsEmpty)
                    foreach (var property in startPort.DataType.GetAllProperties(OutputPropertyFamily.All).Where(p => !p.IsStatus && !p.IsStatistics && !p.IsHidden))
                        if (CheckTypeCompatibility(property.Type))
                            portPathes.Add(PortPath.Create(startPort, property.FullName));
            }

            // A private global parameter is offered only to inputs in the same module as the
            // parameter.
            if (program != null)
                foreach (var global in program.AllGlobalParameters)
                    if (global.Access != GlobalParameterAccess.Private || global.ParentModule == input.ParentModule)
                        if (CheckTypeCompatibility(global.DataType))
                            portPathes.Add(PortPath.Create(global));

            IEnumerable<FilterInstance> instancesWithInitialization;
            if (variant != null)
                instancesWithInitialization = variant.InstancesWithInitialization;
            else if (instanceInput != null)
                instancesWithInitialization = instanceInput.ParentSection.Instances;
            else
                instancesWithInitialization = Array.Empty<FilterInstance>();

            if (instanceInput != null)
            {
                // Only instances before the input's own filter are kept, compared by reference.
                // This stops a filter from feeding itself or a later filter. If the filter is
                // absent from the list, all instances remain.
                instancesWithInitialization = instancesWithInitialization.TakeWhile(i => !ReferenceEquals(i, instanceInput.ParentFilter)).ToList();
            }

            foreach (var instance in instancesWithInitialization)
            {
                foreach (var instanceOutput in instance.Outputs)
                {
                    // Virtual outputs are offered as whole values only when properties are not
                    // being expanded.
                    if (!checkProperties || !instanceOutput.IsVirtual)
                        if (CheckTypeCompatibility(instanceOutput.DataType))
                            portPathes.Add(PortPath.Create(instanceOutput));
                    if (checkProperties && !instanceOutput.IsVirtual)
                    {
                        if (checkProperties)
                            foreach (var property in instanceOutput.GetAllProperties(OutputPropertyFamily.Extension | OutputPropertyFamily.ArrayExtensions
                                    | OutputPropertyFamily.TypeFields | OutputPropertyFamily.Status | OutputPropertyFamily.NilExtensions))
                                if (property.Family != OutputPropertyFamily.Status || instance.FindOutput(String.Format("{0}.{1}", instanceOutput, property.Name)) != null)
                                    if (CheckTypeCompatibility(property.Type))
                                    {
                                        // The property's path segments are joined with dots, for
                                        // example a field inside an extension becomes "A.B".
                                        string propertyName = string.Join(".", property.GetFullName().ToArray());
                                        portPathes.Add(PortPath.Create(instanceOutput, propertyName));
                                    }
                    }
                }
            }

            return portPathes.ToArray();
        }

        /// <summary>
        /// Candidates are yielded in this order: visible global parameters, the current external
        /// source if already connected, macro inputs, start-port properties, register start ports,
        /// then outputs of earlier instances.
        /// </summary>
        public static IEnumerable<OutputPort> GetDataSourcesForInstancePort(FilterInstanceInput input)
        {
            var instance = input.ParentFilter;
            var program = input.ParentProgram;
            // This index is used with Take so that only instances placed before this one are
            // considered.
            int index = instance.FindInstanceIndex();
            foreach (var globalParam in program.AllGlobalParameters)
                if(globalParam.Access != GlobalParameterAccess.Private || globalParam.ParentModule == input.ParentModule)
                    if (input.CanConnectWith(globalParam, out _))
                        yield return globalParam;

            // Keeps an existing connection to an external non-global source in the list, since
            // globals were already yielded above.
            if (input.IsConnected && input.Connection.SourcePort is GlobalParameterPort == false
                && program.Externals.Contains(input.Connection.SourcePort))
                yield return input.Connection.SourcePort;

            var macro = input.ParentMacro;

            foreach (var mti in macro.Inputs)
                if (input.CanConnectWith(mti.Port, out _))
                    yield return mti.Port;

            foreach (var ssp in macro.StartPortProperties)
                if (input.CanConnectWith(ssp.Port, out _))
                    yield return ssp.Port;

            foreach (var reg in macro.Registers)
                if (input.CanConnectWith(reg.StartPort.Port, out _))
                    yield return reg.StartPort.Port;


            IEnumerable<FilterInstance> instancesWithInitialization;
            // Outside the initialization section, the instances come from the input's variant.
            // With no variant, enumeration stops after the register ports. In the initialization
            // section, the macro's initialization instances are used.
            if (!input.ParentSection.IsInitialize)
            {
                var variant = input.ParentMacroVariant;
                if (variant != null)
                    instancesWithInitialization = variant.InstancesWithInitialization.Take(index);
                else
                    yield break;
            }
            else
            {
                instancesWithInitialization = macro.SectionInitialization.Instances.Take(index);
            }

            foreach (var instanceBefore in instancesWithInitialization)
            {
                foreach (var output in instanceBefore.Outputs)
                {
                    if (input.CanConnectWith(output, out _))
                        yield return output;
                }
            }

        }

        /// <summary>
        /// Every instance output in the variant is a candidate, with no position limit. Like the
        /// variant's inputs, start-port properties and register start ports, each is yielded only
        /// if the end port can connect to it.
        /// </summary>
        public static IEnumerable<OutputPort> GetDataSourcesForEndPort(VariantEndPort endport)
        {
            var variant = endport.ParentMacroVariant;
            foreach (var vsp in variant.Inputs)
                if (endport.CanConnectWith(vsp, out _))
                    yield return vsp;
            foreach (var vep in variant.VariantStartProperties)
                if (endport.CanConnectWith(vep, out _))
                    yield return vep;
            foreach (var vsr in variant.RegisterStartPorts)
                if (endport.CanConnectWith(vsr, out _))
                    yield return vsr;
            foreach (var instance in variant.Instances)
            {
                foreach (var output in instance.Outputs)
                {
                    if (endport.CanConnectWith(output, out _))
                        yield return output;
                }
            }
        }
    }
}
