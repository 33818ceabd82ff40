/*
 * Holds a progress step as a count done out of a total, such as the per-sample reports sent during
 * inference after training.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{

    public struct Advancement
    {
        public int Current;
        public int Total;

        internal Advancement(int current, int total)
        {
            Current = current;
            Total = total;
        }
    }
}
