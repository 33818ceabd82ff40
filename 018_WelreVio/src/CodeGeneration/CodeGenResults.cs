/*
 * Holds code generation output. Each FileItem pairs a file name with its bytes, and CodeGenResults
 * gathers those files together with the program, header and function names. Setters are internal,
 * so only code in this assembly fills them.
 */
using System.Collections.Generic;

namespace WelreVio.CodeGeneration {
	public class FileItem {
		public string Name;
		public byte[] Content;
		public FileItem(string name, string content) {
			Name = name;
			// Text is stored as UTF-8 with the encoding preamble first. For "abc", Content is the
			// preamble bytes followed by 3 text bytes.
			byte[] preamble = System.Text.Encoding.UTF8.GetPreamble();
			int textByteCount = System.Text.Encoding.UTF8.GetByteCount(content);
			Content = new byte[preamble.Length + textByteCount];
			preamble.CopyTo(Content, 0);
			System.Text.Encoding.UTF8.GetBytes(content, 0, content.Length, Content, preamble.Length);
		}

		public FileItem(string name, byte[] content) {
			Name = name;
			// The array is kept by reference, so later changes to the caller's array show in
			// Content.
			Content = content;
		}
	}

	public sealed class CodeGenResults {
		public IList<FileItem> Files { get; internal set; }
		public bool UsingDiagnosticOutputs { get; internal set; }

		public string ProgramName { get; internal set; }
		public string MainHeaderName { get; internal set; }
		public string InitFunctionName { get; internal set; }
		public string StartupHeaderName { get; internal set; }
		public string StartupFunctionName { get; internal set; }
	}
}
