using System;
using System.IO;
using TallaRo.MRI;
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
        public void CompilerDetectionFindsNoToolsHere()
        {
            Assert.True(CompilerSettings.Default.IsEmpty);
        }
    }
}
