/*
 * Resolves types and generates code for dotted property chains read from structure outputs, such
 * as "Segments.Count". SplitNestedPropertyName peels off the first name of a chain.
 * FindNestedPropertyType walks the chain recursively, unwrapping nillable and array levels and
 * rewrapping each result, and ends in GetStructureCorePropertyType for a single plain type.
 * CreatePropertyReadAssignment mirrors that walk to build code nodes: nillable sources fork
 * through NillableProcessingNode and arrays loop through ArrayProcessingNode. At each step it
 * first tries an operator expression from CreateStructurePropertyAccess and then a native
 * repository item from GetPropertyAccessRepoItem.
 */
using System;
using System.Diagnostics;
using WelreVio.Program;
using WelreVio.Repository;
using ConnectionMode = WelreVio.Program.ConnectionMode;

namespace WelreVio.CodeGeneration
{
  internal static class OutputPropertyCommon
  {
    /// <summary>
    /// Names as written in property chains; several become different members in generated code:
    /// string Length and array Count read Size, and the Is...Empty names read Empty.
    /// </summary>
    public const string ArrayLengthPropertyName = "Count";
    public const string SizedPrimitiveSizePropertyName = "Size";
    public const string ByteBufferEmptyPropertyName = "IsByteBufferEmpty";
    public const string PathEmptyPropertyName = "IsPathEmpty";
    public const string PathPointsPropertyName = "Points";
    public const string ProfileEmptyPropertyName = "IsProfileEmpty";
    public const string MatrixEmptyPropertyName = "IsMatrixEmpty";
    public const string RegionEmptyPropertyName = "IsRegionEmpty";
    public const string StringLengthPropertyName = "Length";
    public const string StringEmptyPropertyName = "IsStringEmpty";
    public const string BoolNotPropertyName = "Not";

    /// <summary>
    /// Names handled at nillable and array levels; IsElementNil and IsNestedArrayEmpty are
    /// array-level spellings that ToArrayElementPropertyName maps to IsNil and IsArrayEmpty per
    /// item.
    /// </summary>
    public const string NilPropertyName = "IsNil";
    public const string ArrayNilPropertyName = "IsArrayNil";
    public const string ArrayElementNilPropertyName = "IsElementNil";
    public const string ArrayEmptyPropertyName = "IsArrayEmpty";
    public const string NestedArrayEmptyPropertyName = "IsNestedArrayEmpty";

    #region Utilities

    // splits a compound property name into a main one and a remainder; should a property string consist of a single name, the remainder shall be set to null
    public static Tuple<string, string> SplitNestedPropertyName(string propertyName)
    {
      // Null, empty or whitespace-only names fail before any splitting.
      if (string.IsNullOrWhiteSpace(propertyName))
      {
        throw new CodeGenException("Unable to access output property. Invalid property name.");
      }

      // Only the first dot splits, so "A.B.C" gives ("A", "B.C") and callers recurse on the
      // remainder.
      int idx = propertyName.IndexOf('.');

      if (idx < 0)
      {
        return new Tuple<string, string>(propertyName, null);
      }

      var firstMethodName = propertyName.Substring(0, idx); // up to first '.'
      var remainingMethods = propertyName.Substring(idx + 1); // first '.' + 1 to the end

      // Rejects a leading or trailing dot or a blank segment, such as ".A", "A." or " .B"; "A..B"
      // passes as ("A", ".B") and then fails when ".B" is split.
      if (idx <= 0 || idx >= propertyName.Length - 1 || string.IsNullOrWhiteSpace(firstMethodName) || string.IsNullOrWhiteSpace(remainingMethods))
      {
        throw new CodeGenException($"Unable to access output property \"{propertyName}\". Invalid nested property name.");
      }

      return Tuple.Create(firstMethodName, remainingMethods);
    }

    // concatenates property paths to create a proper full path name
    public static string Concat(string head, string tail)
    {
      // A null or empty side yields the other unchanged, so Concat("IsNil", null) is "IsNil" with
      // no trailing dot.
      if (string.IsNullOrEmpty(tail))
      {
        return head;
      }
      if (string.IsNullOrEmpty(head))
      {
        return tail;
      }

      return string.Format("{0}.{1}", head, tail);
    }

    // translates an array property to its item property (i.e. IsNil <=> IsElementNil)
    public static string ToArrayElementPropertyName(string arrayPropertyName)
    {
      // IsElementNil becomes IsNil and IsNestedArrayEmpty becomes IsArrayEmpty; any other name,
      // IsNil included, passes through unchanged.
      switch (arrayPropertyName)
      {
        case ArrayElementNilPropertyName:
          return NilPropertyName;

        case NestedArrayEmptyPropertyName:
          return ArrayEmptyPropertyName;

        default:
          return arrayPropertyName; // assume it won't change form array item 
      }
    }

    // verifies if a property works on an array itself
    public static bool IsArrayCheckingProperty(string propertyName)
    {
      // Only these two read the array itself; for any other name, callers apply the property to
      // each item.
      return propertyName == ArrayLengthPropertyName ||
             propertyName == ArrayEmptyPropertyName;
    }

    // verifies if a property works on a nillable variable itself
    public static bool IsNilCheckingProperty(string propertyName)
    {
      // Only these two stop nil unwrapping; IsElementNil is absent, so on a nillable source it is
      // read through the unwrapped value.
      return propertyName == NilPropertyName ||
             propertyName == ArrayNilPropertyName;
    }

    // verifies if a type can be read from a structure as its property of any kind
    public static bool IsStructPropertyTypeReadable(Amr.Type type)
    {
      // Extension types are reduced to their root so the switch sees the underlying kind.
      type = type.GetRootType(); // handle type extensions

      switch (type.Kind)
      {
        case Amr.TypeKind.BoolType:
        case Amr.TypeKind.IntegerType:
        case Amr.TypeKind.RealType:
        case Amr.TypeKind.PointType:
        case Amr.TypeKind.LineType:
        case Amr.TypeKind.StringType:
        case Amr.TypeKind.StructType:
        case Amr.TypeKind.EnumType:
        case Amr.TypeKind.FuncType:
        case Amr.TypeKind.ConstrainedSizeType:
          return true;

        // Conditional and optional fields are readable when their item type is, recursing down to
        // a listed base kind.
        case Amr.TypeKind.ConditionalType:
          return IsStructPropertyTypeReadable(type.asConditionalType().ItemType); // should not happen anyway... but unwrap just in case

        case Amr.TypeKind.OptionalType:
          return IsStructPropertyTypeReadable(type.asOptionalType().ItemType);

        // Any unlisted kind makes the field count as absent for property access.
        default:
          return false;
      }
    }

    #endregion

    #region Properties evaluation

    // gets a non-nillable non-array property type of a "core type" (i.e. a type with user substructure referenced by some name)
    // throws CodeGenException if a type has no such property
    public static PinDataType GetStructureCorePropertyType(PinDataType structureType, string propertyName)
    {
      // Only valid, non-generic types that pass IsPlaneCoreType are accepted;
      // FindNestedPropertyType peels nillable and array levels off before calling here.
      if (structureType.IsGeneric || !structureType.IsValid || !structureType.IsPlaneCoreType)
      {
        throw new CodeGenException($"Unable to access properties of type \"{structureType}\". Type is not a valid structure or property provider type.");
      }

      // generic types handling
      var amrType = structureType.ToAmrType();
      // Struct fields are looked up by name; a missing or unreadable field falls through to the
      // core-name switch and then to the final exception.
      if (amrType.GetRootType().Kind == Amr.TypeKind.StructType)
      {
        var structInfo = amrType.GetRootType().asStructType();
        var idx = structInfo.IndexOf(propertyName);

        if (idx >= 0)
        {
          var outType = structInfo.GetFieldType(idx);
          if (IsStructPropertyTypeReadable(outType))
          {
            // Ranges are stripped so a ranged field yields its plain type.
            return PinDataType.FromAmr(outType).GetNonRangedType();
          }
        }
      }
      else if (amrType.GetRootType().Kind == Amr.TypeKind.StringType)
      {
        switch (propertyName)
        {
          case StringLengthPropertyName:
            return PinDataType.IntegerType;

          case StringEmptyPropertyName:
            return PinDataType.BoolType;
        }
      }
      else if (amrType.GetRootType().Kind == Amr.TypeKind.BoolType)
      {
        switch (propertyName)
        {
          case BoolNotPropertyName:
            return PinDataType.BoolType;
        }
      }

      // Named core types add properties that the type kind does not express. Region Area and Path
      // Length and Segments are typed here but have no operator expression in
      // CreateStructurePropertyAccess; they are read through native items.
      switch (structureType.GetCoreTypeName())
      {
        case "ByteBuffer":
          switch (propertyName)
          {
            case SizedPrimitiveSizePropertyName:
              return PinDataType.IntegerType;

            case ByteBufferEmptyPropertyName:
              return PinDataType.BoolType;
          }
          break;

        case "Path":
          switch (propertyName)
          {
            case SizedPrimitiveSizePropertyName:
              return PinDataType.IntegerType;

            case PathEmptyPropertyName:
              return PinDataType.BoolType;

            case PathPointsPropertyName:
              return new PinDataType("Point2DArray");

            // Path Length is typed Real, unlike string Length, which is Integer.
            case StringLengthPropertyName:
              return new PinDataType("Real");

            case "Segments":
              return new PinDataType("Segment2DArray");
          }
          break;

        case "Profile":
          switch (propertyName)
          {
            case SizedPrimitiveSizePropertyName:
              return PinDataType.IntegerType;

            case ProfileEmptyPropertyName:
              return PinDataType.BoolType;
          }
          break;

        case "Histogram":
          switch (propertyName)
          {
            case SizedPrimitiveSizePropertyName:
              return PinDataType.IntegerType;
          }
          break;

        case "Matrix":
          switch (propertyName)
          {
            case MatrixEmptyPropertyName:
              return PinDataType.BoolType;
          }
          break;

        case "Region":
          switch (propertyName)
          {
            case RegionEmptyPropertyName:
              return PinDataType.BoolType;

            case "Area":
              return PinDataType.IntegerType;
          }
          break;

        case "Line2D":
          switch (propertyName)
          {
            case "Orientation":
              return new PinDataType("Real");
          }
          break;

        case "Segment2D":
          switch (propertyName)
          {
            case StringLengthPropertyName:
              return new PinDataType("Real");

            case "Direction":
              return new PinDataType("Real");

            case "Center":
              return new PinDataType("Point2D");
          }
          break;

        case "Stripe1D":
          switch (propertyName)
          {
            case "Center":
              return new PinDataType("Point2D");
          }
          break;

        case "Segment3D":
          switch (propertyName)
          {
            case StringLengthPropertyName:
              return new PinDataType("Real");

            case "Center":
              return new PinDataType("Point3D");
          }
          break;

        case "Vector2D":
          switch (propertyName)
          {
            case StringLengthPropertyName:
              return new PinDataType("Real");

            case "Direction":
              return new PinDataType("Real");
          }
          break;

        case "Vector3D":
          switch (propertyName)
          {
            case StringLengthPropertyName:
              return new PinDataType("Real");
          }
          break;
      }

      // Reached for every unmatched combination, including a struct field that exists but is
      // unreadable.
      throw new CodeGenException($"Unable to access property \"{propertyName}\" of type \"{structureType}\". Type does not provide a property of specified name or it is not accessible.");
    }

    // recursively evaluates type returned by arbitrary "property.subproperty.[...].subproperty" getter operation applied to a structure of specified type
    // throws CodeGenException if some property of the chain is invalid or does not exist at all
    public static PinDataType FindNestedPropertyType(PinDataType structureType, string propertyName)
    {
      if (string.IsNullOrWhiteSpace(propertyName))
      {
        throw new CodeGenException("Unable to access structure properties. Invalid property name.");
      }

      // Chains recurse left to right: for "Points.Count" on a Path, the inner call types Points as
      // Point2DArray, and the outer call types Count on that array as Integer.
      var splitName = SplitNestedPropertyName(propertyName);
      if (splitName.Item2 != null)
      {
        return FindNestedPropertyType(FindNestedPropertyType(structureType, splitName.Item1), splitName.Item2);
      }

      // standard nested property resolution path
      if (structureType.IsNillable)
      {
        // Nil checks end the walk with Bool at the nillable level; IsArrayNil is accepted only
        // when the nillable type is also an array.
        if (propertyName == NilPropertyName || (structureType.IsArray && propertyName == ArrayNilPropertyName))
        {
          return PinDataType.BoolType; // just a nillity decider
        }

        // Other properties are typed on the unwrapped value and rewrapped with the same modifier,
        // so Length of an optional String gives an optional Integer.
        var basicType = FindNestedPropertyType(structureType.GetBasicType(), propertyName);
        if (structureType.IsOptional)
        {
          // A nillable source and result must share one modifier; an optional source reading a
          // conditional property, or the reverse, is rejected.
          if (basicType.IsConditional)
          {
            throw new CodeGenException("Unable to access structure properties. Optional and conditional types collision.");
          }

          return basicType.MakeOptionalType();
        }

        // assumes conditional
        if (basicType.IsOptional)
        {
          throw new CodeGenException("Unable to access structure properties. Conditional and optional types collision.");
        }

        return basicType.MakeConditionalType();
      }

      // Count and IsArrayEmpty read the array itself; other names are typed per item and rewrapped
      // as an array, so IsElementNil on an array of optional items becomes IsNil per item and
      // gives an array of Bool.
      if (structureType.IsArray)
      {
        if (propertyName == ArrayLengthPropertyName)
        {
          return PinDataType.IntegerType;
        }
        if (propertyName == ArrayEmptyPropertyName)
        {
          return PinDataType.BoolType;
        }

        // other property names are considered as "ArrayItemTypeProperties", so translate them to ArrayItemType properties names
        return FindNestedPropertyType(structureType.GetArrayItemType(), ToArrayElementPropertyName(propertyName)).MakeArrayType();
      }

      // we're on the tip of property chain here, so find a affected property within out type
      return GetStructureCorePropertyType(structureType, propertyName);
    }

    #endregion

    #region Codegen

    // generates assignment for arbitrary output property get operation
    // throws CodeGenException if property get operation cannot be generated
    public static CodeNode CreatePropertyReadAssignment(Expression destination, Expression source, string fullPropertyName, CodeNode parent)
    {
      if (string.IsNullOrWhiteSpace(fullPropertyName))
      {
        throw new CodeGenException("Invalid property name.");
      }

      // Only the root name is handled at this level; the remainder recurses with the root's result
      // as the new source.
      var splitName = SplitNestedPropertyName(fullPropertyName);
      var rootPropertyName = splitName.Item1;
      var remainingProperties = splitName.Item2;

      // handle nillable source operation below a non-nillable property chain
      if (source.Type.IsNillable && !IsNilCheckingProperty(rootPropertyName))
      {
        // The destination needs the same nillability modifier, because the nil branch assigns Nil
        // to it directly.
        if (!destination.Type.IsNillable || destination.Type.NillabilityModifier != source.Type.NillabilityModifier)
        {
          throw new CodeGenException($"Unable to access output structure property \"{rootPropertyName}\". Types nillability mismatch.");
        }

        // fork operation into nil and non-nil pass depending on current source state
        var nillableProcessingNode = new NillableProcessingNode(source, parent);
        // Nil branch: the destination simply receives Nil.
        nillableProcessingNode.NilBlock.AppendNode(new VariableAssignmentNode(LiteralConstData.Nil, destination, nillableProcessingNode.NilBlock));

        // Main branch: the source is re-read as its non-nil value, scoped to MainBlock.
        source = new NillableVariableGet(source, nillableProcessingNode.MainBlock);
        // A non-nillable result means the destination is first marked non-nil and then addressed
        // as its inner value, so the recursive call can assign a plain value; a still-nillable
        // result goes into the nillable destination as is.
        if (!FindNestedPropertyType(source.Type, fullPropertyName).IsNillable)
        {
          nillableProcessingNode.MainBlock.AppendNode(new NillableAssignNonNilNode(destination, nillableProcessingNode.MainBlock));
          destination = new NillableVariableGet(destination, nillableProcessingNode.MainBlock);
        }
        // The recursion now sees a non-nillable source and handles the same full property name.
        nillableProcessingNode.MainBlock.AppendNode(CreatePropertyReadAssignment(destination, source, fullPropertyName, nillableProcessingNode.MainBlock));
        return nillableProcessingNode;
      }

      // array assignment on non-singular types
      if (source.Type.IsBasicType && source.Type.IsArray && !IsArrayCheckingProperty(rootPropertyName))
      {
        // Only the destination's array-ness is checked here.
        if (!destination.Type.IsArray)
        {
          throw new CodeGenException($"Unable to access output structure property \"{rootPropertyName}\". Types array rank mismatch.");
        }

        // generate push array subscript - operations to process all array items
        var arrayProcessingNode = new ArrayProcessingNode(source, destination, parent);
        // Each iteration reads from source[i] into destination[i] with the root name in its item
        // spelling, so IsElementNil becomes IsNil per item.
        arrayProcessingNode.AppendNode(CreatePropertyReadAssignment(new ArraySubscriptExpression(destination, arrayProcessingNode.IndexerVariable, arrayProcessingNode),
                                                                    new ArraySubscriptExpression(source, arrayProcessingNode.IndexerVariable, arrayProcessingNode),
                                                                    Concat(ToArrayElementPropertyName(rootPropertyName), remainingProperties), arrayProcessingNode));
        return arrayProcessingNode;
      }

      {
        // try to evaluate getter into an expression to generate code with OperatorExpression, otherwise fallback to native C++ code genertation

        var propertyAccess = CreateStructurePropertyAccess(source, rootPropertyName, parent);
        // Operator expressions are tried first; a remaining chain recurses with the getter as
        // source, so "Center" plus a further name on a Segment2D reads that name from the Point2D
        // getter.
        if (propertyAccess != null)
        {
          if (remainingProperties != null)
          {
            return CreatePropertyReadAssignment(destination, propertyAccess, remainingProperties, parent);
          }

          return new VariableAssignmentNode(propertyAccess, destination, parent);
        }

        // Native items are the fallback, and only Region Area and Path Length and Segments have
        // one; the as-cast yields null for items of another kind.
        var item = GetPropertyAccessRepoItem(source.Type, rootPropertyName) as NativeFilterRepoItem;
        if (item != null)
        {
          // The item must be a valid, non-template converter with one input and one output, and
          // the source must be assignable to its input.
          if (item.IsTemplate || item.Inputs.Count != 1 || item.Outputs.Count != 1 || !item.IsValid)
          {
            throw new CodeGenException($"Native item \"{item.Name}\" is not valid for property access operation.");
          }

          if (!TypesConversion.VerifyTypeAssignment(item.Inputs[0].Type, source.Type))
          {
            throw new CodeGenException($"Invalid input type for property \"{rootPropertyName}\" access item \"{item.Name}\".");
          }

          // With a remaining chain, the native output lands in a local inside a NodesCollection
          // and the rest is read from that local. For example, "Segments.Count" on a Path converts
          // to a Segment2DArray local and then reads its Size.
          if (remainingProperties != null)
          {
            var sequence = new NodesCollection(parent);
            var propertyValue = new LocalVariable(item.Outputs[0].Type, null, sequence);

            // The local is consumed by the sequence that owns both the conversion and the
            // follow-up read.
            propertyValue.AddConsumer(sequence);
            sequence.AppendNode(new BasicConversionNode(source, propertyValue, item, sequence));
            sequence.AppendNode(CreatePropertyReadAssignment(destination, propertyValue, remainingProperties, sequence));

            return sequence;
          }

          // Without a remaining chain, the conversion writes the destination directly, so its
          // typedef must match the item output.
          if (!TypesConversion.AreTypesSameTypedefs(destination.Type, item.Outputs[0].Type))
          {
            throw new CodeGenException($"Invalid output type for property \"{rootPropertyName}\" access item \"{item.Name}\".");
          }

          return new BasicConversionNode(source, destination, item, parent);
        }
      }

      // Reached when the root property has neither an operator expression nor a native item.
      throw new CodeGenException($"Unable to generate C++ accessor for property \"{rootPropertyName}\" for output structure of type \"{source.Type}\".");
    }

    // accesses an arbitrary nested structure property by concatenating path of all property accessions into a final expression
    // may return null if property expression cannot be created using built-in operators and must be created with additional processing instructions
    public static Expression CreateNestedStructurePropertyAccess(Expression source, string fullPropertyName, StructureNode parent)
    {
      if (string.IsNullOrWhiteSpace(fullPropertyName))
      {
        throw new CodeGenException("Invalid property name.");
      }

      var splitName = SplitNestedPropertyName(fullPropertyName);
      var rootPropertyName = splitName.Item1;
      var remainingProperties = splitName.Item2;

      // Returns null as soon as any step lacks an operator expression, so a chain is either fully
      // inline or null; no native items are used here.
      var rootPropertyAccessor = CreateStructurePropertyAccess(source, rootPropertyName, parent);
      if (rootPropertyAccessor != null && remainingProperties != null)
      {
        rootPropertyAccessor = CreateNestedStructurePropertyAccess(rootPropertyAccessor, remainingProperties, parent);
      }

      return rootPropertyAccessor;
    }

    // generates an expression which accesses a property of a type directly - creates a specified accessor if possible
    public static Expression CreateStructurePropertyAccess(Expression source, string propertyName, StructureNode parent)
    {
      // Ranges are stripped first so ranged types resolve like their plain types.
      var sourceType = source.Type.GetNonRangedType();
      if (sourceType.IsGeneric || !sourceType.IsValid)
      {
        return null;
      }

      // On a nillable source only the nil test is an expression; other names return null, leaving
      // the unwrapping to CreatePropertyReadAssignment.
      if (sourceType.IsNillable)
      {
        if (propertyName == NilPropertyName || (sourceType.IsArray && propertyName == ArrayNilPropertyName))
        {
          return new IsNilPropertyExpression(source, parent, false);
        }

        return null;
      }

      // Count and IsArrayEmpty map to members Size and Empty; per-item names return null because
      // they need a loop.
      if (sourceType.IsArray)
      {
        switch (propertyName)
        {
          case ArrayLengthPropertyName:
            return new PropertyGetExpression(source, SizedPrimitiveSizePropertyName, PinDataType.IntegerType, parent);

          case ArrayEmptyPropertyName:
            return new PropertyGetExpression(source, "Empty", PinDataType.BoolType, parent);
        }

        return null;
      }

      if (!sourceType.IsPlaneCoreType)
      {
        return null; // can do nothing... expressions are only for builtin types
      }

      // handle generic structure type
      var type = sourceType.ToAmrType();
      if (type.GetRootType().Kind == Amr.TypeKind.StructType)
      {
        var structInfo = type.GetRootType().asStructType();
        var idx = structInfo.IndexOf(propertyName);

        if (idx >= 0)
        {
          var outType = structInfo.GetFieldType(idx);
          if (IsStructPropertyTypeReadable(outType))
          {
            return new PropertyGetExpression(source, propertyName, PinDataType.FromAmr(outType).GetNonRangedType(), parent);
          }
        }
      }
      else if (type.GetRootType().Kind == Amr.TypeKind.StringType)
      {
        switch (propertyName)
        {
          case StringLengthPropertyName:
            return new PropertyGetExpression(source, SizedPrimitiveSizePropertyName, PinDataType.IntegerType, parent);

          case StringEmptyPropertyName:
            return new PropertyGetExpression(source, "Empty", PinDataType.BoolType, parent);
        }
      }
      else if (type.GetRootType().Kind == Amr.TypeKind.BoolType)
      {
        switch (propertyName)
        {
          case BoolNotPropertyName:
            {
              // Not applied to an IsNil expression folds into a negated nil test instead of
              // wrapping it, so "IsNil.Not" stays a single expression.
              var nilProperty = source as IsNilPropertyExpression;
              if (nilProperty != null)
              {
                return IsNilPropertyExpression.Negate(nilProperty);
              }
              return new NegatePropertyExpression(source, parent);
            }
        }
      }

      // Mirrors the core-name table in GetStructureCorePropertyType except for the natively read
      // properties.
      switch (sourceType.GetCoreTypeName())
      {
        case "ByteBuffer":
          switch (propertyName)
          {
            case SizedPrimitiveSizePropertyName:
              return new PropertyGetExpression(source, SizedPrimitiveSizePropertyName, PinDataType.IntegerType, parent);

            case ByteBufferEmptyPropertyName:
              return new PropertyGetExpression(source, "Empty", PinDataType.BoolType, parent);
          }
          break;

        case "Path":
          switch (propertyName)
          {
            case SizedPrimitiveSizePropertyName:
              return new PropertyGetExpression(source, SizedPrimitiveSizePropertyName, PinDataType.IntegerType, parent);

            case PathEmptyPropertyName:
              return new PropertyGetExpression(source, "Empty", PinDataType.BoolType, parent);

            case PathPointsPropertyName:
              // Points is an implicit conversion of the whole Path to Point2DArray, not a member
              // read.
              return new ImplicitTypeConversion(source, new PinDataType("Point2DArray"));
          }
          break;

        case "Profile":
          switch (propertyName)
          {
            case SizedPrimitiveSizePropertyName:
              return new PropertyGetExpression(source, SizedPrimitiveSizePropertyName, PinDataType.IntegerType, parent);

            case ProfileEmptyPropertyName:
              return new PropertyGetExpression(source, "Empty", PinDataType.BoolType, parent);
          }
          break;

        case "Histogram":
          switch (propertyName)
          {
            case SizedPrimitiveSizePropertyName:
              return new PropertyGetExpression(source, SizedPrimitiveSizePropertyName, PinDataType.IntegerType, parent);
          }
          break;

        case "Matrix":
          switch (propertyName)
          {
            case MatrixEmptyPropertyName:
              return new PropertyGetExpression(source, "Empty", PinDataType.BoolType, parent);
          }
          break;

        case "Region":
          switch (propertyName)
          {
            case RegionEmptyPropertyName:
              return new PropertyGetExpression(source, "Empty", PinDataType.BoolType, parent);
          }
          break;

        case "Line2D":
          switch (propertyName)
          {
            case "Orientation":
              return new PropertyGetExpression(source, "Orientation", new PinDataType("Real"), parent);
          }
          break;

        case "Segment2D":
          switch (propertyName)
          {
            case StringLengthPropertyName:
              return new PropertyGetExpression(source, StringLengthPropertyName, new PinDataType("Real"), parent);
            case "Direction":
              return new PropertyGetExpression(source, "Direction", new PinDataType("Real"), parent);
            case "Center":
              return new PropertyGetExpression(source, "Center", new PinDataType("Point2D"), parent);
          }
          break;

        case "Stripe1D":
          switch (propertyName)
          {
            case "Center":
              return new PropertyGetExpression(source, "Center", new PinDataType("Point2D"), parent);
          }
          break;

        case "Vector2D":
          switch (propertyName)
          {
            case StringLengthPropertyName:
              return new PropertyGetExpression(source, StringLengthPropertyName, new PinDataType("Real"), parent);
            case "Direction":
              return new PropertyGetExpression(source, "Direction", new PinDataType("Real"), parent);
          }
          break;

        case "Vector3D":
          switch (propertyName)
          {
            case StringLengthPropertyName:
              return new PropertyGetExpression(source, StringLengthPropertyName, new PinDataType("Real"), parent);
          }
          break;

        case "Segment3D":
          switch (propertyName)
          {
            case StringLengthPropertyName:
              return new PropertyGetExpression(source, StringLengthPropertyName, new PinDataType("Real"), parent);
            case "Center":
              return new PropertyGetExpression(source, "Center", new PinDataType("Point3D"), parent);
          }
          break;
      }

      // Null also covers Region Area and Path Length and Segments, which GetPropertyAccessRepoItem
      // serves instead.
      return null;
    }

    // gets native filter item useful for accessing a property
    private static IRepoItem GetPropertyAccessRepoItem(PinDataType sourceType, string propertyName)
    {
      if (sourceType.IsGeneric || !sourceType.IsValid || !sourceType.IsPlaneCoreType)
      {
        return null;
      }

      // Switches on GetTypeName, whereas the type tables above switch on GetCoreTypeName.
      switch (sourceType.GetTypeName())
      {
        case "Region":
          switch (propertyName)
          {
            case "Area":
              return NativeFiltersRepository.Instance.FindItem("RegionArea");
          }
          break;

        case "Path":
          switch (propertyName)
          {
            case StringLengthPropertyName:
              return NativeFiltersRepository.Instance.FindItem("PathLength");

            case "Segments":
              return NativeFiltersRepository.Instance.FindItem("PathSegments");
          }
          break;
      }

      // Null here makes CreatePropertyReadAssignment fall through to its final exception.
      return null;
    }

    #endregion
  }
}
