using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreVio.Program;
using WelreVio.ProgramAnalysis.MetadataSources;
using WelreVio.Repository;

namespace WelreVio.Program
{
    public static class MacrofilterHelper
    {
        /// <summary>
        /// Whether <paramref name="name"/> can name a new macrofilter: an identifier not taken by a macrofilter of the program.
        /// </summary>
        public static bool IsMacrofilterNameValid(ProgramModel program, string name, out string error)
        {
            if (!DataHelper.IsValidIdentifier(name, out error))
                return false;
            if (program.FindMacrofilter(name) != null)
            {
                error = ZENLEVIO.Common.Translator.Tr("Macrofilter {0} already exists.", name);
                return false;
            }
            error = string.Empty;
            return true;
        }

        public static bool CanRename(Macrofilter macro, string name, out string error)
        {
            if (macro.IsMain)
            {
                error = ZENLEVIO.Common.Translator.Tr("The Main macrofilter cannot be renamed.");
                return false;
            }
            return IsMacrofilterNameValid(macro.ParentProgram, name, out error);
        }

        /// <summary>
        /// Whether a worker task or event handler runs filters that need a thread of their own (a thread license): any filter of its tree, not just pure functions.
        /// </summary>
        public static bool ComputeFactorUsage(Macrofilter macro) =>
            macro.EnumerateInstances(true).Any(i => i.FilterType.FilterKind == FilterKind.NativeFilter && i.FilterType.FilterType != FilterType.PureFunction);

        public static IEnumerable<FilterInstance> EnumerateInstances(Macrofilter macro, bool recursive) => macro.EnumerateInstances(recursive);
    }

    public static class MacrofiltersDependenciesHelper
    {
        /// <summary>
        /// The macrofilters that have an instance of <paramref name="macro"/> (directly).
        /// </summary>
        public static IEnumerable<Macrofilter> FindMacrofiltersContaingMacrofilter(Macrofilter macro) =>
            macro.ParentProgram.AllMacrofilters.Where(m => m.EnumerateInstances(false).Any(i => i.FilterType == macro)).ToList();
    }

    public static class ModelElementHostProvider
    {
        /// <summary>
        /// The handle of a program element for the editor, for one instance of its macrofilter (or none).
        /// </summary>
        public static ModelElementHost ToElementHost(object element, MacrofilterInstance macrofilterInstance = null)
        {
            switch (element)
            {
                case FilterInstanceOutput output: return ModelElementHost.CreateFilterInstanceOutput(output, macrofilterInstance);
                case FilterInstanceInput input: return ModelElementHost.CreateFilterInstanceInput(input, macrofilterInstance);
                case FilterInstance instance: return ModelElementHost.CreateFilterInstance(instance, macrofilterInstance);
                case RegisterVariantStartPort register: return ModelElementHost.CreateRegisterVariantStartPort(register, macrofilterInstance);
                case MacrofilterVariantStartPortProperty property: return ModelElementHost.CreateMacrofilterVariantStartPortProperty(property, macrofilterInstance);
                case DroppedNullabilityPropertyPort property: return ModelElementHost.CreateMacrofilterVariantStartPortProperty(property, macrofilterInstance);
                case VariantStartPort input: return ModelElementHost.CreateMacrofilterVariantInput(input, macrofilterInstance);
                case Macrofilter macro: return ModelElementHost.CreateMacrofilter(macro);
                case MacrofilterVariant variant: return ModelElementHost.CreateMacrofilterVariant(variant, macrofilterInstance);
                default: throw new ArgumentException("No handle for " + element?.GetType().Name + ".");
            }
        }
    }

    /// <summary>
    /// A property of the fork without its nillability, in the variants that run only when the fork is not Nil.
    /// </summary>
    public class DroppedNullabilityPropertyPort : VariantStartPort
    {
        public DroppedNullabilityPropertyPort(MacrofilterStartPortProperty property) : base(property) { }

        public override PinDataType DataType => Parent.DataType.GetBasicType();

        public override string Identifier => base.Identifier + "!";

        public override Port FindSibling(ProgramModel clonedModel) => Parent.FindSibling(clonedModel).PortWithDroppedNullability;
    }

    /// <summary>
    /// A read-only list of items seen as a base type of theirs.
    /// </summary>
    public class ReadOnlyCastingCollection<T, S> : IList<T> where S : T
    {
        private readonly IList<S> list;

        public ReadOnlyCastingCollection(IList<S> list) { this.list = list; }

        public T this[int index] { get => list[index]; set => throw new NotSupportedException(); }
        public int Count => list.Count;
        public bool IsReadOnly => true;
        public void Add(T item) => throw new NotSupportedException();
        public void Clear() => throw new NotSupportedException();
        public bool Contains(T item) => item is S s && list.Contains(s);
        public void CopyTo(T[] array, int arrayIndex) { foreach (var item in list) array[arrayIndex++] = item; }
        public IEnumerator<T> GetEnumerator() => list.Cast<T>().GetEnumerator();
        public int IndexOf(T item) => item is S s ? list.IndexOf(s) : -1;
        public void Insert(int index, T item) => throw new NotSupportedException();
        public bool Remove(T item) => throw new NotSupportedException();
        public void RemoveAt(int index) => throw new NotSupportedException();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A port that stands for a size with no port of its own: a fixed array size, or Nil (-1).
    /// </summary>
    public class FakeMetadataSourcePort : OutputPort
    {
        public FakeMetadataSourcePort(int arraySize) { ArraySize = arraySize; }

        public int ArraySize { get; }
        public override string Name => ArraySize < 0 ? "Nil" : "Size" + ArraySize;
        public override PinDataType DataType => PinDataType.UnknownType;
        public override Macrofilter ParentMacro => null;
        public override ProgramModule ParentModule => null;
        public override MacrofilterVariant ParentMacroVariant => null;
        public override MacrofilterVariantSection ParentMacroSection => null;
        public override ProgramModel ParentProgram => null;
        public override Port FindSibling(ProgramModel clonedModel) => this;
    }
}

namespace WelreVio.Repository
{
    /// <summary>
    /// The native filters of the filter libraries that the engine loaded.
    /// </summary>
    public class NativeFiltersRepository : IRepository
    {
        public static NativeFiltersRepository Instance { get; } = new NativeFiltersRepository();

        private readonly Dictionary<string, IRepoItem> items = new Dictionary<string, IRepoItem>();

        public IEnumerable<IRepoItem> Items => items.Values;

        public IRepoItem FindItem(string name) => name != null && items.TryGetValue(name, out var item) ? item : null;

        public void Add(IRepoItem item) => items[item.Name] = item;

        public void Clear() => items.Clear();
    }

    public static class FiltersLibraryLoader
    {
        /// <summary>
        /// The name a filter library is shown under: its file name without folder, extension and a "Filters" suffix ("ImageFilters.dll" gives "Image").
        /// </summary>
        public static string GetLibraryDisplayName(string libraryName)
        {
            var name = Path.GetFileNameWithoutExtension(libraryName ?? string.Empty);
            return name.EndsWith("Filters") && name.Length > 7 ? name.Substring(0, name.Length - 7) : name;
        }
    }
}

namespace WelreVio.ProgramAnalysis
{
    /// <summary>
    /// Where the values of an input come from, as far as array sizes go.
    /// </summary>
    internal interface IMetadataSourceLibrary
    {
        MetadataSource GetMetadataSource(InputPort input);
    }

    /// <summary>
    /// Where array sizes come from. This analysis keeps to what a port says of itself: each output is the source of its arrays.
    /// </summary>
    internal static class ProgramMetadataAnalysis
    {
        public static MetadataSource GetArraySynchronizationSourceInVariant(OutputPort output) => output == null ? null : new ElementaryMetadataSource(output);
    }

    /// <summary>
    /// A source merged from several instances run in parallel, equal to another where its flow condition says so.
    /// </summary>
    internal abstract class ParallelMetadataSource : MetadataSource
    {
        protected readonly MetadataSource originalSource;
        protected readonly FlowConditions.ParallelMetadataFlowCondition flowCondition;

        protected ParallelMetadataSource(MetadataSource originalSource, FlowConditions.ParallelMetadataFlowCondition flowCondition)
        {
            this.originalSource = originalSource;
            this.flowCondition = flowCondition;
        }

        internal override Program.Port Port => originalSource.Port;

        internal override ArraysSynchronization FindSynchronizationWithOtherSource(MetadataSourceContext sourceContext, MetadataSourceWithContext otherMetadataSourceWithContext,
            ISynchronizationFinder synchroFinder, bool searchinOutsideVariantAllowed, bool nilSourcesSynchronizedWithEverything) =>
            Equals(otherMetadataSourceWithContext.Source) ? ArraysSynchronization.Synchronized
            : originalSource.FindSynchronizationWithOtherSource(sourceContext, otherMetadataSourceWithContext, synchroFinder, searchinOutsideVariantAllowed, nilSourcesSynchronizedWithEverything);

        public override string ToString() => originalSource.ToString();
    }
}
