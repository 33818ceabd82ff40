using System;
using System.IO;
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
    }
}
