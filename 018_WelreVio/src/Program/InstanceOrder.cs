/*
 * Pairs a filter instance with its current macrofilter variant section and a target section. Only
 * the target can be reassigned after construction, and the debugger shows the block name followed
 * by both section names.
 */
using System.Diagnostics;

namespace WelreVio.Program
{
    [DebuggerDisplay("{Block.Name}: {Current.Name} {Target.Name}")]
    internal class InstanceOrder
    {
        public FilterInstance Block { get; }

        public MacrofilterVariantSection Current { get; }

        public MacrofilterVariantSection Target { get; set; }

        public InstanceOrder(FilterInstance instance, MacrofilterVariantSection current, MacrofilterVariantSection target)
        {
            Block = instance;
            Current = current;
            Target = target;
        }
    }
}
