using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ZENLEVIO.Common.Languages;

namespace ZENLEVIO.Common
{
    /// <summary>
    /// Translates the texts of the user interface into the current language. English is built in
    /// and has no translations; other languages are loaded from tr_[symbol].tbf files. A text with
    /// no translation in the current language stays as it is.
    /// </summary>
    /// <remarks>
    /// A .tbf file is UTF-8 text: the first line is the language's name, each further line holds
    /// "source TAB translation" or "context TAB source TAB translation", with \n, \t and \\ escaped.
    /// </remarks>
    public static class Translator
    {
        private static readonly object sync = new object();
        private static readonly List<Lang> languages = new List<Lang> { new Lang("english", "en") };
        private static readonly List<ITranslatableControl> controls = new List<ITranslatableControl>();
        private static Lang current = languages[0];

        public static IEnumerable<Lang> LoadedLanguages
        {
            get { lock (sync) return languages.ToList(); }
        }

        public static string Tr(string text, params object[] args)
        {
            string result = Lookup(text);
            return args == null || args.Length == 0 ? result : string.Format(result, args);
        }

        public static string TrContext(string text, string context)
        {
            string result;
            return current.Texts.TryGetValue(context + "\u0004" + text, out result) ? result : Lookup(text);
        }

        private static string Lookup(string text)
        {
            string result;
            return text != null && current.Texts.TryGetValue(text, out result) ? result : text;
        }

        public static void LoadLanguage(string tbfFile)
        {
            string symbol = Path.GetFileNameWithoutExtension(tbfFile);
            if (symbol.StartsWith("tr_", StringComparison.OrdinalIgnoreCase))
                symbol = symbol.Substring(3);
            string[] lines = File.ReadAllLines(tbfFile);
            if (lines.Length == 0)
                return;
            var lang = new Lang(lines[0].Trim(), symbol);
            foreach (string line in lines.Skip(1))
            {
                string[] parts = line.Split('\t').Select(Unescape).ToArray();
                if (parts.Length == 2)
                    lang.Texts[parts[0]] = parts[1];
                else if (parts.Length == 3)
                    lang.Texts[parts[0] + "\u0004" + parts[1]] = parts[2];
            }
            lock (sync)
            {
                languages.RemoveAll(l => l.Symbol == symbol);
                languages.Add(lang);
            }
        }

        private static string Unescape(string s)
        {
            return s.Replace("\\\\", "\u0001").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\u0001", "\\");
        }

        public static bool HasLanguageSymbol(string symbol)
        {
            return FindBySymbol(symbol) != null;
        }

        public static string GetSymbolByName(string languageName)
        {
            lock (sync)
                return languages.FirstOrDefault(l => l.LanguageName == languageName)?.Symbol;
        }

        /// <summary>
        /// The loaded language that matches the system's user interface culture, else "en".
        /// </summary>
        public static string FindSystemDefaultLanguage()
        {
            CultureInfo culture = CultureInfo.InstalledUICulture;
            return FindBySymbol(culture.Name.Replace('-', '_'))?.Symbol
                ?? FindBySymbol(culture.TwoLetterISOLanguageName)?.Symbol
                ?? "en";
        }

        /// <summary>
        /// Switches to the language with the given symbol (an unknown symbol changes nothing) and
        /// retranslates every registered control.
        /// </summary>
        public static void SetLanguageBySymbol(string symbol)
        {
            Lang lang = FindBySymbol(symbol);
            if (lang == null || lang == current)
                return;
            current = lang;
            List<ITranslatableControl> registered;
            lock (sync)
            {
                controls.RemoveAll(c => c.IsTranslatableControlDisposed());
                registered = controls.ToList();
            }
            foreach (ITranslatableControl control in registered)
                control.Retranslate();
        }

        public static void SetCurrentThreadUICulture()
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(current.Symbol.Replace('_', '-'));
            }
            catch (CultureNotFoundException)
            {
            }
        }

        /// <summary>
        /// Translates the control now and again at every change of language, until it is disposed.
        /// </summary>
        public static void RegisterTranslation(ITranslatableControl control)
        {
            lock (sync)
            {
                controls.RemoveAll(c => c.IsTranslatableControlDisposed());
                controls.Add(control);
            }
            control.Retranslate();
        }

        private static Lang FindBySymbol(string symbol)
        {
            lock (sync)
                return languages.FirstOrDefault(l => string.Equals(l.Symbol, symbol, StringComparison.OrdinalIgnoreCase));
        }
    }
}
