/*
 * Represents a problem with free-text description, optionally tied to a selectable console object.
 * The program and variant passed to the base are derived from the type of that object. FindSibling
 * uses reflection to move the object into a cloned model.
 */
using ZENLEVIO.Common;
using System.Linq;

namespace WelreVio.Program.Problems {
	public class DescribedProgramProblem : ProgramProblem {
		public ConsoleSelectionObject SelectionObject { get; }

		/// <summary>
		/// Null when there is no selection object, or when its object does not implement
		/// IDescribedItem.
		/// </summary>
		public IDescribedItem DescribedItem => SelectionObject?.Object as IDescribedItem;

		public DescribedProgramProblem(string description, ProgramProblemLevel level)
			: this(description, level, null) {
		}

		public DescribedProgramProblem(string description, ProgramProblemLevel level, ConsoleSelectionObject selectionObject)
			: base(level, description, (selectionObject?.Object as IDescribedItem)?.FullLocationDescription ?? string.Empty,
				  true, FindParentProgram(selectionObject?.Object), FindParentMacrofilterVariant(selectionObject?.Object), null, false) {
			SelectionObject = selectionObject;
		}

		/// <summary>
		/// Only macrofilters, variants, sections, filter instances and ports yield a program. Any
		/// other object, or null, gives null.
		/// </summary>
		private static ProgramModel FindParentProgram(object selectionObject) {
			switch(selectionObject) {
				case Macrofilter macrofilter: return macrofilter.ParentProgram;
				case MacrofilterVariant variant: return variant.ParentProgram;
				case MacrofilterVariantSection section: return section.ParentProgram;
				case FilterInstance filter: return filter.ParentProgram;
				case Port port: return port.ParentProgram;
				default: return null;
			}
		}

		/// <summary>
		/// Mapping by object type: a variant maps to itself and a macrofilter to its first variant.
		/// A section or filter maps to its own variant, falling back to its macro's first variant.
		/// A port maps to its variant only when PortHelpers allows one, otherwise to its macro's
		/// first variant. Any other object gives null.
		/// </summary>
		private static MacrofilterVariant FindParentMacrofilterVariant(object selectionObject) {
			switch(selectionObject) {
				case Macrofilter macrofilter: return macrofilter.Variants.FirstOrDefault();
				case MacrofilterVariant variant: return variant;
				case MacrofilterVariantSection section: return section.ParentVariant ?? section.ParentMacro.Variants.FirstOrDefault();
				case FilterInstance filter: return filter.ParentVariant ?? filter.ParentMacro.Variants.FirstOrDefault();
				case Port port:
					if(!PortHelpers.IsParentVariantApplicable(port))
						return port.ParentMacro?.Variants.FirstOrDefault();
					else
						return port.ParentMacroVariant;
			}
			return null;
		}

		/// <summary>
		/// FindSibling is invoked only when the item's type implements some ISiblingFinder&lt;&gt;;
		/// the public instance method is called with the cloned model. If no sibling results, the
		/// copy keeps the description and level but has no selection object.
		/// </summary>
		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			object siblingItem = null;
			var t = DescribedItem?.GetType();
			if(t != null
				&& t.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ISiblingFinder<>)).Any()) {
				siblingItem = t.GetMethod(nameof(ISiblingFinder<object>.FindSibling), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)?.Invoke(DescribedItem, new object[] { clonedModel });
			}
			if(siblingItem != null)
				return new DescribedProgramProblem(ProblemDescription, Level, new ConsoleSelectionObject(siblingItem, SelectionObject.SelectionType, SelectionObject.IsErrorMessage));
			return new DescribedProgramProblem(ProblemDescription, Level);
		}
	}
}
