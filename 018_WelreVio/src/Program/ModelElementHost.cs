/*
 * Wraps one program-model object (filter instance, port, connection, macrofilter, variant, HMI
 * designer and more) together with a ProgramElementType tag and an optional owning
 * MacrofilterInstance, so callers can pass different model objects around as one value type. The
 * static Create* factories check the argument, tag it and, when an instance is given, return Empty
 * if the object belongs to another macrofilter class; the TryCreate* methods pick a factory from
 * the runtime type of an object or port. The extractor properties check Type before casting
 * Object, and the Parent* members use them to walk from an element to its section, variant and
 * macrofilter. IsInCurrentProgram uses those parents to test whether the element is still in its
 * program. Equality uses only Type and the reference identity of Object.
 */
namespace WelreVio.Program
{
    using WelreVio.Expressions;
    using WelreVio.Program.Linq;
    using WelreVio.Repository;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Forms.Design;

    /// <summary>
    /// The debugger shows ToDebugDisplay without quotes (nq), so a host reads as its Type followed
    /// by the object's text, while ToString returns only the struct name.
    /// </summary>
    [DebuggerDisplay("{ToDebugDisplay(),nq}")]
    public struct ModelElementHost : IEquatable<ModelElementHost>
    {
        /// <summary>
        /// Equals compares only Type and Object, so any host with Type None and a null Object
        /// equals Empty, whatever its MacrofilterInstance. The TryCreate methods return this value
        /// when they fail.
        /// </summary>
        public static readonly ModelElementHost Empty = new ModelElementHost
        {
            Object = null,
            MacrofilterInstance = null,
            Type = ProgramElementType.None
        };

        /// <summary>
        /// The element types whose Object is a Connection. IsConnection uses this list, and the
        /// Connection extractor accepts the same four types.
        /// </summary>
        private static readonly ProgramElementType[] ConnectionElementTypes =
            new[]
            {
                ProgramElementType.ConnectionArrow,
                ProgramElementType.ConnectionLine,
                ProgramElementType.ConnectionLabel,
                ProgramElementType.ParameterPortal
            };

        /// <summary>
        /// Membership in this list, not the type's name, decides IsInputPort. For example
        /// MacrofilterVariantOutput and RegisterVariantEndPort count as inputs here.
        /// </summary>
        private static readonly ProgramElementType[] InputElementTypes = new[]
        {
            ProgramElementType.FilterInstanceInput,
            ProgramElementType.RegisterVariantEndPort,
            ProgramElementType.MacrofilterVariantOutput,
            ProgramElementType.ExpressionInstanceInput,
            ProgramElementType.HmiInput,
            ProgramElementType.MacrofilterVariantEndPortProperty,
        };

        /// <summary>
        /// Backs IsOutputPort. GlobalParameter, Queue, MacrofilterVariantInput and
        /// RegisterVariantStartPort all count as outputs through this list.
        /// </summary>
        private static readonly ProgramElementType[] OutputElementTypes = new[]
        {
            ProgramElementType.FilterInstanceOutput,
            ProgramElementType.GlobalParameter,
            ProgramElementType.Queue,
            ProgramElementType.RegisterVariantStartPort,
            ProgramElementType.MacrofilterVariantInput,
            ProgramElementType.LinkParameterPort,
            ProgramElementType.ExpressionInstanceOutput,
            ProgramElementType.DataConnectionSource,
            ProgramElementType.HmiOutput,
            ProgramElementType.MacrofilterVariantStartPortProperty,
        };

        /// <summary>
        /// Static fields initialise in textual order, so this must stay below the two arrays it
        /// concatenates; placed above them it would read null fields and type initialisation would
        /// fail. ProgramElementType.Port is added here but is in neither source array, so the Port
        /// extractor accepts a host of Type Port while IsPort is false for it.
        /// </summary>
        public static readonly ProgramElementType[] PortElementTypes = InputElementTypes
            .Concat(OutputElementTypes)
            .Concat(new[] { ProgramElementType.Port })
            .ToArray();

        /// <summary>
        /// The port types counted by IsBlockPort. Unlike PortElementTypes it leaves out
        /// GlobalParameter, Queue, LinkParameterPort, the two Hmi types and plain Port.
        /// </summary>
        private static readonly ProgramElementType[] BlockPortElementTypes = new[]
        {
            ProgramElementType.FilterInstanceInput,
            ProgramElementType.FilterInstanceOutput,
            ProgramElementType.RegisterVariantStartPort,
            ProgramElementType.RegisterVariantEndPort,
            ProgramElementType.MacrofilterVariantInput,
            ProgramElementType.MacrofilterVariantOutput,
            ProgramElementType.ExpressionInstanceInput,
            ProgramElementType.ExpressionInstanceOutput,
            ProgramElementType.MacrofilterVariantStartPortProperty,
            ProgramElementType.MacrofilterVariantEndPortProperty,
            ProgramElementType.DataConnectionSource
        };

        public bool IsEmpty
        {
            // Value comparison against Empty, so this is true exactly when Type is None and Object
            // is null.
            get { return Equals(Empty); }
        }

        /// <summary>
        /// The wrapped model object; the constructor never accepts a WeakReference. The extractors
        /// read it with an 'as' cast, so an Object whose runtime type does not match the requested
        /// type gives null, not an exception.
        /// </summary>
        public object Object { get; private set; }

        /// <summary>
        /// The owning macrofilter instance, or null. The program-level factories (macrofilter,
        /// connection line and arrow, globals, HMI, user types) always pass null. It takes no part
        /// in equality.
        /// </summary>
        public MacrofilterInstance MacrofilterInstance { get; private set; }

        /// <summary>
        /// The discriminator read by every extractor; an extractor throws
        /// ProgramElementTypeException when this does not match the types it accepts.
        /// </summary>
        public ProgramElementType Type { get; private set; }

        /// <summary>
        /// Determines whether this element is located in current program.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is in current program; otherwise, <c>false</c>.
        /// </value>
        public bool IsInCurrentProgram
        {
            get
            {
                // Each case checks that the wrapped object is still in its parent collection. A
                // failed check returns false; the cases that end in break fall through to the
                // final check that the parent variant still belongs to a macrofilter of the
                // program.
                switch (Type)
                {
                    case ProgramElementType.CommentBlock:
                    case ProgramElementType.FilterInstance:
                        // The FilterInstance extractor accepts both FilterInstance and
                        // CommentBlock, so comments get the same membership test.
                        // ParentMacrofilterVariant is null for instances in an initialize section,
                        // so such instances report false here.
                        if (ParentMacrofilterVariant == null || !ParentMacrofilterVariant.Instances.Contains(FilterInstance))
                            return false;
                        break;
                    case ProgramElementType.ConnectionArrow:
                    case ProgramElementType.ConnectionLine:
                        // A connection that was removed from the variant's AllConnections reports
                        // false even though the Connection object still exists.
                        if (ParentMacrofilterVariant == null || !ParentMacrofilterVariant.AllConnections.Contains(Connection))
                            return false;
                        break;
                    case ProgramElementType.ConnectionsRoot:
                        if (ParentMacrofilterVariant == null)
                            return false;
                        // Connections is copied to a local because a lambda inside a struct member
                        // cannot capture this. The root counts as present when any of its filtered
                        // connections is still in the variant; an empty filtered list gives false.
                        var connections = Connections;
                        if (!ParentMacrofilterVariant.AllConnections.Any(c => connections.Contains(c)))
                            return false;
                        break;
                    case ProgramElementType.MacrofilterInputs:
                    case ProgramElementType.MacrofilterOutputs:
                        // The inputs and outputs blocks wrap the variant itself, so they are
                        // present while their macrofilter still lists that variant.
                        if (ParentMacrofilter == null || !ParentMacrofilter.Variants.Contains(ParentMacrofilterVariant))
                            return false;
                        break;
                    case ProgramElementType.GlobalParameter:
                        // Global parameters need no lookup and always report true.
                        return true;
                    case ProgramElementType.Port:
                        // Uses the variant's full port set from GetAllPorts; a port removed from
                        // it reports false.
                        if (ParentMacrofilterVariant == null || !ParentMacrofilterVariant.GetAllPorts().Contains(Port))
                            return false;
                        break;
                    // other macrofilter related cases		
                    case ProgramElementType.MacrofilterInput:
                    case ProgramElementType.MacrofilterOutput:
                    	// A macrofilter input or output counts as present while its macrofilter is
                    	// still in the program's Macrofilters collection.
                    	return ParentMacrofilter.ParentProgram.Macrofilters.Contains(ParentMacrofilter);
                    case ProgramElementType.Macrofilter:
                    	// A macrofilter host is present while its program still lists it in
                    	// Macrofilters.
                    	return Macrofilter.ParentProgram.Macrofilters.Contains(Macrofilter);
                    case ProgramElementType.MacrofilterVariant:
                    	// A variant needs two checks: its macrofilter still lists it, and that
                    	// macrofilter is still in AllMacrofilters.
                    	return ParentMacrofilter.Variants.Contains(MacrofilterVariant)
                    	&& ParentMacrofilter.ParentProgram.AllMacrofilters.Contains(ParentMacrofilter);
                }

                // The fallback for every type not answered above and for the cases that ended in
                // break. Example: a FilterInstance in variant V of macrofilter M first passes the
                // Instances check, then V must appear among the variants of all macrofilters of
                // M's program.
                return ParentMacrofilter != null && ParentMacrofilter.ParentProgram.AllMacrofilters.SelectMany(macro => macro.Variants)
                    .Contains(ParentMacrofilterVariant);
            }
        }

        public bool IsBlockKind
        {
            get
            {
                // The element types that TryCreatePortHost can return, plus CommentBlock. The last
                // four wrap a MacrofilterVariant rather than a FilterInstance.
                return Type == ProgramElementType.FilterInstance ||
                       Type == ProgramElementType.CommentBlock ||
                       Type == ProgramElementType.MacrofilterInputs ||
                       Type == ProgramElementType.MacrofilterOutputs
                    || Type == ProgramElementType.AcquisitionRegister
                    || Type == ProgramElementType.ProcessingRegister;
            }
        }

        public bool IsInputPort
        {
            get { return InputElementTypes.Contains(Type); }
        }

        public bool IsOutputPort
        {
            get { return OutputElementTypes.Contains(Type); }
        }

        public bool IsPort
        {
            // Only the two direction lists count, so a host built by CreatePort (Type Port)
            // reports false here.
            get { return IsInputPort || IsOutputPort; }
        }

        public bool IsHmiOutput
        {
            get
            {
                // && binds tighter than ||, so this is true for any HmiOutput host, and for a
                // GlobalParameter host only when its object is not a GlobalParameterPort. Example:
                // a GlobalParameter host wrapping a GlobalParameterPort gives false.
                return Type == ProgramElementType.GlobalParameter && !(GlobalParameter is GlobalParameterPort)
                       || Type == ProgramElementType.HmiOutput;
            }
        }

        public bool IsConnection
        {
            get
            {
                return ConnectionElementTypes.Contains(Type);
            }
        }

        public bool IsMacrofilterInputsBlockPort
        {
            get
            {
                // True for the start-side types MacrofilterVariantInput and
                // RegisterVariantStartPort.
                return IsAnyOf(
                    ProgramElementType.MacrofilterVariantInput,
                    ProgramElementType.RegisterVariantStartPort);
            }
        }

        public bool IsMacrofilterOutputsBlockPort
        {
            get
            {
                // True for the end-side types, including the end port property.
                return IsAnyOf(
                    ProgramElementType.MacrofilterVariantOutput,
                    ProgramElementType.RegisterVariantEndPort,
                    ProgramElementType.MacrofilterVariantEndPortProperty);
            }
        }

        public bool IsBlockPort
        {
            get { return BlockPortElementTypes.Contains(Type); }
        }

        public bool IsAnyOf(params ProgramElementType[] types)
        {
            // With no arguments the array is empty, so the result is false.
            return types.Contains(Type);
        }

        /// <summary>
        /// Public, so it skips the validation and macrofilter check that the Create* factories add.
        /// The call to this() zero-initialises the struct so that the auto-properties can be
        /// assigned in the body.
        /// </summary>
        public ModelElementHost(object @object, MacrofilterInstance macrofilterInstance, ProgramElementType type)
            : this()
        {
            // A WeakReference is refused with ArgumentException because Equals compares Object by
            // reference, so each host must hold the model object itself.
            if (@object is WeakReference)
            {
                throw new ArgumentException("@object cannot be a weak reference");
            }

            Object = @object;
            Type = type;
            MacrofilterInstance = macrofilterInstance;
        }

        public static bool TryCreateFromOutput(OutputPort output, MacrofilterInstance macrofilterInstance, out ModelElementHost element)
        {
            // Case order matters: the specific subtypes are tested first and the OutputPort case
            // catches every other non-null output as a plain Port. A null output matches no type
            // pattern and falls to default, so this method returns false for null instead of
            // throwing.
            switch (output)
            {
                case FilterInstanceOutput filterInstanceOutput:
                    // FilterInstanceOutput and VariantStartPort are converted by
                    // ModelElementHostProvider.ToElementHost; its result still goes through the
                    // instance check below.
                    element = ModelElementHostProvider.ToElementHost(filterInstanceOutput, macrofilterInstance);
                    break;
                case VariantStartPort property:
                    element = ModelElementHostProvider.ToElementHost(property, macrofilterInstance);
                    break;
                case LinkParameterPort linkPort:
                    element = CreateLinkParameterPort(linkPort, macrofilterInstance);
                    break;
                case GlobalParameterBase globalParameter:
                    // Global parameters are built without an instance, so the check below never
                    // rejects them.
                    element = CreateGlobalParameter(globalParameter);
                    break;
                case OutputPort _:
                    element = CreatePort(output, macrofilterInstance);
                    break;
                default:
                    element = Empty;
                    break;
            }

            // Drops a result bound to a different instance than the one requested (reference
            // compare). This only applies when both instances are non-null, so hosts built with a
            // null instance always pass.
            if (!element.IsEmpty
                && macrofilterInstance != null
                && element.MacrofilterInstance != null
                && !ReferenceEquals(macrofilterInstance, element.MacrofilterInstance))
            {
                element = Empty;
            }

            return !element.IsEmpty;
        }

        public static bool TryCreateFromInput(InputPort input, MacrofilterInstance macrofilterInstance, out ModelElementHost element)
        {
            // Unlike TryCreateFromOutput, a null input throws here instead of returning false.
            if (input == null)
                throw new ArgumentNullException(nameof(input));

            element = Empty;
            switch (input)
            {
                // The guarded case must stay before the unguarded FilterInstanceInput case,
                // because the first matching case wins. Inputs of an expressions filter become
                // ExpressionInstanceInput, and all other filter inputs become FilterInstanceInput.
                case FilterInstanceInput filterInstanceInput when filterInstanceInput.ParentFilter.FilterType.FilterKind ==
                                                                  FilterKind.ExpressionsFilter:
                    element = CreateExpressionInstanceInput(filterInstanceInput, macrofilterInstance);
                    break;
                case FilterInstanceInput filterInstanceInput:
                    element = CreateFilterInstanceInput(filterInstanceInput, macrofilterInstance);
                    break;
                case MacrofilterVariantOutput macrofilterVariantOutput:
                    element = CreateMacrofilterVariantOutput(macrofilterVariantOutput, macrofilterInstance);
                    break;
                case RegisterVariantEndPort registerVariantEndPort:
                    element = CreateRegisterVariantEndPort(registerVariantEndPort, macrofilterInstance);
                    break;
                case ExternalInputPort hmiInput:
                    // HMI inputs are built with a null instance, so the check below lets them
                    // through.
                    element = CreateHmiInput(hmiInput);
                    break;
                case MacrofilterVariantEndPortProperty macrofilterVariantEndPortProperty:
                    element = CreateMacrofilterVariantEndPortProperty(macrofilterVariantEndPortProperty, macrofilterInstance);
                    break;
                default:
                    // Any other input becomes a generic Port host. CreatePort returns Empty when
                    // the port's ParentMacro is not the instance's macrofilter class.
                    element = CreatePort(input, macrofilterInstance);
                    break;
            }

            if (!element.IsEmpty
                && macrofilterInstance != null
                && element.MacrofilterInstance != null
                && !ReferenceEquals(macrofilterInstance, element.MacrofilterInstance))
            {
                element = Empty;
            }

            return !element.IsEmpty;
        }

        public static bool TryCreateFromPort(Port port, MacrofilterInstance macrofilterInstance, out ModelElementHost element)
        {
            // A null port, or one that is neither input nor output, gives Empty and false.
            if (port is InputPort input)
            {
                return TryCreateFromInput(input, macrofilterInstance, out element);
            }
            if (port is OutputPort output)
            {
                return TryCreateFromOutput(output, macrofilterInstance, out element);
            }
            element = Empty;
            return false;
        }

        public static bool TryCreatePortHost(Port port, MacrofilterInstance macrofilterInstance, MacrofilterVariant variant, out ModelElementHost element)
        {
            // Maps a port to the block that owns it rather than to the port. Filter ports give
            // their ParentFilter. Start and end ports give one of four block types that all wrap
            // the given variant, chosen by the port's parent: for example, a VariantStartPort
            // whose Parent is a MacrofilterInput gives MacrofilterInputs, and any other parent
            // gives AcquisitionRegister.
            switch (port)
            {
                case IFilterInstancePort filterInstancePort:
                    // Every IFilterInstancePort resolves to its ParentFilter as a FilterInstance
                    // host, and CreateFilterInstance returns Empty when that filter belongs to
                    // another macrofilter class.
                    element = CreateFilterInstance(filterInstancePort.ParentFilter, macrofilterInstance);
                    break;
                case MacrofilterVariantStartPortProperty macrofilterVariantStartPortProperty:
                    {
                        // This case is tested before the VariantStartPort case, so a start port
                        // property is routed by Parent.BasePort, not by Parent.
                        if (macrofilterVariantStartPortProperty.Parent.BasePort is MacrofilterInput)
                        {
                            element = CreateMacrofilterInputs(variant, macrofilterInstance);
                        }
                        else
                        {
                            element = CreateAcquisitionRegister(variant, macrofilterInstance);
                        }
                        break;
                    }
                case VariantStartPort variantStartPort:
                    {
                        if (variantStartPort.Parent is MacrofilterInput)
                        {
                            element = CreateMacrofilterInputs(variant, macrofilterInstance);
                        }
                        else
                        {
                            element = CreateAcquisitionRegister(variant, macrofilterInstance);
                        }
                        break;
                    }
                case MacrofilterVariantEndPortProperty macrofilterVariantEndPortProperty:
                    {
                        // End port properties are routed by BaseVariantPort.Parent, so they reach
                        // the same blocks as the plain end ports they stand for.
                        if (macrofilterVariantEndPortProperty.BaseVariantPort.Parent is MacrofilterOutput)
                        {
                            element = CreateMacrofilterOutputs(variant, macrofilterInstance);
                        }
                        else
                        {
                            element = CreateProcessingRegister(variant, macrofilterInstance);
                        }
                        break;
                    }
                case VariantEndPort variantEndPort:
                    {
                        if (variantEndPort.Parent is MacrofilterOutput)
                        {
                            element = CreateMacrofilterOutputs(variant, macrofilterInstance);
                        }
                        else
                        {
                            element = CreateProcessingRegister(variant, macrofilterInstance);
                        }
                        break;
                    }
                default:
                    // Ports with no owning block (global parameters, queues, HMI ports and
                    // similar) give Empty and false.
                    element = Empty;
                    break;
            }
            return !element.IsEmpty;
        }

        public static bool TryCreate(object item, MacrofilterInstance macrofilterInstance, out ModelElementHost element)
        {
            element = Empty;
            // The switch tests model objects first. Anything not matched here is then tried as a
            // port below.
            switch (item)
            {
                case MacrofilterInput macrofilterInput:
                    element = CreateMacrofilterInput(macrofilterInput);
                    break;
                case MacrofilterOutput macrofilterOutput:
                    element = CreateMacrofilterOutput(macrofilterOutput);
                    break;
                case MacrofilterRegister macrofilterRegister:
                    element = CreateMacrofilterRegister(macrofilterRegister);
                    break;
                case FilterInstance filterInstance:
                    element = CreateFilterInstance(filterInstance, macrofilterInstance);
                    break;
                case Connection connection:
                    element = CreateConnectionLine(connection);
                    break;
                case Macrofilter macrofilter:
                    element = CreateMacrofilter(macrofilter);
                    break;
                case MacrofilterVariant macrofilterVariant:
                    // CreateMacrofilterVariant requires an instance, so a variant passed with a
                    // null macrofilterInstance throws ArgumentNullException.
                    element = CreateMacrofilterVariant(macrofilterVariant, macrofilterInstance);
                    break;
                case IUIService hmiDesigner:
                    element = CreateHmiDesigner(hmiDesigner);
                    break;
            }

            // 'item as Port' is null for non-ports, so TryCreateFromPort returns false and leaves
            // Empty. Its return value is ignored because IsEmpty is checked below.
            if (element.IsEmpty)
                TryCreateFromPort(item as Port, macrofilterInstance, out element);

            // The same reference check on instances as in the port methods, applied to whatever
            // the object cases produced.
            if (!element.IsEmpty
                && element.MacrofilterInstance != null
                && macrofilterInstance != null
                && !ReferenceEquals(element.MacrofilterInstance, macrofilterInstance))
            {
                element = Empty;
            }

            return !element.IsEmpty;
        }

        public static ModelElementHost CreateHmiDesigner(IUIService hmiUIService)
        {
            if (hmiUIService == null)
                throw new ArgumentNullException(nameof(hmiUIService));
            // HMI designer hosts are not tied to any macrofilter, so they carry no instance.
            return new ModelElementHost(hmiUIService, null, ProgramElementType.HMIDesigner);
        }

        public static ModelElementHost CreateWebHmiDesigner(INotifyPropertyChanged hmiViewModel)
        {
            if (hmiViewModel == null)
                throw new ArgumentNullException(nameof(hmiViewModel));
            return new ModelElementHost(hmiViewModel, null, ProgramElementType.WebHmiDesigner);
        }

        public static ModelElementHost CreateMacrofilter(Macrofilter macrofilter)
        {
            if (macrofilter == null)
                throw new ArgumentNullException(nameof(macrofilter));
            return new ModelElementHost(macrofilter, null, ProgramElementType.Macrofilter);
        }

        /// <summary>
        /// Unlike most factories, the instance is required here and for variant sections; a null
        /// instance throws rather than skipping the macrofilter check.
        /// </summary>
        public static ModelElementHost CreateMacrofilterVariant(MacrofilterVariant macrofilterVariant, MacrofilterInstance macrofilterInstance)
        {
            if (macrofilterVariant == null)
                throw new ArgumentNullException(nameof(macrofilterVariant));
            if (macrofilterInstance == null)
                throw new ArgumentNullException(nameof(macrofilterInstance));
            return new ModelElementHost(macrofilterVariant, macrofilterInstance, ProgramElementType.MacrofilterVariant);
        }

        public static ModelElementHost CreateMacrofilterVariantSection(MacrofilterVariantSection section, MacrofilterInstance macrofilterInstance)
        {
            if (section == null)
                throw new ArgumentNullException(nameof(section));
            if (macrofilterInstance == null)
                throw new ArgumentNullException(nameof(macrofilterInstance));
            return new ModelElementHost(section, macrofilterInstance, ProgramElementType.MacrofilterVariantSection);
        }

        public static ModelElementHost CreateMacrofilterVariantStartPortProperty(VariantStartPort property, MacrofilterInstance macrofilterInstance)
        {
            if (property == null)
                throw new ArgumentNullException(nameof(property));
            // Either of the two port classes is accepted; any other VariantStartPort throws
            // ArgumentException.
            if (!(property is MacrofilterVariantStartPortProperty || property is DroppedNullabilityPropertyPort))
                throw new ArgumentException(
                    $"{nameof(property)} must be either a {nameof(MacrofilterVariantStartPortProperty)} "
                    + $"or {nameof(DroppedNullabilityPropertyPort)}", nameof(property));

            // The pattern shared by the instance-aware factories: when an instance is given, the
            // object's ParentMacro must be the same reference as the instance's MacrofilterClass,
            // or the result is Empty rather than an exception. With a null instance no check is
            // made.
            if (macrofilterInstance != null && !ReferenceEquals(property.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(property, macrofilterInstance, ProgramElementType.MacrofilterVariantStartPortProperty);
        }

        public static ModelElementHost CreateMacrofilterVariantEndPortProperty(MacrofilterVariantEndPortProperty property, MacrofilterInstance macrofilterInstance)
        {
            if (property == null)
                throw new ArgumentNullException(nameof(property));

            if (macrofilterInstance != null && !ReferenceEquals(property.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(property, macrofilterInstance, ProgramElementType.MacrofilterVariantEndPortProperty);
        }

        public static ModelElementHost CreateFilterInstanceInput(FilterInstanceInput input, MacrofilterInstance macrofilterInstance)
        {
            if (input == null)
                throw new ArgumentNullException(nameof(input));

            if (macrofilterInstance != null && !ReferenceEquals(input.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(input, macrofilterInstance, ProgramElementType.FilterInstanceInput);
        }

        public static ModelElementHost CreateFilterInstanceOutput(FilterInstanceOutput output, MacrofilterInstance macrofilterInstance)
        {
            if (output == null)
                throw new ArgumentNullException(nameof(output));

            if (macrofilterInstance != null && !ReferenceEquals(output.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(output, macrofilterInstance, ProgramElementType.FilterInstanceOutput);
        }

        public static ModelElementHost CreateCommentInstance(FilterInstance instance, MacrofilterInstance macrofilterInstance)
        {
            if (instance == null)
                throw new ArgumentNullException(nameof(instance));

            // The kind check runs before the macrofilter check, so a non-comment instance throws
            // even when it belongs to another macrofilter.
            if (instance.FilterType.FilterKind != FilterKind.CommentBlock)
                throw new ProgramElementTypeException(
                    $"Cannot convert instance of '{instance.FilterType.FilterKind}' kind to {FilterKind.CommentBlock} instance.");

            if (macrofilterInstance != null && !ReferenceEquals(instance.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(instance, macrofilterInstance, ProgramElementType.CommentBlock);
        }

        public static ModelElementHost CreateConnectionDataSource(OutputPort port, MacrofilterInstance macrofilterInstance)
        {
            if (port == null)
                throw new ArgumentNullException(nameof(port));

            if (macrofilterInstance != null && !ReferenceEquals(port.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            // Wraps the output port itself; the DataSource extractor passes it to
            // DataSourceHelper.GetLabelSource.
            return new ModelElementHost(port, macrofilterInstance, ProgramElementType.DataConnectionSource);
        }

        public static ModelElementHost CreateConnectionLabel(Connection connection, MacrofilterInstance macrofilterInstance)
        {
            if (connection == null)
                throw new ArgumentNullException(nameof(connection));

            // A connection that is no longer part of the program gives Empty instead of a label
            // host.
            if (!connection.IsPartOfProgram)
            {
                return Empty;
            }

            // The label's macrofilter is taken from the source port, and from the destination port
            // only when the source's ParentMacro is null.
            if (macrofilterInstance != null &&
                !ReferenceEquals(
                    (connection.SourcePort.ParentMacro ?? connection.DestinationPort.ParentMacro),
                    macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(connection, macrofilterInstance, ProgramElementType.ConnectionLabel);
        }

        public static ModelElementHost CreateParameterPortal(Connection connection, MacrofilterInstance macrofilterInstance)
        {
            if (connection == null)
                throw new ArgumentNullException(nameof(connection));

            if (!connection.IsPartOfProgram)
            {
                return Empty;
            }

            // A parameter portal is matched only against the destination port's macrofilter.
            if (macrofilterInstance != null &&
                !ReferenceEquals(
                    connection.DestinationPort.ParentMacro,
                    macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(connection, macrofilterInstance, ProgramElementType.ParameterPortal);
        }

        public static ModelElementHost CreateLinkParameterPort(LinkParameterPort port, MacrofilterInstance macrofilterInstance)
        {
            if (port == null)
                throw new ArgumentNullException(nameof(port));
            // No macrofilter check is made; the given instance is stored as is, even when it is
            // null.
            return new ModelElementHost(port, macrofilterInstance, ProgramElementType.LinkParameterPort);
        }

        public static ModelElementHost CreateRegisterVariantStartPort(VariantStartPort registerStartPort, MacrofilterInstance macrofilterInstance)
        {
            if (registerStartPort == null)
                throw new ArgumentNullException(nameof(registerStartPort));
            // Both port classes can back a register start port, so the extractor for this type
            // returns VariantStartPort.
            if (!(registerStartPort is RegisterVariantStartPort || registerStartPort is DroppedNullabilityInputPort))
                throw new ArgumentException(
                    $"The port must be either a {nameof(RegisterVariantStartPort)} "
                    + $"or {nameof(DroppedNullabilityInputPort)}");

            if (macrofilterInstance != null && !ReferenceEquals(registerStartPort.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(registerStartPort, macrofilterInstance, ProgramElementType.RegisterVariantStartPort);
        }

        public static ModelElementHost CreateRegisterVariantEndPort(RegisterVariantEndPort registerEndPort, MacrofilterInstance macrofilterInstance)
        {
            if (registerEndPort == null)
                throw new ArgumentNullException(nameof(registerEndPort));

            if (macrofilterInstance != null && !ReferenceEquals(registerEndPort.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(registerEndPort, macrofilterInstance, ProgramElementType.RegisterVariantEndPort);
        }

        public static ModelElementHost CreateMacrofilterInput(MacrofilterInput input)
        {
            if (input == null)
                throw new ArgumentNullException(nameof(input));
            // Macrofilter inputs, outputs and registers are program-level definitions and always
            // carry a null instance.
            return new ModelElementHost(input, null, ProgramElementType.MacrofilterInput);
        }

        public static ModelElementHost CreateMacrofilterOutput(MacrofilterOutput output)
        {
            if (output == null)
                throw new ArgumentNullException(nameof(output));
            return new ModelElementHost(output, null, ProgramElementType.MacrofilterOutput);
        }

        public static ModelElementHost CreateMacrofilterRegister(MacrofilterRegister register)
        {
            if (register == null)
                throw new ArgumentNullException(nameof(register));
            return new ModelElementHost(register, null, ProgramElementType.MacrofilterRegister);
        }

        public static ModelElementHost CreateMacrofilterVariantInput(VariantStartPort input, MacrofilterInstance macrofilterInstance)
        {
            if (input == null)
                throw new ArgumentNullException(nameof(input));
            // A DroppedNullabilityInputPort is also accepted, so the MacrofilterVariantInput
            // extractor returns VariantStartPort.
            if (!(input is MacrofilterVariantInput || input is DroppedNullabilityInputPort))
                throw new ArgumentException($"Input must be either {nameof(MacrofilterVariantInput)} or {nameof(DroppedNullabilityInputPort)}", nameof(input));

            if (macrofilterInstance != null && !ReferenceEquals(input.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(input, macrofilterInstance, ProgramElementType.MacrofilterVariantInput);
        }

        public static ModelElementHost CreateMacrofilterVariantOutput(MacrofilterVariantOutput output, MacrofilterInstance macrofilterInstance)
        {
            if (output == null)
                throw new ArgumentNullException(nameof(output));

            if (macrofilterInstance != null && !ReferenceEquals(output.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(output, macrofilterInstance, ProgramElementType.MacrofilterVariantOutput);
        }

        public static ModelElementHost CreateFilterInstance(FilterInstance instance, MacrofilterInstance macrofilterInstance)
        {
            if (instance == null)
                throw new ArgumentNullException(nameof(instance));

            if (macrofilterInstance != null && !ReferenceEquals(instance.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(instance, macrofilterInstance, ProgramElementType.FilterInstance);
        }

        public static ModelElementHost CreateExpressionInstanceInput(FilterInstanceInput input, MacrofilterInstance macrofilterInstance)
        {
            if (input == null)
                throw new ArgumentNullException(nameof(input));

            // Throws ProgramElementTypeException rather than ArgumentException when the filter is
            // not an expressions filter.
            if (input.ParentFilter.FilterType.FilterKind != FilterKind.ExpressionsFilter)
                throw new ProgramElementTypeException("Cannot convert non-expression filter instance input to an expression input.");

            if (macrofilterInstance != null && !ReferenceEquals(input.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(input, macrofilterInstance, ProgramElementType.ExpressionInstanceInput);
        }

        public static ModelElementHost CreateExpressionInstanceOutput(FilterInstanceOutput output, MacrofilterInstance macrofilterInstance)
        {
            if (output == null)
                throw new ArgumentNullException(nameof(output));

            if (output.ParentFilter.FilterType.FilterKind != FilterKind.ExpressionsFilter)
                throw new ProgramElementTypeException("Cannot convert non-expression filter instance output to an expression output.");

            if (macrofilterInstance != null && !ReferenceEquals(output.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(output, macrofilterInstance, ProgramElementType.ExpressionInstanceOutput);
        }

        public static ModelElementHost CreateExpressionRepoItem(ExpressionRepoItem expression)
        {
            if (expression == null)
                throw new ArgumentNullException(nameof(expression));
            return new ModelElementHost(expression, null, ProgramElementType.ExpressionRepoItem);
        }

        public static ModelElementHost CreateMacrofilterInputs(MacrofilterVariant macrofilterVariant, MacrofilterInstance macrofilterInstance)
        {
            if (macrofilterVariant == null)
                throw new ArgumentNullException(nameof(macrofilterVariant));

            if (macrofilterInstance != null && !ReferenceEquals(macrofilterVariant.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            // MacrofilterInputs, MacrofilterOutputs, AcquisitionRegister and ProcessingRegister
            // all wrap the same variant object and differ only by Type, which keeps them distinct
            // under Equals.
            return new ModelElementHost(macrofilterVariant, macrofilterInstance, ProgramElementType.MacrofilterInputs);
        }

        public static ModelElementHost CreateMacrofilterOutputs(MacrofilterVariant macrofilterVariant, MacrofilterInstance macrofilterInstance)
        {
            if (macrofilterVariant == null)
                throw new ArgumentNullException(nameof(macrofilterVariant));

            if (macrofilterInstance != null && !ReferenceEquals(macrofilterVariant.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(macrofilterVariant, macrofilterInstance, ProgramElementType.MacrofilterOutputs);
        }

        public static ModelElementHost CreateConnectionArrow(Connection connection)
        {
            if (connection == null)
                throw new ArgumentNullException(nameof(connection));
            // Arrow and line hosts of one connection hold the same object and differ only by Type.
            return new ModelElementHost(connection, null, ProgramElementType.ConnectionArrow);
        }

        public static ModelElementHost CreateConnectionLine(Connection connection)
        {
            if (connection == null)
                throw new ArgumentNullException(nameof(connection));
            return new ModelElementHost(connection, null, ProgramElementType.ConnectionLine);
        }

        public static ModelElementHost CreateConnectionsRoot(OutputPort output)
        {
            if (output == null)
                throw new ArgumentNullException(nameof(output));
            // Wraps the source output port; the Connections property derives the filtered
            // connection list from it.
            return new ModelElementHost(output, null, ProgramElementType.ConnectionsRoot);
        }

        public static ModelElementHost CreateGlobalParameter(GlobalParameterBase port)
        {
            if (port == null)
                throw new ArgumentNullException(nameof(port));
            return new ModelElementHost(port, null, ProgramElementType.GlobalParameter);
        }

        public static ModelElementHost CreateQueue(QueuePort port)
        {
            if (port == null)
                throw new ArgumentNullException(nameof(port));
            return new ModelElementHost(port, null, ProgramElementType.Queue);
        }

        public static ModelElementHost CreateHmiInput(ExternalInputPort port)
        {
            if (port == null)
                throw new ArgumentNullException(nameof(port));
            return new ModelElementHost(port, null, ProgramElementType.HmiInput);
        }

        public static ModelElementHost CreateHmiOutput(IGlobalParameterConnector port)
        {
            if (port == null)
                throw new ArgumentNullException(nameof(port));
            return new ModelElementHost(port, null, ProgramElementType.HmiOutput);
        }

        public static ModelElementHost CreateExternalInputCollection(OutputPort output)
        {
            if (output == null)
                throw new ArgumentNullException(nameof(output));
            // Wraps an output port; the ExternalInputs property lists the external input ports it
            // feeds.
            return new ModelElementHost(output, null, ProgramElementType.ExternalInputs);
        }

        public static ModelElementHost CreatePort(Port port, MacrofilterInstance macrofilterInstance)
        {
            if (port == null)
                throw new ArgumentNullException(nameof(port));

            if (macrofilterInstance != null && !ReferenceEquals(port.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            // The generic fallback type. It is in PortElementTypes but in neither direction list.
            return new ModelElementHost(port, macrofilterInstance, ProgramElementType.Port);
        }

        public static ModelElementHost CreateUserType(UserType port)
        {
            if (port == null)
                throw new ArgumentNullException(nameof(port));
            return new ModelElementHost(port, null, ProgramElementType.UserType);
        }

        public static ModelElementHost CreateProcessingRegister(MacrofilterVariant variant, MacrofilterInstance macrofilterInstance)
        {
            if (variant == null)
                throw new ArgumentNullException(nameof(variant));

            if (macrofilterInstance != null && !ReferenceEquals(variant.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(variant, macrofilterInstance, ProgramElementType.ProcessingRegister);
        }

        public static ModelElementHost CreateAcquisitionRegister(MacrofilterVariant variant, MacrofilterInstance macrofilterInstance)
        {
            if (variant == null)
                throw new ArgumentNullException(nameof(variant));

            if (macrofilterInstance != null && !ReferenceEquals(variant.ParentMacro, macrofilterInstance.MacrofilterClass))
            {
                return Empty;
            }

            return new ModelElementHost(variant, macrofilterInstance, ProgramElementType.AcquisitionRegister);
        }

        private T Extract<T>(ProgramElementType type) where T : class
        {
            // The type must match exactly; after that the 'as' cast returns null if Object has a
            // different runtime type.
            if (Type != type)
                throw new ProgramElementTypeException(typeof(T), Type);

            return Object as T;
        }

        private T Extract<T>(params ProgramElementType[] types) where T : class
        {
            // The Type is copied to a local because a lambda in a struct member cannot capture
            // this. An empty types array makes All return true, so the call always throws.
            var lambdaType = Type;
            if (types.All(t => lambdaType != t))
                throw new ProgramElementTypeException(typeof(T), Type);

            return Object as T;
        }

        // Extractors

        public Port Port => Extract<Port>(PortElementTypes);

        public GlobalParameterBase GlobalParameter => Extract<GlobalParameterBase>(ProgramElementType.GlobalParameter);

        public UserType UserType => Extract<UserType>(ProgramElementType.UserType);

        public LinkParameterPort LinkParameterPort => Extract<LinkParameterPort>(ProgramElementType.LinkParameterPort);

        /// <summary>
        /// Returns VariantStartPort because CreateRegisterVariantStartPort also accepts
        /// DroppedNullabilityInputPort.
        /// </summary>
        public VariantStartPort RegisterVariantStartPort => Extract<VariantStartPort>(ProgramElementType.RegisterVariantStartPort);

        public RegisterVariantEndPort RegisterVariantEndPort => Extract<RegisterVariantEndPort>(ProgramElementType.RegisterVariantEndPort);

        public MacrofilterInput MacrofilterInput => Extract<MacrofilterInput>(ProgramElementType.MacrofilterInput);

        public MacrofilterOutput MacrofilterOutput => Extract<MacrofilterOutput>(ProgramElementType.MacrofilterOutput);

        public MacrofilterRegister MacrofilterRegister => Extract<MacrofilterRegister>(ProgramElementType.MacrofilterRegister);

        public VariantStartPort MacrofilterVariantInput => Extract<VariantStartPort>(ProgramElementType.MacrofilterVariantInput);

        public MacrofilterVariantOutput MacrofilterVariantOutput => Extract<MacrofilterVariantOutput>(ProgramElementType.MacrofilterVariantOutput);

        /// <summary>
        /// Also accepts CommentBlock hosts. Use CommentInstance when the filter kind itself must be
        /// a comment.
        /// </summary>
        public FilterInstance FilterInstance => Extract<FilterInstance>(ProgramElementType.FilterInstance, ProgramElementType.CommentBlock);

        public QueuePort QueuePort => Extract<QueuePort>(ProgramElementType.Queue);

        /// <summary>
        /// DataConnectionSource hosts are accepted too; the 'as' cast yields null when their output
        /// port does not implement IFilterInstancePort.
        /// </summary>
        public IFilterInstancePort FilterInstancePort => Extract<IFilterInstancePort>(new[]
        {
            ProgramElementType.FilterInstanceInput,
            ProgramElementType.ExpressionInstanceInput,
            ProgramElementType.FilterInstanceOutput,
            ProgramElementType.ExpressionInstanceOutput,
            ProgramElementType.DataConnectionSource
        });

        public FilterInstanceInput FilterInstanceInput => Extract<FilterInstanceInput>(ProgramElementType.FilterInstanceInput, ProgramElementType.ExpressionInstanceInput);
        /// <summary>
        /// Also accepts DataConnectionSource, returning null when that host's port is not a
        /// FilterInstanceOutput.
        /// </summary>
        public FilterInstanceOutput FilterInstanceOutput => Extract<FilterInstanceOutput>(ProgramElementType.FilterInstanceOutput, ProgramElementType.ExpressionInstanceOutput, ProgramElementType.DataConnectionSource);
        public ExpressionInput ExpressionInput
        {
            get
            {
                // Two checks: the extractor throws on a wrong Type, then a non-expression filter
                // throws. The final 'as' gives null when InputType is not an ExpressionInput.
                var input = FilterInstanceInput;

                if (input.ParentFilter.FilterType.FilterKind != FilterKind.ExpressionsFilter)
                    throw new ProgramElementTypeException("Cannot get expression input from non-expression filter instance.");

                return input.InputType as ExpressionInput;
            }
        }

        public ExpressionOutput ExpressionOutput
        {
            get
            {
                // Same two-step check as ExpressionInput; the final cast gives null when
                // OutputType is not an ExpressionOutput.
                var output = FilterInstanceOutput;

                if (output.ParentFilter.FilterType.FilterKind != FilterKind.ExpressionsFilter)
                    throw new ProgramElementTypeException("Cannot get expression output from non-expression filter instance.");

                return output.OutputType as ExpressionOutput;
            }
        }
        public ExpressionRepoItem ExpressionRepoItem => Extract<ExpressionRepoItem>(ProgramElementType.ExpressionRepoItem);

        public IGlobalParameterConnector HmiOutput => Extract<IGlobalParameterConnector>(ProgramElementType.HmiOutput);

        public ExternalInputPort HmiInput => Extract<ExternalInputPort>(ProgramElementType.HmiInput);

        /// <summary>
        /// Throws unless Type is DataConnectionSource, then resolves the label source for that
        /// port.
        /// </summary>
        public ILabelablePort DataSource => DataSourceHelper.GetLabelSource(Extract<OutputPort>(ProgramElementType.DataConnectionSource));
        /// <summary>
        /// Returns null for any Type other than ConnectionLabel instead of throwing, so it can be
        /// read on any host.
        /// </summary>
        public ILabelablePort LabelablePort => Type == ProgramElementType.ConnectionLabel ? DataSourceHelper.GetLabelSource(LabeledConnectionSource) : null;
        /// <summary>
        /// Throws unless the host is a connection label; gives that connection's source port.
        /// </summary>
        public OutputPort LabeledConnectionSource => Extract<Connection>(ProgramElementType.ConnectionLabel).SourcePort;

        public Connection ConnectionLabel => Extract<Connection>(ProgramElementType.ConnectionLabel);

        public FilterInstance CommentInstance
        {
            get
            {
                // Accepts FilterInstance or CommentBlock hosts, then requires the comment kind, so
                // a FilterInstance host that wraps a comment filter also passes.
                var instance = Extract<FilterInstance>(ProgramElementType.FilterInstance, ProgramElementType.CommentBlock);
                if (instance.FilterType.FilterKind != FilterKind.CommentBlock)
                    throw new ProgramElementTypeException(string.Format("Cannot convert instance of '{0}' kind to {1} instance.", instance.FilterType.FilterKind, FilterKind.CommentBlock));
                return instance;
            }
        }

        public Macrofilter Macrofilter => Extract<Macrofilter>(ProgramElementType.Macrofilter);

        public MacrofilterVariant MacrofilterVariant => Extract<MacrofilterVariant>(ProgramElementType.MacrofilterVariant);

        public MacrofilterVariantSection MacrofilterVariantSection => Extract<MacrofilterVariantSection>(ProgramElementType.MacrofilterVariantSection);

        public OutputPort ConnectionSourcePort
        {
            get
            {
                // A ConnectionsRoot host yields the source of its first filtered connection, or
                // null when none remain; the four single-connection types read their connection
                // directly. Any other Type throws.
                switch (Type)
                {
                    case ProgramElementType.ConnectionsRoot:
                        return Connections.FirstOrDefault()?.SourcePort;
                    case ProgramElementType.ConnectionArrow:
                    case ProgramElementType.ConnectionLine:
                    case ProgramElementType.ConnectionLabel:
                    case ProgramElementType.ParameterPortal:
                        return Connection.SourcePort;
                    default:
                        throw new ProgramElementTypeException($"Cannot extract source port from {Type} element");
                }
            }
        }

        public Connection Connection => Extract<Connection>(
            ProgramElementType.ConnectionArrow,
            ProgramElementType.ConnectionLine,
            ProgramElementType.ConnectionLabel,
            ProgramElementType.ParameterPortal);

        public List<Connection> Connections
        {
            get
            {
                // Keeps only connections that do not use a label and do not end at an internal
                // filter input. Example: three connections, one labelled and one into an internal
                // input, give a one-item list. Returns null when the port's Connections is null,
                // and builds a new list on each read.
                var connections = Extract<OutputPort>(ProgramElementType.ConnectionsRoot).Connections;
                return connections?.Where(c => !c.IsUsingLabel
                                               && !(c.DestinationPort is FilterInstanceInput filterInstanceInput &&
                                                    filterInstanceInput.IsInternal))
                    .ToList();
            }
        }

        /// <summary>
        /// Collects the destinations of the wrapped output's connections that are ExternalInputPort
        /// instances; other destinations are skipped.
        /// </summary>
        public List<ExternalInputPort> ExternalInputs => Extract<OutputPort>(ProgramElementType.ExternalInputs)
            .Connections
            .Select(c => c.DestinationPort)
            .OfType<ExternalInputPort>()
            .ToList();

        public bool IsInputsContainer
        {
            get
            {
                // Lists the same three types that InputsContainer accepts, so callers can test
                // this before extracting.
                return Type == ProgramElementType.FilterInstance ||
                       Type == ProgramElementType.MacrofilterOutputs ||
                       Type == ProgramElementType.ProcessingRegister;
            }
        }

        /// <summary>
        /// The 'as' cast yields null if the wrapped object does not implement IAmrInputsContainer.
        /// </summary>
        public IAmrInputsContainer InputsContainer => Extract<IAmrInputsContainer>(ProgramElementType.FilterInstance,
            ProgramElementType.MacrofilterOutputs,
            ProgramElementType.ProcessingRegister);

        public MacrofilterVariant ParentMacrofilterVariant
        {
            get
            {
                // Each case finds the variant from that type's own links; a type with no variant
                // link gives null.
                switch (Type)
                {
                    // block kind elements
                    case ProgramElementType.CommentBlock:
                    case ProgramElementType.FilterInstance:
                        // Instances in an initialize section report no variant, even though
                        // FilterInstance.ParentVariant is available.
                        return FilterInstance.ParentSection.IsInitialize ? null : FilterInstance.ParentVariant;

                    // connections
                    case ProgramElementType.ConnectionArrow:
                    case ProgramElementType.ConnectionLine:
                    case ProgramElementType.ConnectionLabel:
                        // The destination port's section is used first and the source port's
                        // section is the fallback. The result is null unless that section has a
                        // parent variant.
                        var parentMacroConnection = Connection?.DestinationPort?.ParentMacroSection
                                                    ?? Connection?.SourcePort?.ParentMacroSection;
                        if (parentMacroConnection != null && parentMacroConnection.HasParentVariant)
                            return parentMacroConnection.ParentVariant;
                        return null;
                    case ProgramElementType.ParameterPortal:
                        // The comparison '!= true' covers both a null section and one without a
                        // variant; only the destination side is used.
                        if (Connection.DestinationPort.ParentMacroSection?.HasParentVariant != true)
                            return null;
                        return Connection.DestinationPort.ParentMacroSection.ParentVariant;
                    case ProgramElementType.ConnectionsRoot:
                        // Takes the variant of the first filtered connection whose section has
                        // one; null if none do.
                        return Connections
                            .Select(c => c.DestinationPort?.ParentMacroSection ?? c.SourcePort?.ParentMacroSection)
                            .Where(section => section != null && section.HasParentVariant)
                            .Select(section => section.ParentVariant)
                            .FirstOrDefault();

                    // opaque blocks
                    case ProgramElementType.MacrofilterInputs:
                    case ProgramElementType.MacrofilterOutputs:
                    case ProgramElementType.AcquisitionRegister:
                    case ProgramElementType.ProcessingRegister:
                        // These four block types wrap the variant itself, so it is returned
                        // directly.
                        return Extract<MacrofilterVariant>(
                            ProgramElementType.MacrofilterInputs,
                            ProgramElementType.MacrofilterOutputs,
                            ProgramElementType.AcquisitionRegister,
                            ProgramElementType.ProcessingRegister);

                    case ProgramElementType.MacrofilterVariantEndPortProperty:
                        return MacrofilterVariantEndPortProperty.ParentMacroVariant;
                    case ProgramElementType.RegisterVariantEndPort:
                        return RegisterVariantEndPort.ParentMacroVariant;

                    case ProgramElementType.MacrofilterInput:
                    case ProgramElementType.MacrofilterOutput:
                    case ProgramElementType.HmiOutput:
                        return null;
                    case ProgramElementType.MacrofilterVariantOutput:
                        return MacrofilterVariantOutput.ParentMacroVariant;
                    default:

                        // ParentMacrofilterSection is non-null only for filter instance and
                        // expression ports, so other port types reach the final null.
                        if (IsPort && ParentMacrofilterSection != null && ParentMacrofilterSection.HasParentVariant)
                        {
                            return ParentMacrofilterSection.ParentVariant;
                        }

                        return null;
                }
            }
        }

        public Macrofilter ParentMacrofilter
        {
            get
            {
                // Most types read ParentMacro straight from their own extractor; only the default
                // case walks through other parents.
                switch (Type)
                {
                    case ProgramElementType.MacrofilterInput:
                        return MacrofilterInput.ParentMacro;
                    case ProgramElementType.MacrofilterOutput:
                        return MacrofilterOutput.ParentMacro;
                    case ProgramElementType.MacrofilterRegister:
                        return MacrofilterRegister.ParentMacro;
                    case ProgramElementType.MacrofilterVariant:
                        return MacrofilterVariant.ParentMacro;
                    case ProgramElementType.RegisterVariantStartPort:
                        return RegisterVariantStartPort.ParentMacro;
                    case ProgramElementType.RegisterVariantEndPort:
                        return RegisterVariantEndPort.ParentMacro;
                    case ProgramElementType.MacrofilterVariantInput:
                        return MacrofilterVariantInput.ParentMacro;
                    case ProgramElementType.MacrofilterVariantOutput:
                        return MacrofilterVariantOutput.ParentMacro;
                    case ProgramElementType.MacrofilterVariantStartPortProperty:
                        return MacrofilterVariantStartPortProperty.ParentMacro;
                    case ProgramElementType.MacrofilterVariantEndPortProperty:
                        return MacrofilterVariantEndPortProperty.ParentMacro;
                    case ProgramElementType.FilterInstance:
                        return FilterInstance.ParentMacro;
                    case ProgramElementType.MacrofilterVariantSection:
                        return MacrofilterVariantSection.ParentMacro;
                    case ProgramElementType.CommentBlock:
                        return CommentInstance.ParentMacro;
                    default:
                        // Port != null guards against the extractor's 'as' cast giving null.
                        // Non-port types fall back to the variant's macrofilter, then to the
                        // section's.
                        if (IsPort && Port != null)
                            return Port.ParentMacro;
                        return ParentMacrofilterVariant?.ParentMacro
                               ?? ParentMacrofilterSection?.ParentMacro;
                }
            }
        }

        public MacrofilterVariantSection ParentMacrofilterSection
        {
            get
            {
                // Only filter instances and their input and output ports carry a section; every
                // other type gives null.
                switch (Type)
                {
                    case ProgramElementType.FilterInstance:
                        return FilterInstance.ParentSection;
                    case ProgramElementType.FilterInstanceInput:
                    case ProgramElementType.ExpressionInstanceInput:
                        return FilterInstanceInput.ParentMacroSection;
                    case ProgramElementType.FilterInstanceOutput:
                    case ProgramElementType.ExpressionInstanceOutput:
                        return FilterInstanceOutput.ParentMacroSection;
                    default:
                        return null;
                }
            }
        }

        public MacrofilterRegister GetParentRegister()
        {
            // Returns null for types other than the five handled below, and wherever an
            // intermediate cast fails.
            switch (Type)
            {
                case ProgramElementType.MacrofilterRegister:
                    return MacrofilterRegister;
                case ProgramElementType.RegisterVariantStartPort:
                    // A register start port's parent is a RegisterVariantableStartPort, whose
                    // Parent is the register; a port of any other parent gives null.
                    return (RegisterVariantStartPort.Parent as RegisterVariantableStartPort)?.Parent;
                case ProgramElementType.MacrofilterVariantStartPortProperty:
                    // A start port property reaches its register through Parent, then BasePort,
                    // then Parent; any cast that fails along the way gives null.
                    return ((MacrofilterVariantStartPortProperty.Parent as MacrofilterStartPortProperty)?.BasePort as RegisterVariantableStartPort)?.Parent;
                case ProgramElementType.RegisterVariantEndPort:
                    return RegisterVariantEndPort.Register;
                case ProgramElementType.MacrofilterVariantEndPortProperty:
                    // Only end port properties whose base port is a RegisterVariantEndPort have a
                    // register.
                    return (MacrofilterVariantEndPortProperty.BaseVariantPort as RegisterVariantEndPort)?.Register;
            }
            return null;
        }

        /// <summary>
        /// Returns VariantStartPort because the factory also accepts
        /// DroppedNullabilityPropertyPort.
        /// </summary>
        public VariantStartPort MacrofilterVariantStartPortProperty => Extract<VariantStartPort>(ProgramElementType.MacrofilterVariantStartPortProperty);
        public MacrofilterVariantEndPortProperty MacrofilterVariantEndPortProperty => Extract<MacrofilterVariantEndPortProperty>(ProgramElementType.MacrofilterVariantEndPortProperty);

        // Equality members

        public override bool Equals(object obj)
        {
            // A boxed ModelElementHost is unboxed and compared by value; any other object,
            // including null, is not equal.
            if (obj is ModelElementHost)
            {
                var other = (ModelElementHost)obj;
                return Equals(other);
            }
            return false;
        }

        public bool Equals(ModelElementHost other)
        {
            // '==' on object references means two hosts are equal only when they hold the same
            // object instance with the same Type; MacrofilterInstance is ignored.
            return (Type == other.Type) && (Object == other.Object);
        }

        public override int GetHashCode()
        {
            // Only Type feeds the hash. This stays consistent with Equals, because equal hosts
            // share a Type, but all hosts of one Type land in the same bucket.
            return Type.GetHashCode();
        }

        public static bool operator ==(ModelElementHost lhs, ModelElementHost rhs)
        {
            // The operators forward to Equals, so == follows the same Type-and-reference rule.
            return lhs.Equals(rhs);
        }

        public static bool operator !=(ModelElementHost lhs, ModelElementHost rhs)
        {
            return !lhs.Equals(rhs);
        }

        public string ToDebugDisplay()
        {
            // A null Object shows as "null", so Empty shows as "None: null".
            return $"{Type}: {Object?.ToString() ?? "null"}";
        }

        public override string ToString()
        {
            // Returns a fixed name, so the element's content only appears in the debugger view.
            return nameof(ModelElementHost);
        }
    }
}
