using System;
using System.Collections.Generic;
using WelreVio.Program;
using WelreVio.Repository;
using ConnectionMode = WelreVio.Program.ConnectionMode;
using ProgramOutputPort = WelreVio.Program.OutputPort;

namespace WelreVio.CodeGeneration
{
  // repository item responsible for accessing an external structures properties 
  internal class OutputPropertyAccessItem : DummyRepoItem
  {

    #region Repository item contents

    internal class InputPort : DummyRepoInput
    {
      private PinDataType type;

      public InputPort(PinDataType type)
      {
        this.type = type;
      }

      public override PinDataType Type
      {
        get { return type; }
      }

      public override string Name
      {
        get { return "inStructure"; }
      }
    }

    internal class OutputPort : DummyRepoOutput
    {
      private string propertyName;
      private PinDataType type;

      public OutputPort(string propertyName, PinDataType type)
      {
        this.propertyName = propertyName;
        this.type = type;
      }

      public string PropertyName
      {
        get { return this.propertyName; }
      }

      public override string Name
      {
        get { return "outValue"; }
      }

      public override PinDataType Type
      {
        get { return type; }
      }
    }

    private readonly InputPort input;
    private readonly OutputPort output;
    private readonly IList<IRepoInput> inputs;
    private readonly IList<IRepoOutput> outputs;

    #endregion

    public OutputPropertyAccessItem(ProgramOutputPort sourceOutput, string propertyName)
    {
      // shallow existing properties resolution on a structure (i.e. IsNil, IsArrayNil, etc.)

      PinDataType sourceType;

      // The type is taken from the instance output in Normal mode, because property access does
      // not take part in transactions.
      var instanceOutput = sourceOutput as FilterInstanceOutput; // try to fetch a proper type of the output of a property - if instance paths are in use
      if (instanceOutput != null)
      {
        sourceType = instanceOutput.FindOutputDataType(ConnectionMode.Normal).GetNonRangedType(); // must be normal, because output property access is non-transaction
      }
      else
      {
        sourceType = sourceOutput.DataType.GetNonRangedType(); // should not happen, but make use out of less accurate type
      }

      var splitPropertyName = OutputPropertyCommon.SplitNestedPropertyName(propertyName);

      // try to handle nillable types
      if (sourceType.IsNillable && !OutputPropertyCommon.IsNilCheckingProperty(splitPropertyName.Item1))
      {
        sourceType = sourceType.GetBasicType(); // unwrap type into its basic form
      }

      // generic arrays case - hide array portion of type, and shift all property names to their array item types
      if (sourceType.IsBasicType && sourceType.IsArray && sourceOutput.DataType.ArrayRank == sourceType.ArrayRank && !OutputPropertyCommon.IsArrayCheckingProperty(splitPropertyName.Item1))
      {
        sourceType = sourceType.GetArrayItemType();
        splitPropertyName = Tuple.Create(OutputPropertyCommon.ToArrayElementPropertyName(splitPropertyName.Item1), splitPropertyName.Item2);

        propertyName = splitPropertyName.Item1;
        if (splitPropertyName.Item2 != null)
        {
          propertyName += "." + splitPropertyName.Item2;
        }

        // After the array is unwrapped, the item can itself be nillable, so it is unwrapped a
        // second time.
        if (sourceType.IsNillable && !OutputPropertyCommon.IsNilCheckingProperty(splitPropertyName.Item1))
        {
          sourceType = sourceType.GetBasicType(); // unwrap type into its basic form
        }
      }

      // evaluate output property type
      var propertyType = OutputPropertyCommon.FindNestedPropertyType(sourceType, propertyName);

      // compose item
      input = new InputPort(sourceType);
      // The stored name is the rewritten one, so code generation reads the element-form property.
      output = new OutputPort(propertyName, propertyType);

      inputs = Array.AsReadOnly(new IRepoInput[] { input });
      outputs = Array.AsReadOnly(new IRepoOutput[] { output });
    }

    public InputPort Input
    {
      get { return input; }
    }

    public OutputPort Output
    {
      get { return output; }
    }

    public override string Name
    {
      get { return "PropertyAccess"; }
    }

    public override IList<IRepoInput> Inputs
    {
      get { return inputs; }
    }

    public override IList<IRepoOutput> Outputs
    {
      get { return outputs; }
    }

    public override CodeNode GenerateInstance(FilterInstance instance, StructureNode parent)
    {
      return new OutputPropertyAccessNode(instance, parent);
    }

  }
}
