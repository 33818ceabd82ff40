using System;
using System.Collections.Generic;
using System.Linq;
using Amr;
using String = System.String;

namespace HMI
{
	/// <summary>
	/// Answers the HMI's and the runtime's questions about the loaded program: its macrofilters
	/// and workers, where a macrofilter's identifier comes from and which macrofilters read a
	/// variable. It reads the program as the engine hands it out: text lines "macrofilter Name"
	/// or "worker Name" open a macrofilter, every other line is one filter item "Filter [args]"
	/// (items are counted from 0 in each macrofilter; "#" and "//" start comments). An argument
	/// "port=identifier" connects a port of the item: an output port (named "out…") defines the
	/// identifier, any other port reads the variable.
	/// </summary>
	public partial class ProgramAnalyzer
	{
		private class Item
		{
			public string Filter;
			public Dictionary<string, string> Ports = new Dictionary<string, string>();
		}

		private class Macro
		{
			public string Name;
			public bool Worker;
			public List<Item> Items = new List<Item>();
		}

		private readonly List<Macro> macros = new List<Macro>();

		public ProgramAnalyzer(string program)
		{
			Macro current = null;
			foreach (string rawLine in (program ?? "").Split('\n'))
			{
				string line = rawLine.Split('#')[0];
				int comment = line.IndexOf("//", StringComparison.Ordinal);
				string[] words = (comment >= 0 ? line.Substring(0, comment) : line).Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				if ((words[0] == "macrofilter" || words[0] == "worker") && words.Length > 1)
					macros.Add(current = new Macro { Name = words[1], Worker = words[0] == "worker" });
				else if (current != null && words[0] != "iterations")
				{
					Item item = new Item { Filter = words[0] };
					foreach (string[] port in words.Skip(1).Select(w => w.Split('=')).Where(p => p.Length == 2))
						item.Ports[port[0]] = port[1];
					current.Items.Add(item);
				}
			}
		}

		private Macro Find(string macroName)
		{
			Macro macro = macros.FirstOrDefault(m => m.Name == macroName);
			if (macro == null)
				throw new InvalidOperationException(String.Format("Macrofilter \"{0}\" not found in program.", macroName));
			return macro;
		}

		public IEnumerable<string> GetWorkerMacrofilters()
		{
			return macros.Where(m => m.Worker).Select(m => m.Name).ToList();
		}

		/// <summary>
		/// The macrofilter as program data: its Name and its Structure, TaskStructure for a task
		/// run by an execution unit, WorkerStructure for a worker.
		/// </summary>
		public Struct GetMacrofilter(string macroName)
		{
			Macro macro = Find(macroName);
			if (!Amr.Type.Env.HasType("MacrofilterDescription"))
			{
				UnionType structure = new UnionType();
				structure.AddAlternative("TaskStructure", Amr.Type.Env.GetType("Null"));
				structure.AddAlternative("WorkerStructure", Amr.Type.Env.GetType("Null"));
				StructType description = new StructType();
				description.AddField("Name", Amr.Type.Env.GetType("String"));
				description.AddField("Structure", structure);
				Amr.Type.Env.AddTypeDef("MacrofilterDescription", description);
			}
			Struct result = Amr.Type.Env.NewData("MacrofilterDescription").asStruct();
			result["Name"].asString().Value = macro.Name;
			result["Structure"].asUnion().Set(macro.Worker ? "WorkerStructure" : "TaskStructure");
			return result;
		}

		/// <summary>
		/// Finds the item and output port that define the identifier in the macrofilter.
		/// </summary>
		public void FindIdentifierSource(string macroName, string identifier, int variantIndex, out int filterIndex, out string portName)
		{
			List<Item> items = Find(macroName).Items;
			for (filterIndex = 0; filterIndex < items.Count; ++filterIndex)
			{
				portName = items[filterIndex].Ports.Where(p => p.Key.StartsWith("out") && p.Value == identifier).Select(p => p.Key).FirstOrDefault();
				if (portName != null)
					return;
			}
			throw new InvalidOperationException(String.Format("Identifier \"{0}\" not found in macrofilter \"{1}\".", identifier, macroName));
		}

		/// <summary>
		/// Names of the macrofilters with an item input that reads the variable.
		/// </summary>
		public IEnumerable<string> GetMacrofiltersUsingInputVariable(string variable)
		{
			return macros.Where(m => m.Items.Any(i => i.Ports.Any(p => !p.Key.StartsWith("out") && p.Value == variable))).Select(m => m.Name).ToList();
		}
	}
}
