using System;
using System.Collections.Generic;
using System.Linq;
using WelreVio.Program;

namespace WelreVio.Repository
{
    /// <summary>
    /// The filter types a program is built from (the filter libraries and the program's own blocks).
    /// </summary>
    public interface IRepository
    {
        IEnumerable<IRepoItem> Items { get; }
        IRepoItem FindItem(string name);
    }

    public static class RepoItemExtensions
    {
        /// <summary>
        /// The name of the port a property port belongs to ("outPoint" for "outPoint.X"); the port's own name otherwise.
        /// </summary>
        public static string GetPropertyBasePortName(this IRepoPort port) => GetPropertyBasePortName(port.Name, port.Property);

        public static string GetPropertyBasePortName(string name, PortPropertyName property)
        {
            var suffix = "." + property.ToString();
            return !property.IsEmpty && name.EndsWith(suffix) ? name.Substring(0, name.Length - suffix.Length) : name;
        }

        public static bool HasPropertyExpandedByDefault(this IRepoOutput output, PortPropertyName property) =>
            output.PortsExpandedByDefault != null && output.PortsExpandedByDefault.Contains(property.ToString());

        /// <summary>
        /// Whether a template filter can be made of <paramref name="typeParam"/>: each generic port's type can be made concrete with it.
        /// </summary>
        public static bool IsValidTypeParam(IRepoItem item, PinDataType typeParam) =>
            typeParam != null && typeParam.IsValid && !typeParam.IsGeneric &&
            item.Inputs.Select(i => i.Type).Concat(item.Outputs.Select(o => o.Type)).Where(t => t.IsGeneric).All(t => t.TryConcretize(typeParam)?.IsValid ?? false);
    }
}

namespace WelreVio.Program
{
    public static class ProgramProblemLevelExtensions
    {
        /// <summary>
        /// This level only.
        /// </summary>
        public static ProgramProblemLevelCollection Single(this ProgramProblemLevel level) => new ProgramProblemLevelCollection(level);

        /// <summary>
        /// This level and the more severe ones.
        /// </summary>
        public static ProgramProblemLevelCollection AndHigher(this ProgramProblemLevel level) => ProgramProblemLevelCollection.AtLeast(level);
    }

    public static class PortHelpers
    {
        /// <summary>
        /// Whether the port belongs to one variant (ports inside a variant's sections and its end ports), not to the macrofilter as a whole.
        /// </summary>
        public static bool IsParentVariantApplicable(Port port) => port?.ParentMacroVariant != null;

        /// <summary>
        /// The variants that see the port: its own variant, or all variants of its macrofilter.
        /// </summary>
        public static IEnumerable<MacrofilterVariant> GetContainingVariants(Port port) =>
            IsParentVariantApplicable(port) ? new[] { port.ParentMacroVariant } : port?.ParentMacro?.Variants ?? Enumerable.Empty<MacrofilterVariant>();
    }

    /// <summary>
    /// An edit of a port that the model refuses (e.g. a name already in use).
    /// </summary>
    public class InvalidPortOperationException : InvalidOperationException
    {
        public InvalidPortOperationException(string message, string portName, string typeName = null) : base(message)
        {
            PortName = portName;
            TypeName = typeName;
        }

        public string PortName { get; }

        public string TypeName { get; }
    }

    /// <summary>
    /// A conversion of macrofilter structure (extracting, including variants) that cannot be done.
    /// </summary>
    public class MacroConversionException : InvalidOperationException
    {
        public MacroConversionException(string message) : base(message) { }
    }

    /// <summary>
    /// A filter instance that the engine does not hold as the model expects.
    /// </summary>
    public class InvalidFilterInstanceException : Exception
    {
        public InvalidFilterInstanceException(FilterInstance instance, string message) : base(message) { Instance = instance; }

        public FilterInstance Instance { get; }
    }
}

namespace WelreVio.ProgramAnalysis
{
    /// <summary>
    /// The array metadata analysis found the program in a state it cannot describe.
    /// </summary>
    public class MetadataAnalysisException : Exception
    {
        public MetadataAnalysisException(string message) : base(message) { }

        public MetadataAnalysisException(Exception inner) : base(inner.Message, inner) { }
    }
}
