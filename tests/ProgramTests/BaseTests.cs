using System;
using System.IO;
using System.Linq;
using TallaRo;
using Xunit;
using ZENLEVIO.Common;

namespace ProgramTests
{
    public class BaseTests
    {
        private class Translatable : ITranslatableControl
        {
            public string Text;
            public void Retranslate() => Text = Translator.Tr("Cancel");
            public bool IsTranslatableControlDisposed() => false;
        }

        [Fact]
        public void TranslatorUsesTheLoadedLanguageAndKeepsUnknownTexts()
        {
            string file = Path.Combine(Path.GetTempPath(), "tr_xx.tbf");
            File.WriteAllLines(file, new[] { "testish", "Cancel\tAbbrechen", "Value {0}\tWert {0}", "Button\tOK\tJa" });
            var control = new Translatable();
            Translator.RegisterTranslation(control);
            Assert.Equal("Cancel", control.Text);
            Translator.LoadLanguage(file);
            Assert.Equal("xx", Translator.GetSymbolByName("testish"));
            try
            {
                Translator.SetLanguageBySymbol("xx");
                Assert.Equal("Abbrechen", control.Text);
                Assert.Equal("Wert 5", Translator.Tr("Value {0}", 5));
                Assert.Equal("Ja", Translator.TrContext("OK", "Button"));
                Assert.Equal("No such text {0}", Translator.Tr("No such text {0}"));
            }
            finally
            {
                Translator.SetLanguageBySymbol("en");
            }
            Assert.Equal("Cancel", control.Text);
        }

        [Fact]
        public void LogRaisesItemsAtOrAboveItsLevelAndKeepsRecentErrors()
        {
            var log = Log.Instance;
            LogItem received = null;
            EventHandler<LogItemEventArgs> handler = (s, e) => received = e.LogItem;
            log.ItemAdded += handler;
            try
            {
                DateTime start = DateTime.Now;
                log.SetLevel(LogLevel.Warning);
                Assert.False(log.WriteMessage(LogLevel.Info, "quiet"));
                Assert.Null(received);
                Log.Error("broken {0}", 7);
                Assert.Equal(LogLevel.Error, received.Level);
                Assert.Equal("broken 7", received.Message);
                Assert.Contains("broken 7", log.GetRecentErrors(start));
                Assert.Equal("", log.GetRecentErrors(DateTime.Now.AddMinutes(1)));
            }
            finally
            {
                log.ItemAdded -= handler;
                log.SetLevel(LogLevel.Trace);
            }
        }

        [Fact]
        public void NoLicenceIsFoundAndTheReasonIsGiven()
        {
            var result = new CLILicenser.VerificationResult();
            Assert.Null(CLILicenser.FindApplicableLicense(CLILicenser.ProductType.Executor, null, ref result));
            Assert.Equal(LicenseCode.MissingKey, result.errorCode);
            Assert.NotEmpty(CLILicenser.LicenseCodeToString(result.errorCode));
        }
    
        [Fact]
        public void SearchBoxSearchesTrimmedTextAndCancelsOnBlank()
        {
            using (var box = new ZENLEVIO.Controls.SearchBox())
            {
                string found = null;
                int cancels = 0;
                box.Search += (s, e) => found = e.SearchText;
                box.SearchCancel += (s, e) => cancels++;
                box.EditorText = "  part ";
                box.DoSearch();
                Assert.Equal("part", found);
                Assert.True(box.IsSearchActive);
                box.EditorText = "   ";
                box.DoSearch();
                Assert.False(box.IsSearchActive);
                Assert.Equal(1, cancels);
            }
        }
    
        [Fact]
        public void RemoteMessagesReadBackAsWritten()
        {
            var time = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            byte[] message = ZENLEVIO.Common.Source.Serializer.Serialize(new System.Collections.Generic.List<object>
            {
                35, "dir", new System.Collections.Generic.List<string> { "a", null }, new ZENLEVIO.Common.Source.MyFileInfo("f.txt", 3, time), new byte[] { 7, 8, 9 }
            });
            var reader = new ZENLEVIO.Common.Source.Deserializer(message, 0);
            Assert.Equal(35, reader.ReadInt32());
            Assert.Equal("dir", reader.ReadString());
            Assert.Equal(new[] { "a", null }, reader.ReadStringArray());
            var file = reader.ReadFileInfo();
            Assert.Equal(("f.txt", 3L, time), (file.Name, file.Size, file.LastWriteTime));
            Assert.Equal(new byte[] { 7, 8, 9 }, reader.ReadRawData());
            Assert.Throws<EndOfStreamException>(() => reader.ReadInt32());
        }

        [Fact]
        public void CyclicValueSelectorStepsThroughItsValues()
        {
            var selector = new ZENLEVIO.Controls.CyclicValueSelector<int>();
            int changes = 0;
            selector.Add("one", null, 1);
            selector.Add("two", null, 2);
            selector.ValueChanged += () => changes++;
            selector.PerformClick();
            Assert.Equal((2, "two"), (selector.Value, selector.Text));
            selector.PerformClick();
            Assert.Equal(1, selector.Value);
            selector.SetIndex(1);
            Assert.Equal(2, changes);
        }
    
        [Fact]
        public void ProjectFileGivesItsCodeFilesUserFiltersAndStartMacro()
        {
            string dir = Path.Combine(Path.GetTempPath(), "avproj-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Main.avcode"), "");
            string project = Path.Combine(dir, "P.avproj");
            File.WriteAllText(project, "<TallaRoProject Version=\"5.4\" StartUpProgramName=\"Start\"><Files>" +
                "<Lib Path=\"lib.avlib\"/><Program Path=\"Main.avcode\"/><UserFilters Path64=\"uf64.dll\"/></Files></TallaRoProject>");
            string startUp = "Main";
            CommonUtils.ExtractProjectPaths(project, out var hmi, out var preview, out var version, out var userFilters, out var libraries, ref startUp);
            Assert.Equal(("5.4", "Start", 1), (version, startUp, userFilters.Count));
            Assert.Equal(Path.Combine(dir, "uf64.dll"), userFilters[0].Path64);
            Assert.Equal("", userFilters[0].Path32);
            Assert.Null(hmi);
            Assert.Equal(2, libraries["Files"].asList().Count);
        }
    
        [Fact]
        public void PathsTurnRelativeToAFolderAndBack()
        {
            string root = Path.Combine(Path.GetTempPath(), "model");
            string image = Path.Combine(Path.GetTempPath(), "images", "a b.png");
            string relative = PathUtility.ToRelative(image, root);
            Assert.Equal(Path.Combine("..", "images", "a b.png"), relative);
            Assert.Equal(image, PathUtility.ToAbsolute(relative, root));
        }
    
        [Fact]
        public void TemplatesSplitIntoPartsAndFillTheirFields()
        {
            var templates = WelreVio.TemplateManager.LoadFromString("<!-- PART Row -->\n<td>{{Name}}</td><td>{{Score}}</td>\n<!-- PART End -->\n</table>");
            Assert.Equal("<td>model</td><td>0.9</td>", templates.Render("Row", new { Name = "model", Score = 0.9 }));
            Assert.Equal("</table>", templates["End"].Render());
            Assert.Throws<Exception>(() => WelreVio.TemplateManager.LoadFromString("text before any part"));
        }

        [Fact]
        public void NaturalSortPutsNumbersInNumericOrder()
        {
            var names = new System.Collections.Generic.List<string> { "img10", "img2", "img1" };
            names.Sort(new WelreVio.NaturalSortComparer());
            Assert.Equal(new[] { "img1", "img2", "img10" }, names);
        }

        [Fact]
        public void ConsoleShowsLogEntriesUntilTheLogIsCleared()
        {
            using (var console = new ZENLEVIO.Controls.Console())
            {
                Log.Instance.WriteMessage(LogLevel.Warning, "disk almost full");
                Assert.Contains("warning: disk almost full", console.GetLogText());
                Log.Instance.Clear();
                Assert.Equal("", console.GetLogText());
            }
        }
    
        [Fact]
        public void MessageBoxAnswersWithTheButtonPressedAndHandsBackTheInput()
        {
            var parameters = new ZENLEVIO.Forms.MessageBoxParameters
            {
                Header = "Enter new threshold value", InputText = "0.5", Buttons = System.Windows.Forms.MessageBoxButtons.OKCancel
            };
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var dialog = System.Windows.Forms.Application.OpenForms[System.Windows.Forms.Application.OpenForms.Count - 1];
                var input = FindAll<System.Windows.Forms.TextBox>(dialog).FirstOrDefault(t => t.Text == "0.5");
                if (input == null)
                    return; // the box is not shown yet
                timer.Stop();
                input.Text = "0.75";
                ((System.Windows.Forms.Button)dialog.AcceptButton).PerformClick();
            };
            timer.Start();
            Assert.Equal(System.Windows.Forms.DialogResult.OK, ZENLEVIO.Forms.MessageBox.ShowCustom(parameters));
            Assert.Equal("0.75", parameters.InputText);
        }

        public class Shade
        {
            [ZENLEVIO.Controls.AmrType("Pixel")]
            public System.Drawing.Color Tint { get; set; } = System.Drawing.Color.FromArgb(255, 10, 20, 30);
        }

        /// <summary>A colour given the Pixel type shows as a structure row whose edit reaches the object.</summary>
        [Fact]
        public void SerializingGridEditsAColorAsAPixel()
        {
            var shade = new Shade();
            var grid = new ZENLEVIO.Controls.SerializingPropertiesControl { DataSource = shade };
            var tint = grid.Properties.OfType<ZENLEVIO.Controls.PropertyType.Structure>().Single();
            ((ZENLEVIO.Controls.PropertyType.RValue)tint.Children.First()).SetValueFromText("40");
            Assert.Equal(System.Drawing.Color.FromArgb(255, 40, 20, 30), shade.Tint);
        }

        [Fact]
        public void ReduceColorDarkensBrightColorsDownToBlack()
        {
            var reduce = typeof(ZENLEVIO.Controls.SearchBox).Assembly.GetType("ZENLEVIO.Controls.Utilities").GetMethod("ReduceColor");
            Assert.Equal(System.Drawing.Color.FromArgb(150, 100, 50), reduce.Invoke(null, new object[] { System.Drawing.Color.FromArgb(200, 150, 100), 100 }));
            Assert.Equal(System.Drawing.Color.FromArgb(175, 175, 0), reduce.Invoke(null, new object[] { System.Drawing.Color.FromArgb(255, 255, 30), 100 }));
        }

        private static System.Collections.Generic.IEnumerable<T> FindAll<T>(System.Windows.Forms.Control control)
        {
            foreach (System.Windows.Forms.Control child in control.Controls)
            {
                if (child is T found)
                    yield return found;
                foreach (T inner in FindAll<T>(child))
                    yield return inner;
            }
        }
    }
}
