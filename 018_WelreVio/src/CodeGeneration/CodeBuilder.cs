/*
 * Accumulates generated source text in a StringBuilder, prefixing each line with one tab per
 * indent level and inserting blank lines automatically between groups of lines. Each line-emitting
 * call passes a CodeClass, and AppendIndent compares it with the class of the previous line to
 * decide whether a blank line goes in between. AddIndent, RemoveIndent, AppendStructuringPause and
 * AppendCommentLines change that remembered class, so braces and comments attach to their
 * neighbours without extra spacing. The namespace helpers wrap content in nested blocks, and
 * GetSource returns the accumulated text.
 */
using System;
using System.Text;

namespace WelreVio.CodeGeneration {
	internal class CodeBuilder {
		private int indentLevel;
		/// <summary>
		/// Class of the most recent line, which AppendIndent compares with the next line's class to
		/// decide whether a blank separator line is needed.
		/// </summary>
		private CodeClass lastClass;
		System.Text.StringBuilder output;

		public int Length {
			get {return output.Length; }
		}

		public CodeBuilder() {
			this.output = new System.Text.StringBuilder();
		}

		public int AddIndent() {
			++indentLevel;
			// The first line after an opening brace never gets a blank line above it.
			lastClass = CodeClass.NoSpacing;
			return indentLevel;
		}

		public int RemoveIndent() {
			// Extra calls leave the level at zero rather than making it negative.
			if (indentLevel > 0)
				--indentLevel;
			// A following Structuring line, such as a closing brace, attaches directly, while a
			// Normal line after it gets a blank line.
			lastClass = CodeClass.Structuring;
			return indentLevel;
		}

		public CodeBuilder AppendIndent(CodeClass codeClass) {
			// Automatically emit one blank line if lastClass and codeClass are different
			if (lastClass != codeClass) {
				// A NoSpacing class on either side suppresses the blank line. The blank line that
				// is written still carries the current indent tabs before its newline.
				if (lastClass != CodeClass.NoSpacing && codeClass != CodeClass.NoSpacing) {
					for (int i = 0; i < indentLevel; ++i)
						output.Append('\t');
					AppendLine();
				}
				lastClass = codeClass;
			}

			for (int i = 0; i < indentLevel; ++i)
				output.Append('\t');
			return this;
		}


		public CodeBuilder Append(string text) {
			output.Append(text);
			return this;
		}

		public CodeBuilder Append(char c) {
			output.Append(c);
			return this;
		}

		public CodeBuilder Append(string format, object arg0)
		{
			output.AppendFormat(format, arg0);
			return this;
		}

		public CodeBuilder Append(string format, object arg0, object arg1)
		{
			output.AppendFormat(format, arg0, arg1);
			return this;
		}

		public CodeBuilder Append(string format, object arg0, object arg1, object arg2)
		{
			output.AppendFormat(format, arg0, arg1, arg2);
			return this;
		}

		public CodeBuilder Append(string format, params object[] args)
		{
			output.AppendFormat(format, args);
			return this;
		}

		public CodeBuilder AppendLine() {
			output.AppendLine();
			return this;
		}

		public CodeBuilder AppendLine(string text) {
			output.Append(text);
			AppendLine();
			return this;
		}

		public CodeBuilder AppendLine(string format, object arg0)
		{
			output.AppendFormat(format, arg0);
			AppendLine();
			return this;
		}

		public CodeBuilder AppendLine(string format, object arg0, object arg1)
		{
			output.AppendFormat(format, arg0, arg1);
			AppendLine();
			return this;
		}

		public CodeBuilder AppendLine(string format, object arg0, object arg1, object arg2)
		{
			output.AppendFormat(format, arg0, arg1, arg2);
			AppendLine();
			return this;
		}

		public CodeBuilder AppendLine(string format, params object[] args)
		{
			output.AppendFormat(format, args);
			AppendLine();
			return this;
		}

		public CodeBuilder AppendStructuringPause()
		{
			if (lastClass != CodeClass.NoSpacing) {
				// Makes the next non-NoSpacing line get a blank line even if it has the same class
				// as the line before the pause. Directly after an indent, comment or empty line
				// this has no effect.
				lastClass = CodeClass.StructuringPause;
			}
			return this;
		}

		public CodeBuilder AppendEmptyLine()
		{
			// NoSpacing suppresses the automatic separator and resets the remembered class, so the
			// line after this one gets none either.
			AppendIndent(CodeClass.NoSpacing);
			AppendLine();
			return this;
		}

		public CodeBuilder AppendCodeLine(CodeClass codeClass, string text) {
			AppendIndent(codeClass);
			output.Append(text);
			AppendLine();
			return this;
		}

		public CodeBuilder AppendCodeLine(CodeClass codeClass, string format, object arg0) {
			AppendIndent(codeClass);
			output.AppendFormat(format, arg0);
			AppendLine();
			return this;
		}

		public CodeBuilder AppendCodeLine(CodeClass codeClass, string format, object arg0, object arg1) {
			AppendIndent(codeClass);
			output.AppendFormat(format, arg0, arg1);
			AppendLine();
			return this;
		}

		public CodeBuilder AppendCodeLine(CodeClass codeClass, string format, object arg0, object arg1, object arg2) {
			AppendIndent(codeClass);
			output.AppendFormat(format, arg0, arg1, arg2);
			AppendLine();
			return this;
		}

		public CodeBuilder AppendCodeLine(CodeClass codeClass, string format, params object[] args) {
			AppendIndent(codeClass);
			output.AppendFormat(format, args);
			AppendLine();
			return this;
		}

		public CodeBuilder AppendCommentLines(string text)
		{
			string [] lines = text.Split('\n');
			foreach (string line in lines) {
				this.AppendCodeLine(CodeClass.Normal, "// {0}", line.TrimEnd());
			}
			// Lets the code that follows the comment attach to it without a blank line.
			lastClass = CodeClass.NoSpacing;
			return this;
		}

		public CodeBuilder AppendCodeBlock(string code) {
			// Trailing whitespace is dropped, CRLF becomes LF and a lone CR becomes a space. For
			// example, "a\r\nb  \r\n" yields the lines "a" and "b", each indented at the current
			// level.
			code = code.TrimEnd(new char[] {' ', '\t', '\n', '\r'}).Replace("\r\n", "\n").Replace('\r', ' ');
			string [] lines = code.Split('\n');
			foreach (string line in lines) {
				this.AppendIndent(CodeClass.Normal);
				output.Append(line.TrimEnd());
				AppendLine();
			}
			return this;
		}

		public void AppendNamespaceStart(string [] namespaceNames) {
			if (namespaceNames == null || namespaceNames.Length == 0) {
				return;
			}

			// Opens one nested block per name, so {"A","B"} gives namespace A, then namespace B
			// one level deeper.
			for (int i = 0; i < namespaceNames.Length; ++i) {
				AppendCodeLine(CodeClass.Structuring, "namespace {0}", namespaceNames[i]);
				AppendCodeLine(CodeClass.Structuring, "{");
				AddIndent();
			}
			AppendEmptyLine();
		}

		public void AppendNamespaceEnd(string [] namespaceNames) {
			if (namespaceNames == null || namespaceNames.Length == 0) {
				return;
			}

			AppendEmptyLine();
			AppendEmptyLine();
			for (int i = namespaceNames.Length-1; i >= 0; --i) {
				RemoveIndent();
				// Closes blocks innermost first. The doubled brace is the format escape for a
				// literal '}'.
				AppendCodeLine(CodeClass.Structuring, "}} // namespace {0}", namespaceNames[i]);
			}
		}

		public string GetSource() {
			return output.ToString();
		}
	}
}
