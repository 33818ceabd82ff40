/*
 * Declares callback signatures for reading console log text, reporting program status changes,
 * loading a program by file name, and parameterless program control.
 */
namespace WelreVio
{
	public delegate void GetConsoleLog(out string text);

	public delegate void ProgramStatusChangesDelegate(ZENLEVIO.Common.ApplicationStatus status, string programFileName);

	public delegate void LoadProgram(string fileName);

	public delegate void ProgramControl();
}
