using System.Collections.Generic;

namespace ZENLEVIO.Common.Languages
{
    /// <summary>
    /// One loaded language: its name, its symbol (such as "en" or "zh_CN") and its translations,
    /// keyed by the source text, or by context and source text.
    /// </summary>
    public class Lang
    {
        public string LanguageName { get; }
        public string Symbol { get; }
        internal Dictionary<string, string> Texts { get; } = new Dictionary<string, string>();

        public Lang(string languageName, string symbol)
        {
            LanguageName = languageName;
            Symbol = symbol;
        }
    }
}
