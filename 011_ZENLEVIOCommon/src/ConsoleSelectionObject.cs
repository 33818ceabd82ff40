namespace ZENLEVIO.Common
{
    public enum SelectionType
    {
        Select
    }

    /// <summary>
    /// The program item a log entry points at, so the console can lead the user to it.
    /// </summary>
    public class ConsoleSelectionObject
    {
        public object Object { get; }
        public SelectionType SelectionType { get; }
        public bool IsErrorMessage { get; }
        public bool EditModeAvailable { get; }

        public ConsoleSelectionObject(object obj, SelectionType selectionType = default, bool isErrorMessage = false, bool editModeAvailable = true)
        {
            Object = obj;
            SelectionType = selectionType;
            IsErrorMessage = isErrorMessage;
            EditModeAvailable = editModeAvailable;
        }
    }
}
