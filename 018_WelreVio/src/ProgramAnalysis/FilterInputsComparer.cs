/*
 * Orders filter inputs for sorting: nulls first, invalid inputs last, and plain inputs ahead of
 * virtual ones. Plain inputs keep their position in the parent filter's Inputs list. Virtual
 * inputs are grouped by the position of the port their base name resolves to, then ordered by the
 * struct-analysis sort value.
 */
using System.Collections.Generic;
using WelreVio.Program;

namespace WelreVio.ProgramAnalysis
{
	public class FilterInputsComparer : IComparer<FilterInstanceInput>
	{
		public int Compare(FilterInstanceInput x, FilterInstanceInput y)
		{
			if (x == null && y == null)
			{
				return 0;
			}
			if (x == null)
			{
				return -1;
			}
			if (y == null)
			{
				return 1;
			}

			if (!x.IsValid && !y.IsValid)
			{
				// When both are invalid, list order decides, with both positions read from x's
				// parent filter.
				return x.ParentFilter.Inputs.IndexOf(x).CompareTo(x.ParentFilter.Inputs.IndexOf(y));
			}
			if (!x.IsValid)
			{
				return 1;
			}
			if (!y.IsValid)
			{
				return -1;
			}

			if (!x.IsVirtual && !y.IsVirtual)
			{
				return x.ParentFilter.Inputs.IndexOf(x).CompareTo(x.ParentFilter.Inputs.IndexOf(y));
			}
			if (!x.IsVirtual || !y.IsVirtual)
			{
				return x.IsVirtual ? 1 : -1;
			}
			var filter = x.ParentFilter;
			var xPortIndex = filter.Inputs.IndexOf(filter.FindInput(x.PropertyBaseName));
			// Virtual inputs that resolve to the same base port get equal indices and fall through
			// to the sort value below.
			var yPortIndex = filter.Inputs.IndexOf(filter.FindInput(y.PropertyBaseName));
			if (xPortIndex != yPortIndex)
			{
				return xPortIndex.CompareTo(yPortIndex);
			}
			var xOrder = StructInputAnalyzer.GetSortValue(x);
			var yOrder = StructInputAnalyzer.GetSortValue(y);
			return xOrder.CompareTo(yOrder);
		}
	}
}
