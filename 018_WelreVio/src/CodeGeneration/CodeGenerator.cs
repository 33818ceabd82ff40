using System;
using System.IO;
using WelreVio.Repository;
using WelreVio.Program;

using System.Collections.Generic;
using System.Linq;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Main code generator interface.
    /// </summary>
    public static class CodeGenerator
    {
        /// <summary>
        /// Generates code from a <see cref="ProgramModel"/>.
        /// </summary>
        /// <param name="programModel">Program model source (should not be modified by the generator).</param>
        /// <param name="settings">Code generation settings (should not be modified by the generator).</param>
        /// <returns>Code generator outputs.</returns>
        public static CodeGenResults Generate(ProgramModel programModel, CodeGenSettings settings)
        {
            // ProgramName is required because it seeds the model hashes and becomes the program
            // name in the results; an empty string is rejected just like null.
            if (programModel == null || settings == null || string.IsNullOrEmpty(settings.ProgramName))
                throw new ArgumentException("Invalid code generator arguments.");

            // create program model copy
            programModel.GenerateHashes(settings.ProgramName);
            // The generator works only on this deep copy, so later preprocessing and the added
            // user-types module never change the caller's model. Hashes are generated on the
            // source before copying, so the copy carries them too.
            var processedModel = programModel.CreateModelDeepCopy();

            // preprocess the program model
            var preprocessor = new CodeGenPreprocessor(settings);
            preprocessor.ProcessProgramModel(processedModel);

            // temporary code generator model mirroring the program model hierarcy, that carries processed program information
            // essentially this is an abstact representation of the structure in the output program
            RootNode model = new RootNode(settings);

            // add models from the processed program model - main module first, then others
            if (!processedModel.MainModule.ExcludeFromGeneratedCode)
            {
                // The main module is added first, flagged as main, so it is in place before any
                // other module is registered.
                model.AddModule(processedModel.MainModule, true);
            }
            
            foreach (ProgramModule module in processedModel.Modules)
            {
                if (!module.ExcludeFromGeneratedCode)
                {
                    // An encrypted module is rejected only when it is included in generation; an
                    // excluded encrypted module is skipped without error.
                    if (module.IsEncrypted)
                        throw new CodeGenException(string.Format("Unable to generate code from encrypted module \"{0}\".", module.Name));
                    model.AddModule(module, false);
                }
            }

            #region Model processing

            // verify program arguments

            if (model.Modules.Count == 0)
                throw new CodeGenException("No modules included in code generation.");
            // This can fail even when other modules exist, when the main module itself is excluded
            // from generated code.
            if (model.MainModule == null)
                throw new CodeGenException("No main module selected for code generation.");

            // process global parameters and public functions
            model.ProcessGlobalParameters();
            model.GenerateAllPublicFunctions();

            // process user-defined types (generate structs); a user type the program uses must be
            // one of them, also when there are none
            UserTypes userTypes = new UserTypes();
            userTypes.ValidateProgramTypes(processedModel);
            if (Repository.UserTypeRepository.HasModuleUserTypes())
            {
                // The repository reporting user types does not guarantee this collection has any,
                // so nothing is generated when it is empty.
                if (!userTypes.IsEmpty)
                {
                    // UserTypes can change the pull of included modules
                    // - if there is exactly one module - no changes in the module pull
                    // - if there is more than one module, create new module for program types and inherit it into all existing modules

                    if (model.Modules.Count == 1)
                    {
                        // With a single module the types go straight into it and the module set
                        // stays unchanged.
                        model.Modules[0].AddAndProcessUserTypes(userTypes);
                    }
                    else
                    {
                        IEnumerable<string> existingModuleNames = model.Modules.Select(module => module.Module.Name);
                        string moduleName = "UserTypes";
                        // The name "UserTypes" may already be taken by a user module, so a unique
                        // identifier is derived to avoid a clash of module and file names.
                        if (existingModuleNames.Contains(moduleName))
                            moduleName = DataHelper.MakeUniqueIdentifier(moduleName, name => existingModuleNames.Contains(name));
                        ProgramModule userTypesModule = new ProgramModule(processedModel, moduleName, null);
                        // The new module is registered in the processed copy as well, so the copy
                        // and the node tree agree on the module set.
                        processedModel.AddModule(userTypesModule);
                        ModuleNode moduleAnalyser = model.AddModule(userTypesModule, false);
                        moduleAnalyser.AddAndProcessUserTypes(userTypes);

                        // Every other module gets a public dependency on the types module, so each
                        // one sees the shared struct definitions.
                        foreach (ModuleNode other in model.Modules)
                        {
                            if (other != moduleAnalyser)
                                other.AddDependantModule(moduleAnalyser, ModuleNode.ModuleDependencyFlags.Public);
                        }
                    }
                }
            }

            // process code model with regard to the filters, their metatypes and parameter values etc
            model.ProcessNames();

            // convert instances to code - create logic blocks
            IList<FileItem> files = model.Emit();

            #endregion

            #region Verify code generator results

            // verify output
            var invalidChars = Path.GetInvalidFileNameChars();
            // Each pair of files is compared once, i < j, which is quadratic in the file count.
            // Names are compared ignoring case, because "A.h" and "a.h" would overwrite each other
            // on a case-insensitive file system.
            for (int i = 0; i < files.Count; i++)
            {
                if (files[i].Name.IndexOfAny(invalidChars) > -1)
                {
                    throw new CodeGenException(string.Format("Invalid output file name. File \"{0}\" contains invalid characters in its name.",
                        files[i].Name));
                }
                for (int j = i + 1; j < files.Count; j++)
                {
                    if (String.Equals(files[i].Name, files[j].Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        throw new CodeGenException(string.Format("Output files name collision. File with name \"{0}\" is present more than once in code generation output.",
                            files[i].Name));
                    }
                }
            }

            #endregion

            #region Generate generator result structure

            var results = new CodeGenResults();

            results.Files = files;
            results.UsingDiagnosticOutputs = settings.GenerateDiagnosticInstances;
            results.ProgramName = settings.ProgramName;
            results.MainHeaderName = model.MainModule.FileName + ".h";
            results.InitFunctionName = model.FullNamespacePrefix + "Init";

            var startupFunction = processedModel.StartMacrofilter; // startup function
            if (startupFunction != null) // if exists
            {
                // A startup function is exported only when it is public, has flat logic structure,
                // and has no inputs and no outputs. Otherwise it is treated as if it did not
                // exist.
                if (startupFunction.Access != MacroAccess.Public ||
                    MacroStructure.Task != startupFunction.Structure ||
                    startupFunction.Inputs.Count > 0 ||
                    startupFunction.Outputs.Count > 0)
                {
                    startupFunction = null; // not generated - invalid function signature
                }
            }
            ModuleNode startupModule = null;
            if (startupFunction != null)   // gather output only if such function is generated
                startupModule = model.FindModule(startupFunction.ParentModule);
            // Both header and function name stay null when there is no valid startup function or
            // its module was not generated.
            if (startupModule != null && startupFunction != null)
            {
                results.StartupHeaderName = startupModule.FileName + ".h";
                results.StartupFunctionName = model.FullNamespacePrefix + startupFunction.Name;
            }
            else
            {
                results.StartupHeaderName = null;
                results.StartupFunctionName = null;
            }

            #endregion

            return results;
        }
        /// <summary>
        /// Verifies the code generation info from the native filter definition.
        /// </summary>
        /// <param name="nativeItem">The native filter definition.</param>
        /// <exception cref="CodeGenException">If verification fails.</exception>
        public static void VerifyFilterCodeGenInfo(NativeFilterRepoItem nativeItem)
        {
            // Filters with no code-generation info, or only whitespace, need no verification.
            if (string.IsNullOrWhiteSpace(nativeItem.CodeGenInfo))
                return;
            try
            {
                if (FunctionSignature.IsSpecialCodeGenInfo(nativeItem.CodeGenInfo))
                {
                    CodeGenPreprocessor.VerifyFilterSubstitution(nativeItem);
                }
                else
                {
                    FunctionSignature.ParseCodeGenInfo(nativeItem.CodeGenInfo).VerifyWith(nativeItem);
                }
            }
            catch (Exception e)
            {
                // Any failure is rewrapped with the filter name so the message identifies which
                // filter failed; the original is kept as the inner exception.
                throw new CodeGenException(string.Format("Filter \"{0}\": {1}", nativeItem.Name, e.Message), e);
            }
        }
    }
}
