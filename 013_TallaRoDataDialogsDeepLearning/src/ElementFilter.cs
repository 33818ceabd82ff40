/*
 * Immutable named predicate over training elements, pairing a display name and stub with the Func
 * that decides which elements pass.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using System;


namespace TallaRo.Data.Dialogs.DeepLearning
{
    public class ElementFilter
    {
        public string Name { get; }
        public string Stub { get; }
        public Func<TrainingElement, bool> Filter { get; }

        public ElementFilter(string name, string stub, Func<TrainingElement, bool> filter)
        {
            Name = name;
            Stub = stub;
            Filter = filter;
        }
    }
}
