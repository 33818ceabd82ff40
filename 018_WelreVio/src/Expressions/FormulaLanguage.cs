using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using WelreVio.CodeGeneration;
using ZENLEVIO.Common;

namespace WelreVio.Expressions
{
    /// <summary>
    /// The formula language in its plainest form: arithmetic, comparisons and logic over variables,
    /// numbers, strings and function calls, written as in C++ except for the words and, or, not, xor
    /// and the operator &lt;&gt;. A variable is an identifier not followed by "(" nor preceded by ".".
    /// </summary>
    internal static class FormulaText
    {
        internal enum TokenKind { Identifier, Number, String, Operator }

        internal struct Token
        {
            public TokenKind Kind;
            public string Text;
            public int Position;
            public bool IsVariable;
        }

        static readonly string[] operators = { "<>", "<=", ">=", "==", "!=", "&&", "||", "::", "+", "-", "*", "/", "%", "<", ">", "!", "(", ")", "[", "]", ",", ".", "?", ":", "=" };
        static readonly Dictionary<string, string> words = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
        {
            { "and", "&&" }, { "or", "||" }, { "not", "!" }, { "xor", "!=" }, { "true", "true" }, { "false", "false" },
        };

        internal static List<Token> Tokenize(string formula)
        {
            var tokens = new List<Token>();
            int i = 0;
            while (i < formula.Length)
            {
                char c = formula[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                int start = i;
                if (char.IsLetter(c) || c == '_')
                {
                    while (i < formula.Length && (char.IsLetterOrDigit(formula[i]) || formula[i] == '_')) i++;
                    tokens.Add(new Token { Kind = TokenKind.Identifier, Text = formula.Substring(start, i - start), Position = start });
                }
                else if (char.IsDigit(c))
                {
                    while (i < formula.Length && (char.IsLetterOrDigit(formula[i]) || formula[i] == '.')) i++;
                    tokens.Add(new Token { Kind = TokenKind.Number, Text = formula.Substring(start, i - start), Position = start });
                }
                else if (c == '"' || c == '\'')
                {
                    i++;
                    while (i < formula.Length && formula[i] != c) i += formula[i] == '\\' ? 2 : 1;
                    if (i >= formula.Length)
                        throw new FormatException(Translator.Tr("Unterminated text at position {0}.", start + 1));
                    i++;
                    tokens.Add(new Token { Kind = TokenKind.String, Text = formula.Substring(start, i - start), Position = start });
                }
                else
                {
                    string op = operators.FirstOrDefault(o => string.CompareOrdinal(formula, i, o, 0, o.Length) == 0);
                    if (op == null)
                        throw new FormatException(Translator.Tr("Unexpected character '{0}' at position {1}.", c, start + 1));
                    i += op.Length;
                    tokens.Add(new Token { Kind = TokenKind.Operator, Text = op, Position = start });
                }
            }
            for (int k = 0; k < tokens.Count; k++)
            {
                var t = tokens[k];
                t.IsVariable = t.Kind == TokenKind.Identifier && !words.ContainsKey(t.Text)
                    && !(k > 0 && (tokens[k - 1].Text == "." || tokens[k - 1].Text == "::"))
                    && !(k + 1 < tokens.Count && (tokens[k + 1].Text == "(" || tokens[k + 1].Text == "::"));
                tokens[k] = t;
            }
            return tokens;
        }

        /// <summary>The variables a formula reads, in order of first use; none when it cannot be read.</summary>
        internal static IEnumerable<string> Variables(string formula)
        {
            try
            {
                return Tokenize(formula ?? string.Empty).Where(t => t.IsVariable).Select(t => t.Text).Distinct().ToList();
            }
            catch (FormatException)
            {
                return Enumerable.Empty<string>();
            }
        }

        /// <summary>The formula as a C++ expression, each variable replaced by what the mapping gives and
        /// each member read through its accessor, as in "a.Width()".</summary>
        internal static string ToCpp(string formula, Func<string, string> variable)
        {
            var sb = new StringBuilder();
            var tokens = Tokenize(formula);
            for (int k = 0; k < tokens.Count; k++)
            {
                var t = tokens[k];
                string text = t.IsVariable ? variable(t.Text)
                    : t.Kind == TokenKind.Identifier && k > 0 && tokens[k - 1].Text == "." && !(k + 1 < tokens.Count && tokens[k + 1].Text == "(") ? t.Text + "()"
                    : t.Kind == TokenKind.Identifier && words.TryGetValue(t.Text, out var word) ? word
                    : t.Kind == TokenKind.Operator && t.Text == "<>" ? "!="
                    : t.Kind == TokenKind.Operator && t.Text == "=" ? "=="
                    : t.Kind == TokenKind.String && t.Text[0] == '\'' ? "\"" + t.Text.Substring(1, t.Text.Length - 2) + "\""
                    : t.Text;
                if (sb.Length > 0 && t.Kind != TokenKind.Operator && sb[sb.Length - 1] != '(' && sb[sb.Length - 1] != ' ' && sb[sb.Length - 1] != '.' && sb[sb.Length - 1] != '!')
                    sb.Append(' ');
                else if (t.Kind == TokenKind.Operator && t.Text != "(" && t.Text != ")" && t.Text != "." && t.Text != "," && t.Text != "!" && t.Text != "[" && t.Text != "]" && t.Text != "::")
                {
                    sb.Append(' ').Append(text).Append(' ');
                    continue;
                }
                sb.Append(text);
                if (t.Text == ",")
                    sb.Append(' ');
            }
            return sb.ToString().Replace("  ", " ").Trim();
        }
    }

    /// <summary>A place where a formula reads a variable or a global parameter.</summary>
    public class UsePoint
    {
        public UsePoint(string name, int position) { Name = name; Position = position; }
        public string Name { get; }
        public int Position { get; }
    }

    /// <summary>A fault found in a formula.</summary>
    public class VerificationError
    {
        public VerificationError(string message, int position) { Message = message; Position = position; }
        public string Message { get; }
        public int Position { get; }
        public override string ToString() => Message;
    }

    /// <summary>What the verification of one formula found: its faults and the variables and globals it reads.</summary>
    public class VerificationResults
    {
        public static readonly VerificationResults Empty = new VerificationResults(new VerificationError[0], new UsePoint[0], new UsePoint[0]);

        public VerificationResults(IList<VerificationError> errors, IList<UsePoint> variableUsePoints, IList<UsePoint> globalUsePoints)
        {
            Errors = errors; VariableUsePoints = variableUsePoints; GlobalUsePoints = globalUsePoints;
        }

        public IList<VerificationError> Errors { get; }
        public IList<UsePoint> VariableUsePoints { get; }
        public IList<UsePoint> GlobalUsePoints { get; }
        public bool IsValid => Errors.Count == 0;
    }

    /// <summary>
    /// The names a formula may read (the block's inputs and earlier outputs, and the program's global
    /// parameters) and the user types known to formulas.
    /// </summary>
    public class VerificationContext
    {
        static readonly Dictionary<string, byte[]> userTypes = new Dictionary<string, byte[]>();
        readonly Dictionary<string, string> variables = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        readonly Dictionary<string, string> globals = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        public static void AddUserType(string name, byte[] typeDescription) { lock (userTypes) userTypes[name] = typeDescription; }
        public static void RemoveUserTypes() { lock (userTypes) userTypes.Clear(); }

        public void AddVariable(string name, string typeName) => variables[name] = typeName;
        public void AddGlobal(string name, string typeName) => globals[name] = typeName;

        /// <summary>
        /// Checks the formula of an output: it must read, every parenthesis and bracket must close and
        /// every variable must be a known one (a variable counts before a global of the same name).
        /// </summary>
        public VerificationResults VerifyFormula(string outputName, string formula, string outputTypeName)
        {
            var errors = new List<VerificationError>();
            var variableUses = new List<UsePoint>();
            var globalUses = new List<UsePoint>();
            List<FormulaText.Token> tokens;
            try
            {
                tokens = FormulaText.Tokenize(formula ?? string.Empty);
            }
            catch (FormatException ex)
            {
                return new VerificationResults(new[] { new VerificationError(ex.Message, 0) }, variableUses, globalUses);
            }
            if (tokens.Count == 0)
                errors.Add(new VerificationError(Translator.Tr("Formula of output \"{0}\" is empty.", outputName), 0));
            var open = new Stack<FormulaText.Token>();
            foreach (var t in tokens)
            {
                if (t.Text == "(" || t.Text == "[")
                    open.Push(t);
                else if (t.Text == ")" || t.Text == "]")
                {
                    if (open.Count == 0 || (open.Pop().Text == "(") != (t.Text == ")"))
                        errors.Add(new VerificationError(Translator.Tr("Unmatched '{0}' at position {1}.", t.Text, t.Position + 1), t.Position));
                }
                else if (t.IsVariable)
                {
                    if (string.Equals(t.Text, outputName, StringComparison.InvariantCultureIgnoreCase) && !variables.ContainsKey(t.Text))
                        errors.Add(new VerificationError(Translator.Tr("Output \"{0}\" cannot be used in its own formula.", outputName), t.Position));
                    else if (variables.ContainsKey(t.Text))
                        variableUses.Add(new UsePoint(t.Text, t.Position));
                    else if (globals.ContainsKey(t.Text))
                        globalUses.Add(new UsePoint(t.Text, t.Position));
                    else
                        errors.Add(new VerificationError(Translator.Tr("Unknown identifier \"{0}\" at position {1}.", t.Text, t.Position + 1), t.Position));
                }
            }
            foreach (var t in open)
                errors.Add(new VerificationError(Translator.Tr("Unmatched '{0}' at position {1}.", t.Text, t.Position + 1), t.Position));
            return new VerificationResults(errors, variableUses, globalUses);
        }
    }

    /// <summary>
    /// Turns the formulas of one block into C++ statements. Variables are written as the tags given for
    /// them (@name#), which the block's code node replaces by the variables it chose.
    /// </summary>
    public class CodeGenerationContext : IDisposable
    {
        readonly Dictionary<string, string> names = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        readonly Dictionary<string, string> outputTags = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        readonly StringBuilder code = new StringBuilder();
        int outputCount;

        public void EnablePostprocessing(bool enabled) { }
        public void SetPrevFlagId(string id) { }

        public void AddInput(string name, string id, string typeName, CodeGenerationVariableFlags flags) => names[name] = id;
        public void AddGlobal(string name, string id, string typeName) => names[name] = id;

        /// <summary>An unconnected input whose value is written into the formula as a literal.</summary>
        public void AddConstInput(string name, string typeName, byte[] serializedData)
        {
            var data = DataHelper.DeserializeAmr(typeName, serializedData);
            switch (data.TypeKind)
            {
                case Amr.TypeKind.Bool: names[name] = data.asBool().Value ? "true" : "false"; break;
                case Amr.TypeKind.Integer: names[name] = data.asInt().Value.ToString(CultureInfo.InvariantCulture); break;
                case Amr.TypeKind.Long: names[name] = data.asLong().Value.ToString(CultureInfo.InvariantCulture) + "LL"; break;
                case Amr.TypeKind.Real: names[name] = data.asReal().Value.ToString("R", CultureInfo.InvariantCulture) + "f"; break;
                case Amr.TypeKind.Double: names[name] = data.asDouble().Value.ToString("R", CultureInfo.InvariantCulture); break;
                default: throw new CodeGenException(string.Format("Constant input \"{0}\" of type \"{1}\" cannot be written into a formula.", name, typeName));
            }
        }

        public void AddOutput(string name, string prevVarId, string typeName, bool hasInternalIntermediate) =>
            outputTags[name] = string.Format("@out{0}#", ++outputCount);

        /// <summary>Writes the statement of the next output and returns the tag of the variable it assigns.</summary>
        public string ProcessNextOutput(string name, string formula, bool hasInternalIntermediate)
        {
            if (!outputTags.TryGetValue(name, out var tag))
                throw new CodeGenException(string.Format("Output \"{0}\" was not registered.", name));
            string expression = FormulaText.ToCpp(formula, variable =>
                names.TryGetValue(variable, out var id) ? id : throw new CodeGenException(string.Format("Unknown identifier \"{0}\".", variable)));
            code.AppendFormat("{0} = {1};", tag, expression).AppendLine();
            names[name] = tag;
            return tag;
        }

        public bool GetOutputRequiresPrevValue(string name) => false;
        public IList<string> GetHelperVariables() => null;
        public string GetCodeText() => code.ToString();
        public void Dispose() { }
    }
}
