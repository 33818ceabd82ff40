using System;
using System.ComponentModel;
using ZENLEVIO.Common;

namespace HMI.Data
{
	// The bindings' exchange with the program running in the executor.

	public partial class InputPropertyBinder
	{
		/// <summary>
		/// Reads the filter's output of the given macro instance from the program and shows it.
		/// </summary>
		public void Update(int macroInstanceIndex)
		{
			IntPtr item = Executor.GetItemPointer(MacroName, VariantIndex, FilterInstanceIndex);
			int output = Executor.GetInstanceOutputIndex(item, FilterPortName);
			if (output < 0)
				throw new InvalidOperationException(String.Format("Output \"{0}\" not found in macrofilter \"{1}\".", FilterPortName, MacroName));
			Amr.Type type = Amr.Type.Env.GetType(Executor.GetOutputType(item, output));
			using (PortStreamRef stream = Executor.LockOutputStream(item, output, macroInstanceIndex, type, -1))
			{
				if (stream != null && !stream.IsEmpty)
					SetData(stream.AmrData);
			}
		}
	}

	public abstract partial class OutputBinder
	{
		/// <summary>
		/// Hands the control's value to every variable bound to it.
		/// </summary>
		public void Update()
		{
			Type valueType;
			object value = GetValue(out valueType);
			foreach (VariableBinder variable in variables)
				variable.SetValue(value, valueType);
		}
	}

	public partial class VariableBinder
	{
		/// <summary>
		/// Converts the value to the variable's type and writes it to the program.
		/// </summary>
		public unsafe void SetValue(object value, Type valueType)
		{
			Amr.Type type = Amr.Type.Env.GetType(Executor.GetGlobalParameterType(VariableName));
			IAmrConverter converter = AmrConverters.FindTo(valueType, type);
			if (converter == null)
				throw new InvalidOperationException(String.Format("A value of type \"{0}\" cannot be written to variable \"{1}\".", valueType.Name, VariableName));
			Amr.Data data = type.NewData();
			converter.ConvertToAmr(value, ref data);
			Data = data;
			Amr.Writer writer = new Amr.Writer();
			type.WriteDataToBinary(writer, data ?? type.NewData());
			fixed (byte* bytes = writer.ExportData())
				Executor.SetGlobalParameterStream(Executor.GetGlobalParameterPointer(VariableName), (IntPtr)bytes);
		}
	}

	public partial class EventBinder
	{
		/// <summary>
		/// Prepares the handler's execution unit for one run.
		/// </summary>
		public void InitExecutionUnit(object args)
		{
			Executor.ResetExecutionUnit(HandlerId);
		}
	}

	public partial class HMIRuntimeBindingManager
	{
		/// <summary>
		/// At a macrofilter's end: shows its outputs in the bound controls.
		/// </summary>
		public void UpdateMacroInputs(string macroName, int variantIndex, int macroInstanceIndex)
		{
			foreach (InputPropertyBinder binder in inputBinders)
				if (binder.MacroName == macroName && binder.VariantIndex == variantIndex)
					binder.Update(macroInstanceIndex);
		}

		/// <summary>
		/// Before a macrofilter runs: hands the bound control values to its variables.
		/// </summary>
		public void UpdateMacroOutputs(string macroName)
		{
			foreach (OutputBinder binder in outputBinders)
				if (binder.MacroName == macroName)
					binder.Update();
		}
	}
}

namespace HMI
{
	public partial class ProgramAnalyzer
	{
		/// <summary>
		/// Reads the program loaded in the engine: a 32-bit length and the program's UTF-8 text.
		/// </summary>
		public static unsafe ProgramAnalyzer FromExecutor()
		{
			byte* stream = (byte*)Executor.GetProgram();
			if (stream == null)
				throw new InvalidOperationException("No program is loaded in the executor.");
			return new ProgramAnalyzer(System.Text.Encoding.UTF8.GetString(stream + 4, *(int*)stream));
		}
	}
}
