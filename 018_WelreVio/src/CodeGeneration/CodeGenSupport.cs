using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// The names taken in one C++ scope and the scopes around it; new names are made unique against all of them.
    /// </summary>
    public class NameScope
    {
        /// <summary>
        /// Namespaces of the generated code's libraries, which user names must not take.
        /// </summary>
        public static readonly string[] ReservedNamespaces = { "std", "atl", "avl", "selriren", "atl_core", "fil", "avs" };

        private static readonly HashSet<string> ReservedWords = new HashSet<string>(("alignas alignof and and_eq asm auto bitand bitor bool break case catch char char16_t char32_t class compl const " +
            "constexpr const_cast continue decltype default delete do double dynamic_cast else enum explicit export extern false float for friend goto if inline int long " +
            "mutable namespace new noexcept not not_eq nullptr operator or or_eq private protected public register reinterpret_cast return short signed sizeof static " +
            "static_assert static_cast struct switch template this thread_local throw true try typedef typeid typename union unsigned using virtual void volatile wchar_t " +
            "while xor xor_eq main NULL").Split(' '));

        private readonly NameScope parent;
        private readonly HashSet<string> names = new HashSet<string>();

        public NameScope() { }

        public NameScope(NameScope parent) { this.parent = parent; }

        public static bool IsReservedWord(string name) => ReservedWords.Contains(name) || ReservedNamespaces.Contains(name);

        public NameScope GetTopLevelScope() => parent == null ? this : parent.GetTopLevelScope();

        public bool ContainsName(string name) => names.Contains(name) || (parent?.ContainsName(name) ?? false);

        public void ReserveName(string name) => names.Add(name);

        /// <summary>
        /// <paramref name="baseName"/>, or with the first free number after it ("tmp", "tmp1", ...); with <paramref name="alwaysNumbered"/> always numbered.
        /// </summary>
        public string GenerateUniqueName(string baseName, bool alwaysNumbered)
        {
            if (!alwaysNumbered && !ContainsName(baseName) && !IsReservedWord(baseName))
                return baseName;
            int counter = 1;
            while (ContainsName(baseName + counter)) counter++;
            return baseName + counter;
        }
    }

    /// <summary>
    /// A block of generated code that the following instances go into (a loop over arrays, a condition).
    /// </summary>
    internal interface IFunctionalBlockNode
    {
        void ProcessNextAddedInstance(InstanceAnalyser instance);
    }

    [Flags]
    public enum CodeGenerationVariableFlags { None = 0, TypeConversion = 1, ReadOnlyRef = 2 }
}

namespace WelreVio.TopologicalSort
{
    public static class TopologicalSorting
    {
        /// <summary>
        /// The items ordered so that each comes after the items it depends on (of those in the list); a cycle throws.
        /// </summary>
        public static List<T> TopologicalSort<T>(IEnumerable<T> items, Func<T, IEnumerable<T>> dependencies)
        {
            var list = items.ToList();
            var result = new List<T>();
            var state = new Dictionary<T, bool>();
            void Visit(T item)
            {
                if (state.TryGetValue(item, out var done))
                {
                    if (!done) throw new InvalidOperationException("Cyclic dependency of " + item + ".");
                    return;
                }
                state[item] = false;
                foreach (var dependency in dependencies(item) ?? Enumerable.Empty<T>())
                    if (list.Contains(dependency))
                        Visit(dependency);
                state[item] = true;
                result.Add(item);
            }
            foreach (var item in list)
                Visit(item);
            return result;
        }
    }
}

namespace WelreVio
{
    public static class StringExtension
    {
        /// <summary>
        /// The number of one-character edits that turn one text into the other.
        /// </summary>
        public static int LevenshteinDistance(this string a, string b)
        {
            a = a ?? string.Empty;
            b = b ?? string.Empty;
            var row = Enumerable.Range(0, b.Length + 1).ToArray();
            for (int i = 1; i <= a.Length; i++)
            {
                int previous = row[0];
                row[0] = i;
                for (int j = 1; j <= b.Length; j++)
                {
                    int current = row[j];
                    row[j] = Math.Min(Math.Min(row[j] + 1, row[j - 1] + 1), previous + (a[i - 1] == b[j - 1] ? 0 : 1));
                    previous = current;
                }
            }
            return row[b.Length];
        }
    }

    public static class BitmapResizer
    {
        public static Bitmap ResizeBitmap(Image image, int width, int height)
        {
            if (image == null) return null;
            var result = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(result))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, width, height);
            }
            return result;
        }
    }
}
