/*
 * Checks whether a string is a simple identifier made of letters, digits and underscores that does
 * not start with a digit, and otherwise rewrites it into such a form.
 */
using System;

namespace WelreVio.CodeGeneration {
	internal static class NameProcessor {
		public static bool IsValidIdentifier(string text) {
			if (System.String.IsNullOrEmpty(text)) {
				return false;
			}

			char firstChar = text[0];
			if (!System.Char.IsLetter(firstChar) && firstChar != '_') {
				return false;
			}

			for (int i = 1; i < text.Length; ++i) {
				char c = text[i];
				if (!System.Char.IsLetterOrDigit(c) && c != '_') {
					return false;
				}
			}

			return true;
		}

		public static string EscapeIdentifier(string name) {
			if (System.String.IsNullOrEmpty(name)) {
				return name;
			}

			if (IsValidIdentifier(name)) {
				// The name is valid already
				return name;
			}

			// Trims the name, replaces each non-letter-or-digit with '_', then prefixes '_' to a
			// leading digit. For example, " 2nd-item" becomes "_2nd_item".
			char[] c = name.Trim().ToCharArray();
			for (int i = 0; i < c.Length; ++i) {
				if (!System.Char.IsLetterOrDigit(c[i])) {
					c[i] = '_';
				}
			}

			name = new System.String(c);
			if (name.Length > 0 && System.Char.IsDigit(name, 0)) {
				name = '_' + name;
			}

			return name;
		}
	}
}
