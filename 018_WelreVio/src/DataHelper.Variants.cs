/*
 * Decides which data types may drive a fork and which labels a variant step may use. The
 * IsForkDataTypeValid overloads narrow step by step. The macrofilter overload adds the nil-variant
 * rule and then defers to the type overload. The type overload accepts Conditional and Optional
 * roots outright and otherwise checks a list of kinds. GetDefaultVariants supplies the starting
 * labels for a given fork type.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using Amr;
using ZENLEVIO.Common;
using String = Amr.String;
using Color = System.Drawing.Color;
using Type = Amr.Type;

namespace WelreVio
{
    public static partial class DataHelper
    {
        public static bool IsValidVariantLabel(string label)
        {
            // A null label counts as valid. Any other label is valid when it can be stored as an
            // Identifier literal without throwing.
            if(label == null)
                return true;
            try
            {
                return WriteIdentifierToRValue(label) != null;
            }
            catch
            {
                return false;
            }
        }

        public static bool IsForkLabellable(PinDataType dataType)
        {
            if(dataType == null)
                return false;
            Type t = dataType.ToAmrType().GetRootType();
            // Unlike IsForkDataTypeValid(PinDataType), a wrapped type is judged here by its item
            // type, so an Optional of Real is rejected.
            if(t.Kind == TypeKind.Conditional) t = t.asConditionalType().ItemType.GetRootType();
            else if(t.Kind == TypeKind.Optional) t = t.asOptionalType().ItemType.GetRootType();
            return IsForkDataTypeValid(t.Kind);
        }

		public static bool IsForkDataTypeValid(PinDataType dataType, WelreVio.Program.Macrofilter macro)
		{
			if (dataType == null || !dataType.IsValid || dataType.IsGeneric)
				return false;

			// in a variant step with a nil variant the fork type must be conditional or optional
			Type type = dataType.ToAmrType().GetRootType();
			if (macro.Structure == WelreVio.Program.MacroStructure.VariantStep)
				if (macro.Variants.Any(v => v.Label.IsNil) && type.Kind != TypeKind.Conditional && type.Kind != TypeKind.Optional)
					return false;

			return IsForkDataTypeValid(dataType);
		}

		public static bool IsForkDataTypeValid(PinDataType dataType)
        {
            if(dataType == null || !dataType.IsValid || dataType.IsGeneric)
                return false;

            Type type = dataType.ToAmrType().GetRootType();
            if(type.Kind == TypeKind.Conditional || type.Kind == TypeKind.Optional)
                return true;
            return IsForkDataTypeValid(type.Kind);
        }

        public static bool IsForkDataTypeValid(TypeKind typeKind)
        {
            // Real is not in the list, so a fork on a plain Real value is refused.
            return typeKind == TypeKind.Bool || typeKind == TypeKind.Integer || typeKind == TypeKind.Long || typeKind == TypeKind.Enum ||
                   typeKind == TypeKind.String;
        }

        public static bool IsForkValid(Program.IForkablePort port)
        {
            return IsForkDataTypeValid(port.DataType);
        }

        public static Program.VariantLabel[] GetDefaultVariants(PinDataType forkType)
        {
            if (forkType.GetBasicTypeName() == "Bool")
            {
                // Nillable Bool forks get true, false and nil labels. Other nillable types get nil
                // and Default. Non-nillable types drop the nil label.
                if (forkType.IsNillable)
                    return new[] { new Program.VariantLabel(new Bool(true), forkType), new Program.VariantLabel(new Bool(false), forkType), Program.VariantLabel.Nil };
                else return new[] { new Program.VariantLabel(new Bool(true), forkType), new Program.VariantLabel(new Bool(false), forkType) };
            }
            else
            {
                if (forkType.IsNillable)
                    return new[] { Program.VariantLabel.Nil, Program.VariantLabel.Default };
                else return new[] { Program.VariantLabel.Default };
            }
        }
    }
}
