using System;
using System.Collections.Generic;
using System.Linq;
using TallaRo.Data.Dialogs.TrainingEditorBase;

namespace TallaRo.Data.Dialogs.CalibrationV2
{
    /// <summary>
    /// The elements the list shows (the model's, through a filter), the selected ones in the order
    /// they were selected, and the current one.
    /// </summary>
    internal class SelectionManager
    {
        private readonly IModel model;
        private Func<IElement, bool> filter = p => true;
        private readonly List<IElement> selected = new List<IElement>();
        private IElement current;

        public SelectionManager(IModel model)
        {
            this.model = model;
            UpdateFilteredElements(false);
        }

        public event Action<IElement> CurrentElementChanged;

        public List<IElement> FilteredElements { get; private set; }

        public IEnumerable<IElement> SelectedElements => selected;

        public IElement CurrentElement
        {
            get => current;
            set
            {
                selected.Clear();
                if (value != null)
                {
                    selected.Add(value);
                }

                SetCurrent(value);
            }
        }

        public void SetFilter(Func<IElement, bool> newFilter)
        {
            filter = newFilter;
        }

        /// <summary>Drops from the selection what is no longer listed.</summary>
        public void UpdateFilteredElements(bool keepSelection)
        {
            FilteredElements = model.ElementsReadonly.Cast<IElement>().Where(filter).ToList();
            selected.RemoveAll(e => !FilteredElements.Contains(e));
            if (current != null && !FilteredElements.Contains(current))
            {
                SetCurrent(selected.LastOrDefault());
            }
        }

        public void SelectMultipleElements(HashSet<IElement> elements)
        {
            selected.Clear();
            selected.AddRange(FilteredElements.Where(elements.Contains));
            SetCurrent(selected.LastOrDefault());
        }

        public void SelectElement(IElement element, bool state)
        {
            selected.Remove(element);
            if (state)
            {
                selected.Add(element);
            }

            SetCurrent(selected.LastOrDefault());
        }

        public IElement FirstSelectedElement() => selected.FirstOrDefault();

        public IElement LastSelectedElement() => selected.LastOrDefault();

        private void SetCurrent(IElement element)
        {
            if (current == element)
            {
                return;
            }

            current = element;
            CurrentElementChanged?.Invoke(element);
        }
    }
}
