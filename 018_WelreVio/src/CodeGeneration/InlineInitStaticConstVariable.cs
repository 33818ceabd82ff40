/*
 * Defines a static constant whose value is written inside its own C++ definition as a brace
 * initializer, so no init function is needed and EmitVariableInit emits nothing. CanInitInline
 * decides up front whether data qualifies, and the constructor refuses complex registers.
 */
using System;
using System.Text;
using Amr;

namespace WelreVio.CodeGeneration
{
    // Variable_Object kind handling for literal const types.
    internal class InlineInitStaticConstVariable : LocalStaticConstVariable
    {
        public InlineInitStaticConstVariable(Amr.Data data, string name, GlobalVariableKind kind, bool isPublic, ConstsContainer parentStruct, StructureNode parentScope) :
            base(data, name, kind, isPublic, parentStruct, parentScope)
        {
            if (kind == GlobalVariableKind.ComplexRegister)
            {
                throw new InvalidOperationException("Unable to create inline initialization for complex register variable.");
            }
        }

        /// <summary>
        /// Lists become a comma-separated item list, with nillable items given an explicit type
        /// through EmitStrictTypeLiteralConst; e.g. [1, 2, 3] gives 1, 2, 3, which EmitDefinition
        /// places as { 1, 2, 3 }. Other data becomes a single literal, and an empty list gives an
        /// empty initializer.
        /// </summary>
        private string EmitInitialization()
        {
            if (Data.TypeKind == Amr.TypeKind.List)
            {
                Amr.List listData = Data.asList();
                StringBuilder expr = new StringBuilder();
                for (int i = 0; i < listData.Count; ++i)
                {
                    if (i > 0)
                    {
                        expr.Append(", ");
                    }
                    expr.Append(ConstGenerator.EmitStrictTypeLiteralConst(listData[i]));
                }
                return expr.ToString();
            }
            else
            {
                return ConstGenerator.EmitLiteralConst(Data);
            }
        }

        public static bool CanInitInline(Amr.Data data)
        {
            if (data.TypeKind == Amr.TypeKind.List)
            {
                // A list qualifies only if its item type is literal-emittable and it has at most
                // 30 items; longer lists are rejected here.
                return ConstGenerator.CanEmitLiteralConstFor(data.Type.GetRootType().asListType().ItemsType) && !(data.asList().Count > 30);
            }
            return ConstGenerator.CanEmitLiteralConstFor(data.Type);
        }

        // GlobalVariableBase implementation

        public override void EmitDefinition(CodeBuilder code)
        {
            // Public variables are emitted without static or const; private ones are static, and
            // also const only for GlobalConst. The doubled braces in the format produce literal
            // braces.
            if (IsPublic)
            {
                code.AppendCodeLine(CodeClass.Normal, "{0} {1} {{ {2} }};", GetCppTypeName(), Name, EmitInitialization());
                return;
            }

            if (Kind == GlobalVariableKind.GlobalConst)
            {
                code.AppendCodeLine(CodeClass.Normal, "static const {0} {1} {{ {2} }};", GetCppTypeName(), Name, EmitInitialization());
                return;
            }

            code.AppendCodeLine(CodeClass.Normal, "static {0} {1} {{ {2} }};", GetCppTypeName(), Name, EmitInitialization());
        }

        public override bool RequiresInitFunction
        {
            get
            {
                return false;
            }
        }

        public override void EmitVariableInit(CodeBuilder code, NameScope nameScope)
        {
            // Initialized inline
        }
    }
}
