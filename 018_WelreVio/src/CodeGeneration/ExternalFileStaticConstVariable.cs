/*
 * Defines a generated global variable whose value is loaded at run time from a file through
 * avs::ReadDataFromFile rather than written as a literal. The constructor registers the needed
 * headers. Because RequiresInitFunction is true, the value is filled in by EmitVariableInit, which
 * reads straight into the variable for constants and parameters, or into a temporary that is then
 * moved into a complex register.
 */
namespace WelreVio.CodeGeneration
{
    // Variable_Object kind handling for variables initialized from external file.
    internal class ExternalFileStaticConstVariable : GlobalVariableBase
    {
        private string filePath;

        public ExternalFileStaticConstVariable(string path, PinDataType type, string name, GlobalVariableKind kind, bool isPublic, ConstsContainer parentStruct, StructureNode parentScope) :
            base(type, name, kind, isPublic, parentStruct, parentScope)
        {
            filePath = path;
            // The serialization header goes to the module scope, while <utility>, needed for the
            // std::move emitted for complex registers, goes to the container's parent.
            parentStruct.Parent.GetModuleScope().AddIncludeHeder("\"Serialization/Serialization.h\"", false);
            if (kind == GlobalVariableKind.ComplexRegister)
            {
                parentStruct.Parent.AddIncludeHeder("<utility>", false);
            }
        }

        private void EmitFileRead(string variableName, CodeBuilder code)
        {
            // The path and type name are emitted as u"..." literals through
            // ConstGenerator.EmitString, so quotes and backslashes in them are escaped.
            code.AppendCodeLine(CodeClass.Normal, "avs::ReadDataFromFile( {0}, {1}, {2} );",
                ConstGenerator.EmitString(filePath), ConstGenerator.EmitString(Type.GetTypeName()), variableName);
        }

        // GlobalVariableBase implementation

        public override bool RequiresInitFunction
        {
            get
            {
                return true;
            }
        }

        public override void EmitVariableInit(CodeBuilder code, NameScope nameScope)
        {
            if (Kind == GlobalVariableKind.GlobalConst || Kind == GlobalVariableKind.GlobalParameter)
            {
                EmitFileRead(Name, code);
                return;
            }

            if (Kind == GlobalVariableKind.ComplexRegister)
            {
                // Complex reg initialization
                string tmpName = string.Format("tmp_{0}{1}", char.ToLower(Name[0]), Name.Substring(1));
                // The name is reshaped into a local name, e.g. Offset gives tmp_offset, made
                // unique in nameScope, and then reserved so later generated names cannot reuse it.
                // Name must be non-empty for Name[0] to work.
                tmpName = nameScope.GenerateUniqueName(tmpName, false);
                nameScope.ReserveName(tmpName);

                code.AppendCodeLine(CodeClass.Normal, "{0} {1};", TypesTranslator.GetCppTypeName(Type), tmpName);
                EmitFileRead(tmpName, code);
                code.AppendCodeLine(CodeClass.Normal, "{0}.SetValue(std::move({1}));", Name, tmpName);
                return;
            }

            // Any other kind has no file-based initialization, so generation stops here.
            throw new CodeGenException(string.Format("Unable to generate external file initialization for variable \"{0}\" of kind \"{1}\".", Name, Kind));
        }
    }
}
