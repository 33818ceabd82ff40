using System;
using System.IO;
using System.Linq;
using System.Text;
using TallaRo.MRI;
using WelreVio;
using WelreVio.CodeGeneration;
using WelreVio.Program;
using WelreVio.Repository;
using TallaRo.MRI.Generator;
using Xunit;

namespace ProgramTests
{
    public class ProgramModelTests
    {
        /// <summary>
        /// mri's executor on the engine stand-in (bin/libExecutor.so, bin/libWin32.so), found through the variable its installer sets.
        /// </summary>
        private static string PrepareEngine()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Program.sln")))
                dir = dir.Parent;
            var bin = Path.Combine(dir.FullName, "bin");
            // Mono looks for native libraries next to mri.dll, which the test runner may have shadow-copied.
            var mriDir = Path.GetDirectoryName(typeof(Executor).Assembly.Location);
            foreach (var file in new[] { "libExecutor.so", "libWin32.so" })
                if (!File.Exists(Path.Combine(mriDir, file)))
                    File.Copy(Path.Combine(bin, file), Path.Combine(mriDir, file));
            Environment.SetEnvironmentVariable("AVS_RUNTIME_PATH5_4", bin);
            var program = Path.Combine(Path.GetTempPath(), "mri_" + Guid.NewGuid().ToString("N") + ".avcode");
            File.WriteAllText(program, "macrofilter Main\niterations 3\nDelay 1\nmacrofilter Broken\niterations 2\nFail\n");
            return program;
        }

        [Fact]
        public void MriExecutorLoadsAProgramAndRunsItsIterationsAndReportsAFailingOne()
        {
            var program = PrepareEngine();
            try
            {
                Assert.Equal(ProgramLoadResult.Ok, Executor.Load(program));
                int unit = Executor.InitMacro("Main");
                int iterations = 0;
                // Called through reflection: Mono then looks for the engine next to mri.dll, as it does for mri's own calls.
                var hasMoreIterations = typeof(Executor).GetMethod(nameof(Executor.HasMoreIterations));
                do { Executor.Execute(unit); iterations++; } while ((bool)hasMoreIterations.Invoke(null, new object[] { unit }));
                Assert.Equal(3, iterations);

                int broken = Executor.InitMacro("Broken");
                Assert.Throws<ApplicationException>(() => Executor.Execute(broken));
            }
            finally
            {
                Executor.Unload();
                File.Delete(program);
            }
        }

        [Fact]
        public void LibraryGeneratorReportsThatNoCompilerToolsAreFound()
        {
            Assert.True(CompilerSettings.Default.IsEmpty);
            var program = Amr.Type.Env.NewData("Program").asStruct();
            var settings = LibraryGenerationSettings.DefaultSettings;
            settings.DllPath = Path.Combine(Path.GetTempPath(), "mri_lib", "Doubler.dll");
            settings.Compiler = CompilerSettings.Default;
            var generator = new LibraryGenerator();
            Assert.Equal(LibraryGenerator.BuildProcessResult.Failed, generator.Generate(program, settings, Path.GetTempPath()));
            Assert.Contains("Couldn't locate Microsoft Visual Studio compiler tools.", generator.Errors);
        }

        /// <summary>
        /// Main with two formula blocks "outB = inA * 2", the first one's output connected to the second one's input;
        /// the first one's input is left unset.
        /// </summary>
        private static MacrofilterVariantSection BuildDoublers()
        {
            var types = Amr.Type.Env;  // the type library made before its first value (see the report on the Amr stand-in)
            var program = new ProgramModel(null);
            var section = program.Main.Variants[0].SectionProcessing;
            var doubler = new ExpressionRepoItem();
            doubler.AddInput("inA", new PinDataType("Integer"), false, null);
            doubler.AddOutput("outB", new PinDataType("Integer"), "inA * 2", null, true);
            var first = section.AddInstanceAt(doubler, null, -1, false, PortVisibilityLevel.Any);
            var second = section.AddInstanceAt(doubler, null, -1, false, PortVisibilityLevel.Any);
            program.ConnectPorts(first.FindOutput("outB"), second.FindInput("inA"));
            return section;
        }

        [Fact]
        public void GetIssuesNamesTheUnsetInput()
        {
            var issues = BuildDoublers().ParentProgram.GetIssues(ProgramProblemLevelCollection.All).ToList();
            Assert.Contains(issues, i => i.ProblemDescription.Contains("inA") && i.ProblemDescription.Contains("not been defined"));
        }

        [Fact]
        public void AFormulaBlockAddedWithAutoconnectReadsTheEarlierBlocksOutput()
        {
            var section = BuildDoublers();
            section.RemoveInstance(section.Instances[1]);
            var added = section.AddInstanceAt(section.Instances[0].FilterType, null, -1, true, PortVisibilityLevel.Any);
            Assert.Same(section.Instances[0], ((FilterInstanceOutput)added.FindInput("inA").Connection.SourcePort).ParentFilter);
        }

        [Fact]
        public void AFormulaReadingAnUnknownNameIsReported()
        {
            var section = BuildDoublers();
            var doubler = (ExpressionRepoItem)section.Instances[1].FilterType;
            doubler.Outputs[0].Formula = "inA * inX";
            var issues = section.ParentProgram.GetIssues(ProgramProblemLevelCollection.All).ToList();
            Assert.Contains(issues, i => i.ProblemDescription.Contains("Unknown identifier \"inX\""));
        }

        [Fact]
        public void CodeGeneratorWritesTheFormulaIntoMain()
        {
            var results = CodeGenerator.Generate(BuildDoublers().ParentProgram, new CodeGenSettings { ProgramName = "Doubler", OutputPath = Path.GetTempPath() });
            var cpp = Encoding.UTF8.GetString(results.Files.Single(f => f.Name == "Doubler.cpp").Content);
            Assert.Contains("void Main( void )", cpp);
            Assert.Contains("= 0 * 2;", cpp);
        }

        [Fact]
        public void CodeGeneratorWritesACharacterOutsideTheBasicPlaneAsOneUniversalName()
        {
            var section = BuildDoublers();
            var echo = new ExpressionRepoItem();
            echo.AddInput("inText", new PinDataType("String"), false, null);
            echo.AddOutput("outText", new PinDataType("String"), "inText", null, true);
            section.AddInstanceAt(echo, null, -1, false, PortVisibilityLevel.Any).FindInput("inText").DefaultData = new Amr.String("a\U0001F600");
            var results = CodeGenerator.Generate(section.ParentProgram, new CodeGenSettings { ProgramName = "Echo", EnableExpressionsOptimization = false, OutputPath = Path.GetTempPath() });
            var code = string.Concat(results.Files.Select(f => Encoding.UTF8.GetString(f.Content)));
            Assert.Contains("u\"a\\U0001f600\"", code);
        }

        [Fact]
        public void AQueuePopBlockWaitsItsDeclaredDefaultTime()
        {
            var section = BuildDoublers();
            var queue = new QueuePort(section.ParentModule, "Numbers", new PinDataType("Integer"), null, 10);
            section.ParentProgram.AddExternal(queue);
            var pop = section.AddInstanceAt(new QueuePop_TimeoutRepoItem(queue), null, -1, false, PortVisibilityLevel.Any);
            Assert.Equal(new Amr.Int(500), pop.FindInput("inTimeout").DefaultData);
        }

        [Fact]
        public void CodeGeneratorDeclaresAUserStructAndReadsItsMemberThroughTheAccessor()
        {
            var program = BuildDoublers().ParentProgram;
            var boxSize = new Amr.StructType();
            boxSize.AddField("Width", Amr.Type.Env.GetType("Integer"));
            boxSize.AddField("Height", Amr.Type.Env.GetType("Integer"));
            UserTypeRepository.Add(new ModuleUserType("BoxSize", Amr.Type.WriteTypeToData(boxSize), null));
            try
            {
                var area = new ExpressionRepoItem();
                area.AddInput("inBox", new PinDataType("BoxSize"), false, null);
                area.AddOutput("outArea", new PinDataType("Integer"), "inBox.Width * inBox.Height", null, true);
                program.Main.Variants[0].SectionProcessing.AddInstanceAt(area, null, -1, false, PortVisibilityLevel.Any);
                var results = CodeGenerator.Generate(program, new CodeGenSettings { ProgramName = "Area", EnableExpressionsOptimization = false, OutputPath = Path.GetTempPath() });
                var code = string.Concat(results.Files.Select(f => Encoding.UTF8.GetString(f.Content)));
                Assert.Contains("struct BoxSize", code);
                Assert.Contains(".Width()", code);
                Assert.DoesNotContain("atl::NIL", code);
            }
            finally
            {
                UserTypeRepository.RemoveUserTypes();
            }
        }

        [Fact]
        public void CodeGeneratorRefusesAUserTypeThatNoModuleDefines()
        {
            var program = BuildDoublers().ParentProgram;
            var marker = new Amr.StructType();
            marker.AddField("Width", Amr.Type.Env.GetType("Integer"));
            UserTypeRepository.Add(new LibraryUserType("Marker", Amr.Type.WriteTypeToData(marker), "MarkerFilters.dll"));
            try
            {
                var width = new ExpressionRepoItem();
                width.AddInput("inMarker", new PinDataType("Marker"), false, null);
                width.AddOutput("outWidth", new PinDataType("Integer"), "inMarker.Width", null, true);
                program.Main.Variants[0].SectionProcessing.AddInstanceAt(width, null, -1, false, PortVisibilityLevel.Any);
                var error = Assert.ThrowsAny<Exception>(() => CodeGenerator.Generate(program, new CodeGenSettings { ProgramName = "Marker", EnableExpressionsOptimization = false, OutputPath = Path.GetTempPath() }));
                Assert.Contains("unknown user type \"Marker\"", error.Message);
            }
            finally
            {
                UserTypeRepository.RemoveUserTypes();
            }
        }

        [Fact]
        public void AValueExportedToAnAvdataFileLoadsBackWithItsType()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(RuntimeTests).TypeHandle); // loads the engine
            var type = Amr.Type.Env.GetType("Circle2D");
            var circle = type.NewData().asStruct();
            circle["Radius"] = new Amr.Float(2.5f);
            string file = Path.GetTempFileName();
            try
            {
                Assert.True(DataHelper.ExportToAvdataFile(file, circle, type, 1));
                Assert.Equal(DataHelper.CreateAvdataFile(circle), File.ReadAllBytes(file));
                Assert.True(DataHelper.TryGetTypeFromFile(file, out var read));
                Assert.Equal(type, read);
                Assert.Equal(circle, DataHelper.LoadFromFile(file, read));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>The filters of a program: its own macrofilters.</summary>
        private class MacrofiltersRepository : IRepository
        {
            public ProgramModel Program;
            public System.Collections.Generic.IEnumerable<IRepoItem> Items => Program?.AllMacrofilters ?? Enumerable.Empty<IRepoItem>();
            public IRepoItem FindItem(string name) => Program?.FindMacrofilter(name);
        }

        [Fact]
        public void AMacrofilterPastedWhereAnotherHasItsNameGetsAnUnusedPlaceholderName()
        {
            ProgramModel WithMacrofilters(params string[] names)
            {
                var repository = new MacrofiltersRepository();
                var program = repository.Program = new ProgramModel(repository);
                foreach (var name in names)
                    program.AddMacrofilter(new TempMacrofilter(name, program.MainModule, MacroStructure.Task, MacroAccess.Public));
                return program;
            }
            var source = WithMacrofilters("Check");
            var section = source.Main.Variants[0].SectionProcessing;
            section.AddInstanceAt(source.FindMacrofilter("Check"), null, -1, false, PortVisibilityLevel.Any);
            var target = WithMacrofilters("Check", "Check001");
            var main = target.Main.Variants[0].SectionProcessing;
            var pasted = CopyHelper.InsertCopiedFiltersFromBuffer(CopyHelper.CopyFiltersToBuffer(section.Instances), main, 0);
            Assert.Equal("Check002", pasted.Single().FilterType.Name);
        }

        [Fact]
        public void CopiedInstancesPasteBackWithTheirConnection()
        {
            var section = BuildDoublers();
            var copied = WindowsCopyHelper.CopyFilters(section.Instances);
            var pasted = WindowsCopyHelper.InsertCopiedFilters(copied, section, section.Instances.Count);
            Assert.Equal(2, pasted.Count);
            Assert.Same(pasted[0], pasted[1].FindInput("inA").Connection.SourcePort is FilterInstanceOutput output ? output.ParentFilter : null);
        }
    }
}
