/*
 * Question kinds with explicit values spaced by ten, from TrueFalse (10) to Number (70); None is
 * 0.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Importers.Zillin
{
    internal enum ZillinQuestionType
    {
        None = 0,
        TrueFalse = 10,
        Alternative = 20,
        MultiSelect = 30,
        Open = 40,
        StatusPassFail = 50,
        SetTrainTest = 60,
        Number = 70,
    }
}
