/*
 * Multi-step import wizard contract in which the dialog asks its owner, through events, to
 * validate each step or prepare the next, and the owner feeds data back through setters such as
 * DataSets, AvailableQuestions and Summary.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning.Windows
{
    /// <summary>
    /// Handlers receive a ValidationResult for the step being checked; the delegate itself returns
    /// nothing.
    /// </summary>
    public delegate void ValidateResult(ValidationResult result);
    public interface IZillinImportDialog : IDisposable
    {
        DialogResult ShowDialog(IWin32Window owner);
        event ValidateResult ValidateStep1_Paths;
        event ValidateResult ValidateStep2_Datasets;
        event ValidateResult ValidateStep4_QuestionSelector;
        event ValidateResult ValidateStep3_Directories;

        event Action InitStep3_Directories;
        event Action InitStep4_QuestionSelector;
        event Action InitSummary;
        event ValidateResult CanFinish;
        /// <summary>
        /// Takes two strings and returns one; with several handlers attached, raising the event
        /// yields only the last handler's return value.
        /// </summary>
        event Func<string, string, string> ValidateStep3_DirectorySelected;
        string JsonPath { get; set; }
        IEnumerable<string> DataSets { set; }
        IEnumerable<string> SelectedDataSets { get; }
        List<string> AvailableQuestions { set; }
        string Summary { set; }
        string ImagesPath { get; }
        string SelectedQuestion { get; set; }
        bool HasQuestionSelector { get; set; }
        bool UseExistingSettings { get; }
        List<DirectoryClassPair> Directories { get; set; }
        bool DataSetsReadonly { set; }
        bool SkipPassFailPage { get; set; }
        bool DisableQuestionPage { set; }
        void Close();
    }
}
