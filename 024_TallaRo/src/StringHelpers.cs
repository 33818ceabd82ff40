using System.Text;

namespace TallaRo
{
    public static class StringHelpers
    {
        /// <summary>
        /// Rozbija tekst na kilka linijek, łamiąc linijkę na pierwszym białym znaku po przekroczeniu maxLength znaków.
        /// </summary>
        /// <param name="text">Tekst, który ma zostać pozawijany</param>
        /// <param name="maxLength">Liczba znaków, po której linijka zostaje złamana</param>
        /// <returns>Tekst podzielony na kolejne linie</returns>
        public static string ReduceLinesWidth(string text, int maxLength)
        {
            // Capacity is only a sizing hint; the output can grow past it.
            StringBuilder builder = new StringBuilder(text.Length * 2);
            int lineWidth = 0;

            for (int i = 0; i < text.Length; i++)
            {
                char t = text[i];

                // An existing line feed restarts the count, so text that is already short is not
                // broken again.
                if (t == '\n')
                {
                    lineWidth = 0;
                }

                // A line is broken only on a whitespace character after more than maxLength
                // characters, so a word is never split; the whitespace itself is replaced by the
                // new line. With maxLength 3, "abcd ef" becomes "abcd" and "ef" on two lines.
                if (char.IsWhiteSpace(t) && lineWidth > maxLength)
                {
                    builder.Append(System.Environment.NewLine);
                    lineWidth = 0;
                }
                else
                {
                    builder.Append(t);
                }
                lineWidth++;
            }

            return builder.ToString();
        }
    }
}
