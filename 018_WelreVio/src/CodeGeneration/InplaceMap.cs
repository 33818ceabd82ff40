using System;
using System.Collections.Generic;
using WelreVio.Program;


namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// Ordered pair of one input port and one output port.
	/// </summary>
	struct InplacePortsPair
	{
		public readonly FilterInstanceInput Input;
		public readonly FilterInstanceOutput Output;

		public InplacePortsPair(FilterInstanceInput input, FilterInstanceOutput output)
		{
			if (input == null)
				throw new ArgumentNullException("input");
			if (output == null)
				throw new ArgumentNullException("output");

			Input = input;
			Output = output;
		}

		/// <summary>
		/// This is null when the input has no connection.
		/// </summary>
		public OutputPort SourcePort { get { return Input.IsConnected ? Input.Connection.SourcePort : null; } }
	}

	/// <summary>
	/// Bi-directional one-to-one mapping between input and output ports that should be processed inplace.
	/// </summary>
	class InplaceMap
	{
		/// <summary>
		/// Adds pairs of input and output ports to the mapping.
		/// </summary>
		public void AddPath(List<InplacePortsPair> path)
		{
			for (int i = 0; i < path.Count; i++)
			{
				inputs.Add(path[i].Input, path[i].Output);
				outputs.Add(path[i].Output, path[i].Input);
			}
		}
		/// <summary>
		/// Gets output port that is paired with given input port. Returns null if no sibling is found.
		/// </summary>
		public OutputPort FindInplaceSibling(InputPort input)
		{
			OutputPort output;
			if (inputs.TryGetValue(input, out output))
				return output;
			return null;
		}
		/// <summary>
		/// Gets input port that is paired with given output port. Returns null if no sibling is found.
		/// </summary>
		public InputPort FindInplaceSibling(OutputPort output)
		{
			InputPort input;
			if (outputs.TryGetValue(output, out input))
				return input;
			return null;
		}
		/// <summary>
		/// Indicates if given output is forwarded by any of its consumers.
		/// </summary>
		public bool HasInplaceConsumers(OutputPort output)
		{
			// Each consumer's destination input is checked for an in-place pairing.
			foreach (var connection in output.Connections)
			{
				if (FindInplaceSibling(connection.DestinationPort) != null)
					return true;
			}
			return false;
		}

		private readonly Dictionary<InputPort, OutputPort> inputs = new Dictionary<InputPort, OutputPort>();
		private readonly Dictionary<OutputPort, InputPort> outputs = new Dictionary<OutputPort, InputPort>();
	}
}
