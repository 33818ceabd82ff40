/*
 * Static Init and Log hooks whose empty bodies produce no output.
 */
namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal class Logger
    {
        public static void Init()
        {
        }
        public static void Log(string text)
        {
        }
    }
}
