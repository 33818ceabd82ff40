using System.Collections.Generic;
using System.Linq;
using WelreVio.UndoEngine;

namespace WelreVio.Program
{
    /// <summary>
    /// The instances of each section of a variant, in order (a layout to set or to go back to).
    /// </summary>
    public class SectionsMapping : Dictionary<MacrofilterVariantSection, List<FilterInstance>>
    {
        /// <summary>
        /// The current layout of <paramref name="variant"/> and of its macrofilter's INITIALIZE section.
        /// </summary>
        public static SectionsMapping Of(MacrofilterVariant variant)
        {
            var mapping = new SectionsMapping();
            mapping[variant.ParentMacro.SectionInitialization] = variant.ParentMacro.SectionInitialization.Instances.ToList();
            foreach (var section in variant.Sections)
                mapping[section] = section.Instances.ToList();
            return mapping;
        }
    }

    /// <summary>
    /// Instances moved between the sections of a variant (the layout before is taken first): undo and redo set the other layout.
    /// </summary>
    internal class VariantLayoutUndoAction : UndoAction
    {
        private readonly MacrofilterVariant variant;
        private SectionsMapping other;

        public VariantLayoutUndoAction(MacrofilterVariant variant, SectionsMapping layoutBefore)
        {
            this.variant = variant;
            other = layoutBefore;
        }

        /// <summary>
        /// The layout before a change described by <paramref name="instanceIndexMap"/> (taken before it is applied).
        /// </summary>
        internal static SectionsMapping SectionOrderToTransformMatrix(MacrofilterVariant variant, int[] instanceIndexMap) => SectionsMapping.Of(variant);

        public override string Name => "Change Layout";

        private object Swap()
        {
            var current = SectionsMapping.Of(variant);
            variant.ChangeSectionLayout(other);
            other = current;
            return variant;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    /// <summary>
    /// A macrofilter renamed or its help, access or icon changed (recorded before; <paramref name="nameAfter"/> finds it after the change).
    /// </summary>
    internal class MacrofilterPropertiesChangeUndoAction : UndoAction
    {
        private readonly ProgramModel program;
        private string currentName;
        private string name, help, icon;
        private Repository.MacroAccess access;

        public MacrofilterPropertiesChangeUndoAction(Macrofilter macro) : this(macro, macro.Name) { }

        public MacrofilterPropertiesChangeUndoAction(Macrofilter macro, string nameAfter)
        {
            program = macro.ParentProgram;
            currentName = nameAfter;
            name = macro.Name;
            help = macro.Help;
            icon = macro.IconPath;
            access = macro.Access;
        }

        public override string Name => "Change Macrofilter Properties";

        private object Swap()
        {
            var macro = program.FindMacrofilter(currentName);
            string n = macro.Name, h = macro.Help, i = macro.IconPath;
            var a = macro.Access;
            macro.SetName(name);
            macro.Help = help;
            macro.SetAccess(access);
            if (icon != i) macro.SetIcon(icon);
            currentName = name;
            name = n; help = h; icon = i; access = a;
            return macro;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    /// <summary>
    /// A macrofilter turned into a task, a step or a variant step (recorded before): undo and redo turn it into the other structure.
    /// </summary>
    internal class MacrofilterStructureChangeUndoAction : UndoAction
    {
        private readonly UndoMacroLocator macro;
        private MacroStructure other;
        private string otherFork;

        public MacrofilterStructureChangeUndoAction(Macrofilter macro)
        {
            this.macro = new UndoMacroLocator(macro);
            other = macro.Structure;
            otherFork = macro.Fork?.Name;
        }

        public override string Name => "Change Macrofilter Structure";

        private object Swap()
        {
            var current = macro.GetMacro();
            var structure = current.Structure;
            var fork = current.Fork?.Name;
            switch (other)
            {
                case MacroStructure.Task: current.ConvertToTask(); break;
                case MacroStructure.VariantStep:
                    current.ConvertToVariantStep((IForkablePort)current.FindInput(otherFork) ?? current.FindRegister(otherFork));
                    break;
                default: current.ConvertToStep(); break;
            }
            other = structure;
            otherFork = fork;
            return current;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    /// <summary>
    /// The INITIALIZE and other sections of a macrofilter shown or hidden (recorded after, with the visibility before).
    /// </summary>
    internal class MacrofilterSectionsVisibleChangeUndoAction : UndoAction
    {
        private readonly UndoMacroLocator macro;
        private SectionsVisibility other;

        public MacrofilterSectionsVisibleChangeUndoAction(Macrofilter macro)
        {
            this.macro = new UndoMacroLocator(macro);
            other = macro.SectionsVisibility == SectionsVisibility.Visible ? SectionsVisibility.Autodetect : SectionsVisibility.Visible;
        }

        public override string Name => "Change Sections Visibility";

        private object Swap()
        {
            var current = macro.GetMacro();
            var value = current.SectionsVisibility;
            current.SectionsVisibility = other;
            other = value;
            return current;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    /// <summary>
    /// An instance's filter type changed (recorded before): undo and redo set the other type and type parameter.
    /// </summary>
    internal class FilterClassTypeChangeUndoAction : UndoAction
    {
        private readonly FilterInstance instance;
        private Repository.IRepoItem other;
        private PinDataType otherParam;

        public FilterClassTypeChangeUndoAction(FilterInstance instance, bool typeParamChange, Repository.PortVisibilityLevel? visibilityLevel)
        {
            this.instance = instance;
            other = instance.FilterType;
            otherParam = instance.TypeParam;
        }

        public override string Name => "Change Filter Type";

        private object Swap()
        {
            var current = instance.FindSibling(instance.ParentProgram);
            var type = current.FilterType;
            var param = current.TypeParam;
            current.ResyncFilterType(other, otherParam);
            other = type;
            otherParam = param;
            return current;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    /// <summary>
    /// The value an input lost when its type changed (recorded before): undo gives it back.
    /// </summary>
    internal class InputConstValueLostUndoAction : InputConstValueChangedUndoAction
    {
        public InputConstValueLostUndoAction(AmrTypedInput input) : base(input) { }

        public override string Name => "Lose Value";
    }

    /// <summary>
    /// A port hidden or shown by a type change (recorded before, with its visibility then).
    /// </summary>
    internal class PortVisibilityLostUndoAction : UndoAction
    {
        private readonly Port port;
        private bool other;

        public PortVisibilityLostUndoAction(IHideablePort port)
        {
            this.port = (Port)port;
            other = port.IsHidden;
        }

        public override string Name => "Lose Port Visibility";

        private object Swap()
        {
            var current = (IHideablePort)port.FindSibling(port.ParentProgram);
            var value = current.IsHidden;
            current.IsHidden = other;
            other = value;
            return current;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    /// <summary>
    /// An input marked (or unmarked) by hand as getting synchronized arrays (recorded before).
    /// </summary>
    internal class InstanceInputArrayMarkChangeUndoAction : UndoAction
    {
        private readonly FilterInstanceInput input;
        private bool other;

        public InstanceInputArrayMarkChangeUndoAction(FilterInstanceInput input)
        {
            this.input = input;
            other = input.ArraysSynchronizedMarkedManually;
        }

        public override string Name => "Mark Arrays Synchronized";

        private object Swap()
        {
            var current = (FilterInstanceInput)input.FindSibling(input.ParentProgram);
            var value = current.ArraysSynchronizedMarkedManually;
            current.ArraysSynchronizedMarkedManually = other;
            other = value;
            return current;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    internal class InstanceInputArrayMarkLostUndoAction : InstanceInputArrayMarkChangeUndoAction
    {
        public InstanceInputArrayMarkLostUndoAction(FilterInstanceInput input) : base(input) { }

        public override string Name => "Lose Arrays Mark";
    }

    /// <summary>
    /// A port of an instance split into fields that a type change joined (recorded with the port's name): undo splits it again.
    /// </summary>
    internal class InstancePortExpandLostUndoAction : UndoAction
    {
        private readonly FilterInstance instance;
        private readonly string inputName;

        public InstancePortExpandLostUndoAction(FilterInstance instance, string inputName)
        {
            this.instance = instance;
            this.inputName = inputName;
        }

        public override string Name => "Lose Port Expansion";

        public override object Undo()
        {
            var current = instance.FindSibling(instance.ParentProgram);
            var input = current.FindInput(inputName);
            if (input != null) current.Expand(input);
            return current;
        }

        public override object Redo()
        {
            var current = instance.FindSibling(instance.ParentProgram);
            var input = current.FindInput(inputName);
            if (input != null) current.Collapse(input);
            return current;
        }
    }

    /// <summary>
    /// A property output that a type change removed (recorded with its base port and property): undo adds it again.
    /// </summary>
    internal class InstancePropertyLostUndoAction : UndoAction
    {
        private readonly FilterInstance instance;
        private readonly string basePortName;
        private readonly PortPropertyName property;

        public InstancePropertyLostUndoAction(FilterInstance instance, string basePortName, PortPropertyName property)
        {
            this.instance = instance;
            this.basePortName = basePortName;
            this.property = property;
        }

        public override string Name => "Lose Property Output";

        public override object Undo()
        {
            var current = instance.FindSibling(instance.ParentProgram);
            var baseOutput = current.FindOutput(basePortName);
            return baseOutput == null ? null : current.AddVirtualOutput(baseOutput, property);
        }

        public override object Redo()
        {
            var current = instance.FindSibling(instance.ParentProgram);
            var baseOutput = current.FindOutput(basePortName);
            var output = baseOutput == null ? null : current.FindPropertyOutput(baseOutput, property.ToString());
            if (output != null) current.RemoveOutput(output);
            return current;
        }
    }

    /// <summary>
    /// Finds an input of a filter instance again by its instance and name.
    /// </summary>
    internal class UndoInstanceInputLocator : UndoInstanceLocator, IUndoPortLocator
    {
        private readonly string portName;

        public UndoInstanceInputLocator(FilterInstanceInput input) : base(input.ParentFilter) { portName = input.Name; }

        public FilterInstanceInput GetInstanceInput() => GetInstance().FindInput(portName) ?? throw new System.InvalidOperationException($"Unable to locate input \"{portName}\".");

        public Port GetPort() => GetInstanceInput();
    }
}
