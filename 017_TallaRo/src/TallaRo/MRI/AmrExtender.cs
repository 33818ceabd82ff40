using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Amr;

namespace TallaRo.MRI.AmrExtensions
{
	/// <summary>
	/// Reading a macrofilter as the program stores it: "{Name, Structure: &lt;TaskStructure, StepStructure, ForkStructure&gt;, Inputs, Outputs, ...}",
	/// each port "{Name, Type, Tip, ...}" with its type as a type expression.
	/// </summary>
	public static class AmrExtender
	{
		private static readonly Regex Range = new Regex(@"\<[^\>]+\>", RegexOptions.Compiled);

		public static IEnumerable<Struct> GetMacroPorts(this Struct macro, string listName) => macro[listName].asList().Select(p => p.asStruct());

		public static string GetPortName(this Struct port) => port["Name"].asString().Value;

		/// <summary>
		/// The port's type without its range ("Integer&lt;0, INF&gt;" gives Integer).
		/// </summary>
		public static Type GetPortType(this Struct port) => Type.Env.GetType(Range.Replace(port["Type"].asString().Value, string.Empty).Replace(" ", string.Empty));

		public static IEnumerable<Type> GetMacroPortTypes(this Struct macro) =>
			macro.GetMacroPorts("Inputs").Concat(macro.GetMacroPorts("Outputs")).Select(p => p.GetPortType());

		/// <summary>
		/// A task macrofilter runs all its iterations in one call; a step runs one.
		/// </summary>
		public static bool IsTaskMacro(this Struct macro) => macro["Structure"].asUnion().TypeName == "TaskStructure";
	}
}

namespace TallaRo.MRI.Generator
{
	/// <summary>
	/// How a macrofilter port is passed in the generated interface: in, out or both.
	/// </summary>
	internal enum ArgumentDirection { Input, Output, IO }
}
