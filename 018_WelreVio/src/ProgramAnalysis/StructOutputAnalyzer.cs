/*
 * Resolves and orders the properties that can be read from an output pin's data type. A
 * PropertyEnumerator walks a type's properties, and dotted paths are followed one segment at a
 * time: the enumerator advances until the current name ends with the segment, then steps into that
 * property. On top of this walk sit type lookup for plain and virtual ports, checks for status and
 * statistics names, and CompareProperties, which gives the order FilterOutputsComparer uses for
 * virtual outputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreVio.Program;
using WelreVio.Repository;
using PortPropertyName = WelreVio.Program.PortPropertyName;

namespace WelreVio.ProgramAnalysis
{
	public class StructOutputAnalyzer : StructAnalyzer
	{
		public static IEnumerable<OutputProperty> EnumerateProperties(PinDataType type,
			OutputPropertyFamily family, bool skipHidden = false)
		{
			return EnumerateProperties(type, family, string.Empty, skipHidden);
		}

		/// <summary>
		/// Descends through each segment of fullPropertyName and then yields the properties found
		/// at the level reached. The sequence ends without items as soon as a segment is not found
		/// or cannot be entered.
		/// </summary>
		private static IEnumerable<OutputProperty> EnumerateProperties(PinDataType type, OutputPropertyFamily family,
			string fullPropertyName, bool skipHidden = false)
		{
			var pe = new PropertyEnumerator(type, family);
			foreach (var propertyName in PortPropertyName.Parse(fullPropertyName))
			{
				while (true)
				{
					if (!pe.MoveNext())
					{
						yield break;
					}

					// A match is any name ending with the segment, so the search stops at the
					// first property that has the segment as a suffix.
					if (pe.CurrentPropertyName.EndsWith(propertyName))
					{
						break;
					}

					// With skipHidden, a hidden property that does not match is passed over and
					// the search goes on.
					if (skipHidden && pe.Current.IsHidden)
					{
						continue;
					}
				}

				// Stepping into the matched property makes the next segment, or the final listing,
				// work inside it.
				if (!pe.MoveToProperty())
				{
					yield break;
				}
			}

			// Only hidden properties are dropped, and only when skipHidden is set; the others at
			// this level are yielded in enumerator order.
			while (pe.MoveNext())
			{
				if (skipHidden && pe.Current.IsHidden)
				{
					continue;
				}

				yield return pe.Current;
			}
		}

		private static IEnumerable<OutputProperty> EnumerateProperties(PinDataType type, bool skipHidden = false)
		{
			return EnumerateProperties(type, OutputPropertyFamily.All, skipHidden);
		}

		internal static IEnumerable<OutputProperty> EnumerateProperties(PinDataType type, string fullPropertyName,
			bool skipHidden = false)
		{
			return EnumerateProperties(type, OutputPropertyFamily.All, fullPropertyName, skipHidden);
		}


		private static OutputProperty GetProperty(PinDataType dataType, PortPropertyName fullPropertyName,
			bool skipHidden = false)
		{
			OutputPropertyFamily allFamilies = OutputPropertyFamily.All;
			// Leaving out the Status family means a status property is never returned beneath a
			// status or statistics parent.
			if (IsStatusName(fullPropertyName.GetAncestorName()) || IsStatisticsName(fullPropertyName.GetAncestorName()))
			{
				allFamilies = allFamilies & ~OutputPropertyFamily.Status;
			}

			var pe = new PropertyEnumerator(dataType, allFamilies);
			foreach (var propertyName in fullPropertyName)
			{
				// Here the step into the current property comes before each segment's search,
				// unlike in EnumerateProperties, where it follows the match.
				pe.MoveToProperty();
				while (true)
				{
					if (!pe.MoveNext())
					{
						// A missing segment yields OutputProperty.Empty instead of throwing.
						return OutputProperty.Empty;
					}

					if (pe.CurrentPropertyName.EndsWith(propertyName))
					{
						break;
					}

					if (skipHidden && pe.Current.IsHidden)
					{
						continue;
					}
				}
			}

			// A match breaks out before the hidden test, so a hidden last segment is caught here
			// instead.
			return (skipHidden && pe.Current.IsHidden ? OutputProperty.Empty : pe.Current);
		}

		private static PinDataType GetPortType(PinDataType baseType, string fullPropertyName)
		{
			// An empty path means the port itself, so its base type is returned unchanged.
			if (string.IsNullOrEmpty(fullPropertyName))
			{
				return baseType;
			}
			return GetProperty(baseType, PortPropertyName.Parse(fullPropertyName)).Type;
		}

		internal static PinDataType GetPortType(IRepoOutput basePort, string propertyName, PinDataType parentFilterTypeParam)
		{
			// A virtual port stands for a property of another output, so its path is prefixed and
			// resolution restarts from the base port. For example, Property "Pos" with
			// propertyName "X" becomes "Pos.X" on BaseRepo.
			var virtualPort = basePort as FilterInstanceVirtualRepoOutput;
			if (virtualPort != null)
			{
				propertyName = String.Format("{0}.{1}", virtualPort.Property, propertyName);
				basePort = virtualPort.BaseRepo;
			}
			return GetPortType(StructAnalyzer.GetBasePortType(basePort.Type, parentFilterTypeParam), propertyName);
		}

		internal static bool HasPortProperty(FilterInstanceOutput basePort, string propertyName,
			IEnumerable<string> availablePortNames)
		{
			// A status or statistics property only counts if its parent is published as an output
			// named BaseName.Parent. For example, base "Out" with parent "Pos" requires an output
			// "Out.Pos". When no names are passed, the filter's own output names are used.
			if (IsStatisticsName(propertyName) || IsStatusName(propertyName))
			{
				if (availablePortNames == null)
				{
					availablePortNames = basePort.ParentFilter.Outputs.Select(p => p.Name).ToList();
				}
				var parent = (basePort.Property + propertyName).GetAncestorName();
				if (!parent.IsEmpty && !availablePortNames.Contains(String.Format("{0}.{1}", basePort.PropertyBaseName, parent)))
				{
					return false;
				}
			}
			// Otherwise the property exists when its type resolves to a non-null value.
			return (GetPortType(basePort.OutputType, propertyName, basePort.ParentFilter.TypeParam) != null);
		}

		internal static bool IsStatisticsPort(FilterInstanceOutput output)
		{
			return IsStatisticsName(output.Property);
		}

		public static bool IsStatisticsName(string fullPropertyName)
		{
			if (fullPropertyName == null)
			{
				throw new ArgumentNullException("fullPropertyName");
			}
			if (string.IsNullOrWhiteSpace(fullPropertyName))
			{
				return false;
			}
			// Only the last dotted segment decides, so "A.B.C" checks "C".
			var propertyName = fullPropertyName.Split('.').Last();
			return OutputProperty.StatisticsPropertyName.Equals(propertyName);
		}

		public static bool IsStatisticsName(PortPropertyName fullPropertyName)
		{
			if (fullPropertyName.IsEmpty)
			{
				return false;
			}
			var propertyName = fullPropertyName.Last();
			return OutputProperty.Statistics.Name.Equals(propertyName);
		}

		internal static bool IsStatusPort(FilterInstanceOutput output)
		{
			return IsStatusName(output.Property);
		}

		public static bool IsStatusName(PortPropertyName fullPropertyName)
		{
			if (fullPropertyName.IsEmpty)
			{
				return false;
			}
			// True when the last segment equals the name of one of the enumerator's status
			// properties.
			return PropertyEnumerator.StatusProperties.Where(sp => string.Equals(sp.Name, fullPropertyName.Last())).Any();
		}

		public static bool IsStatusName(string fullPropertyName)
		{
			return IsStatusName(PortPropertyName.Parse(fullPropertyName));
		}

		public static bool IsStatusProperty(OutputProperty property)
		{
			return property.Family == OutputPropertyFamily.Status;
		}

		/// <summary>
		/// Returns a negative value when x sorts first. The checks run in a fixed order: equal or
		/// empty paths, then priority names, then struct field order, then the enumerator's
		/// property order, and last an ordinal compare of the rest of each path.
		/// </summary>
		internal static int CompareProperties(PinDataType baseType, string xProperty, string yProperty)
		{
			if (baseType == null)
			{
				return 0;
			}
			if (xProperty == yProperty)
			{
				return 0;
			}
			// An empty path is the port itself and sorts before any of its properties.
			if (string.IsNullOrEmpty(xProperty))
			{
				return -1;
			}
			if (string.IsNullOrEmpty(yProperty))
			{
				return 1;
			}
			var xFirstName = xProperty;
			var xRestName = String.Empty;
			var yFirstName = yProperty;
			var yRestName = String.Empty;
			var xDotPos = xProperty.IndexOf(".", StringComparison.Ordinal);
			if (xDotPos != -1)
			{
				xFirstName = xProperty.Substring(0, xDotPos);
				xRestName = xProperty.Substring(xDotPos + 1);
			}
			var yDotPos = yProperty.IndexOf(".", StringComparison.Ordinal);
			if (yDotPos != -1)
			{
				yFirstName = yProperty.Substring(0, yDotPos);
				yRestName = yProperty.Substring(yDotPos + 1);
			}
			// Count, Length and Size come before all other names, in that order. For example,
			// "Size" against "Count.X" gives 2 against 0, so Count sorts first.
			var priorityProperties = new List<string>
				{
					"Count",
					"Length",
					"Size"
				};
			var xPriorityPropertyIndex = priorityProperties.IndexOf(xFirstName);
			var yPriorityPropertyIndex = priorityProperties.IndexOf(yFirstName);
			if (xPriorityPropertyIndex != -1 && yPriorityPropertyIndex != -1)
			{
				return xPriorityPropertyIndex.CompareTo(yPriorityPropertyIndex);
			}
			if (xPriorityPropertyIndex != -1)
			{
				return -1;
			}
			if (yPriorityPropertyIndex != -1)
			{
				return 1;
			}

			var basicType = baseType.GetBasicType().ToAmrType().GetRootType();
			if (basicType.Kind == Amr.TypeKind.List)
			{
				// if this is list of conditionals or optionals, we need to compare using optional's or conditional's base item type
				basicType = basicType.GetRootType().asListType().ItemsType.GetRootType();
				if (basicType.Kind == Amr.TypeKind.Optional)
				{
					basicType = basicType.asOptionalType().ItemType;
				}
				else if (basicType.Kind == Amr.TypeKind.Conditional)
				{
					basicType = basicType.asConditionalType().ItemType;
				}
				basicType = basicType.GetRootType();
			}
			if (basicType.GetRootType().Kind == Amr.TypeKind.Struct)
			{
				var structType = basicType.asStructType();
				// Field declaration order decides, and the first field matching either name wins.
				// When both paths share that field, the comparison recurses into the field's type
				// with the rest of each path, so "Pos.X" against "Pos.Y" compares "X" with "Y".
				for (var i = 0; i < structType.FieldCount; i++)
				{
					if ((xFirstName == yFirstName) && (structType.GetFieldName(i) == xFirstName))
					{
						return CompareProperties(PinDataType.FromAmr(structType.GetFieldType(i)), xRestName, yRestName);
					}
					if (structType.GetFieldName(i) == xFirstName)
					{
						return -1;
					}
					if (structType.GetFieldName(i) == yFirstName)
					{
						return 1;
					}
				}
			}
			// Names that are not struct fields fall back to the order in which the enumerator
			// lists the core type's properties, hidden ones included.
			var structProperties = EnumerateProperties(baseType.GetCoreType(), false).Select(p => p.Name).ToList();
			var xPropertyIndex = structProperties.IndexOf(xFirstName);
			var yPropertyIndex = structProperties.IndexOf(yFirstName);

			if (xPropertyIndex != -1 && yPropertyIndex != -1 && xPropertyIndex != yPropertyIndex)
			{
				return xPropertyIndex.CompareTo(yPropertyIndex);
			}
			// A name the enumerator does not list sorts after a listed one; when neither is
			// listed, x is placed after y.
			if (xPropertyIndex == -1)
			{
				return 1;
			}
			if (yPropertyIndex == -1)
			{
				return -1;
			}
			// Equal positions mean equal first names, so the remaining paths are compared
			// ordinally.
			return String.Compare(xRestName, yRestName, StringComparison.Ordinal);
		}
	}
}
