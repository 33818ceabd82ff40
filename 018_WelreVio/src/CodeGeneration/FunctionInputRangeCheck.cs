/*
 * Builds and emits a check that throws atl::DomainError when a numeric function argument lies
 * outside the range declared by its data type. Callers use CanDoRangeCheck as the gate before
 * building the node. The constructor then registers the node as a consumer of the argument. Emit
 * formats an error message naming the argument and the macrofilter, and passes it to the static
 * EmitRangeCheck, which builds the C++ condition from the type's finite bounds.
 */
using System;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Range check of a function input (macrofilter output port).
    /// </summary>
    internal class FunctionInputRangeCheck : CodeNode
    {
        private PinDataType inputType;
        private FunctionArgument argument;


        /// <summary>
        /// Creates node for function argument range check.
        /// </summary>
        /// <remarks>inputType is here as a copy from <see cref="FunctionArgument"/> to be
        /// checked prior to calling of this constructor with <see cref="CanDoRangeCheck"/>.</remarks>
        public FunctionInputRangeCheck(PinDataType inputType, FunctionArgument argument, CodeNode parent)
            : base(parent)
        {
            if (inputType == null || argument == null)
            {
                throw new ArgumentException();
            }

            this.inputType = inputType;
            this.argument = argument;
            // Registering as a consumer marks the argument as referenced, so its definition is not
            // suppressed.
            argument.AddConsumer(this);
        }


        /// <summary>
        /// Returns true when range check can be done with argument of given data type
        /// (type must support ranged values).
        /// </summary>
        public static bool CanDoRangeCheck(PinDataType type)
        {
            // Generic types are rejected with an exception rather than answered false, so callers
            // must pass a resolved type.
            if (type == null || type.IsGeneric)
            {
                throw new ArgumentException("Invalid type for range check.");
            }

            if (!type.IsRanged || type.IsArray)
            {
                return false;
            }

            string coreType = type.GetCoreTypeName();
            // Only these four scalar core types get bound literals in EmitRangeCheck, so any other
            // ranged type gets no check.
            if (coreType != "Integer" && coreType != "Real" && coreType != "Long" && coreType != "Double")
            {
                return false;
            }

            // A range open at both ends can never fail. For example, Integer with no start and no
            // end gives false, while Integer from 0 to infinity gives true.
            if (type.IsRangeStartInfinity() && type.IsRangeEndInfinity())
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Emits input value range check.
        /// </summary>
        /// <param name="inputName">Name of input parameter in generated code.</param>
        /// <param name="inputType">Data type of input parameter.</param>
        /// <param name="errorMessage">Error message to throw.</param>
        public static void EmitRangeCheck(CodeBuilder code, string inputName, PinDataType inputType, string errorMessage)
        {
            // A null bound means that side is unbounded and adds no comparison.
            Expression rangeFrom = null;
            Expression rangeTo = null;

            if (inputType.GetCoreTypeName() == "Integer")
            {
                if (!inputType.IsRangeStartInfinity())
                {
                    rangeFrom = new LiteralConstData(new Amr.Int(inputType.GetRangeStartAsInteger()));
                }
                if (!inputType.IsRangeEndInfinity())
                {
                    rangeTo = new LiteralConstData(new Amr.Int(inputType.GetRangeEndAsInteger()));
                }
            }
            else if (inputType.GetCoreTypeName() == "Real")
            {
                if (!inputType.IsRangeStartInfinity())
                {
                    rangeFrom = new LiteralConstData(new Amr.Float(inputType.GetRangeStartAsFloat()));
                }
                if (!inputType.IsRangeEndInfinity())
                {
                    rangeTo = new LiteralConstData(new Amr.Float(inputType.GetRangeEndAsFloat()));
                }
            }
            else if (inputType.GetCoreTypeName() == "Long")
            {
                if (!inputType.IsRangeStartInfinity())
                {
                    rangeFrom = new LiteralConstData(new Amr.Long(inputType.GetRangeStartAsLong()));
                }
                if (!inputType.IsRangeEndInfinity())
                {
                    rangeTo = new LiteralConstData(new Amr.Long(inputType.GetRangeEndAsLong()));
                }
            }
            else if (inputType.GetCoreTypeName() == "Double")
            {
                if (!inputType.IsRangeStartInfinity())
                {
                    rangeFrom = new LiteralConstData(new Amr.Double(inputType.GetRangeStartAsDouble()));
                }
                if (!inputType.IsRangeEndInfinity())
                {
                    rangeTo = new LiteralConstData(new Amr.Double(inputType.GetRangeEndAsDouble()));
                }
            }

            // Reached when both ends are infinite or the core type is none of the four handled
            // above, in which case nothing at all is emitted.
            if (rangeFrom == null && rangeTo == null)
            {
                return; // No range to check.
            }

            // Get content of potentially nillable type:
            string valueName;
            // For a nillable type the comparisons apply to the wrapped value, read through Get().
            if (inputType.IsNillable)
            {
                valueName = string.Format("{0}.Get()", inputName);
            }
            else
            {
                valueName = inputName;
            }

            // Create condition for invalid range check:
            string lowerRangeCheck = null;
            if (rangeFrom != null)
            {
                lowerRangeCheck = string.Format("{0} < {1}", valueName, rangeFrom.EmitExpression());
            }
            string upperRangeCheck = null;
            if (rangeTo != null)
            {
                upperRangeCheck = string.Format("{0} > {1}", valueName, rangeTo.EmitExpression());
            }
            string rangeCheck;
            // Example: input "x" of Integer type with range 0 to 10 yields "x < 0 || x > 10". With
            // only a start of 0 it yields just "x < 0".
            if (lowerRangeCheck != null && upperRangeCheck != null)
            {
                rangeCheck = string.Format("{0} || {1}", lowerRangeCheck, upperRangeCheck);
            }
            else
            {
                rangeCheck = lowerRangeCheck ?? upperRangeCheck;
            }

            // Finalize condition for nillable data:
            string condition;
            if (inputType.IsNillable)
            {
                // The nil test comes first so that, through the short-circuit of &&, Get() is
                // evaluated only for a value that is present. A nil argument passes the check.
                condition = string.Format("{0} != {1} && ({2})", inputName, LiteralConstData.Nil.EmitExpression(), rangeCheck);
            }
            else
            {
                condition = rangeCheck;
            }

            // Emit range check:
            code.AppendCodeLine(CodeClass.Structuring, "if ({0})", condition);
            // The throw statement is indented one level as the single statement governed by the
            // if.
            code.AddIndent();
            code.AppendCodeLine(CodeClass.Normal, "throw atl::DomainError(\"{0}\");", errorMessage);
            code.RemoveIndent();
            code.AppendStructuringPause();
        }


        /// <summary>
        /// <see cref="CodeNode.Emit"/>
        /// </summary>
        public override void Emit(CodeBuilder code)
        {
            // The debug comment is optional and does not change the emitted check.
            if (Settings.EmitDebugComments)
            {
                code.AppendCommentLines(
                    string.Format("Check range of input \"{0}\" with data type \"{1}\".",
                        argument.Name, inputType.GetFullTypeExpression()));
            }

            // The C# literal \\\" becomes \" in the message text, which is an escaped quote once
            // placed inside the emitted C++ string literal in EmitRangeCheck.
            string errorMessage = string.Format(
                "Argument \\\"{0}\\\" of function \\\"{1}\\\" is out of the range of valid values.",
                argument.Name, GetFunctionScope().Macro.Name);

            EmitRangeCheck(code, argument.Name, inputType, errorMessage);
        }
    }
}
