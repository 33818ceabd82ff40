/*
 * Orders filter outputs for sorting: nulls first, then by list position when both are invalid or
 * both are plain. Otherwise outputs are grouped by the position of the port their base name
 * resolves to. Within a group, plain outputs come before virtual ones, and virtual outputs are
 * ordered by property path against the base port's struct type.
 */
using System.Collections.Generic;
using WelreVio.Program;

namespace WelreVio.ProgramAnalysis
{
	public class FilterOutputsComparer : IComparer<FilterInstanceOutput>
	{
		public int Compare(FilterInstanceOutput x, FilterInstanceOutput y)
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
				// When both are invalid, each position is read from its own parent's Outputs list.
				return x.ParentFilter.Outputs.IndexOf(x).CompareTo(y.ParentFilter.Outputs.IndexOf(y));
			}
			if (!x.IsVirtual && !y.IsVirtual)
			{
				return x.ParentFilter.Outputs.IndexOf(x).CompareTo(x.ParentFilter.Outputs.IndexOf(y));
			}

			var filter = x.ParentFilter;
			var xPortIndex = filter.Outputs.IndexOf(filter.FindOutput(x.PropertyBaseName));
			var yPortIndex = filter.Outputs.IndexOf(filter.FindOutput(y.PropertyBaseName));
			if (xPortIndex != yPortIndex)
			{
				return xPortIndex.CompareTo(yPortIndex);
			}
			if (x.IsVirtual != y.IsVirtual)
			{
				return x.IsVirtual ? 1 : -1;
			}
			if (x.Property == y.Property)
			{
				return 0;
			}
			// The indices are equal at this point, so the port at xPortIndex is also y's base
			// port.
			var portBaseType = StructAnalyzer.GetBasePortType(filter.Outputs[xPortIndex].OutputType.Type, filter.TypeParam);
			return StructOutputAnalyzer.CompareProperties(portBaseType, x.Property.ToString(), y.Property.ToString());
		}
	}
}
