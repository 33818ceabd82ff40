using System;
using System.Collections.Generic;
using System.Linq;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// What the views may read of the selection.
    /// </summary>
    public interface ISelectionManagerReadOnly
    {
        IElement CurrentElement { get; }

        IEnumerable<IElement> SelectedElements { get; }

        IEnumerable<IElement> FilteredElements { get; }

        int AllElementsCount { get; }
    }

    /// <summary>
    /// Keeps which of the provider's elements pass the filter, which are selected and which one is
    /// current (the one shown); tells when the current element changes.
    /// </summary>
    public class SelectionManager : ISelectionManagerReadOnly
    {
        private IElementsProvider provider;
        private Func<IElement, bool> filter;
        private List<IElement> filtered = new List<IElement>();
        private readonly List<IElement> selected = new List<IElement>();
        private IElement current;

        public SelectionManager(IElementsProvider provider)
        {
            this.provider = provider;
            UpdateFilteredElements(false);
        }

        public event Action<IElement> CurrentElementChanged;

        /// <summary>
        /// Setting it selects only that element; null clears the selection.
        /// </summary>
        public IElement CurrentElement
        {
            get { return current; }
            set
            {
                selected.Clear();
                if (value != null)
                    selected.Add(value);
                SetCurrent(value);
            }
        }

        public int CurrentElementIndex => current == null ? -1 : filtered.IndexOf(current);

        public IEnumerable<IElement> SelectedElements => selected;

        public IEnumerable<IElement> FilteredElements => filtered;

        public int AllElementsCount => provider?.GetElements().Count ?? 0;

        public void SetElementsProvider(IElementsProvider newProvider)
        {
            provider = newProvider;
            // A model is handed over before its location is known, so nothing is announced yet:
            // the next update makes the first element current.
            var all = provider?.GetElements() ?? new List<IElement>();
            filtered = filter == null ? all : all.Where(filter).ToList();
            selected.Clear();
            current = null;
        }

        /// <summary>
        /// A null filter passes every element.
        /// </summary>
        public void SetFilter(Func<IElement, bool> newFilter)
        {
            filter = newFilter;
            UpdateFilteredElements(true);
        }

        /// <summary>
        /// Applies the filter again. The selection keeps the elements that still pass when asked
        /// to; otherwise, or when none is left, the first element becomes the selection.
        /// </summary>
        public void UpdateFilteredElements(bool keepSelection = true)
        {
            var all = provider?.GetElements() ?? new List<IElement>();
            filtered = filter == null ? all : all.Where(filter).ToList();
            selected.RemoveAll(e => !keepSelection || !filtered.Contains(e));
            if (selected.Count == 0 && filtered.Count > 0)
                selected.Add(filtered[0]);
            SetCurrent(selected.Contains(current) ? current : selected.LastOrDefault());
        }

        /// <summary>
        /// Adds the element to the selection and makes it current, or takes it out of the selection.
        /// </summary>
        public void SelectElement(IElement element, bool select)
        {
            if (select)
            {
                if (!selected.Contains(element))
                    selected.Add(element);
                SetCurrent(element);
                return;
            }

            selected.Remove(element);
            if (current == element)
                SetCurrent(selected.LastOrDefault());
        }

        /// <summary>
        /// Selects exactly these elements (those that pass the filter); the last becomes current.
        /// </summary>
        public void SelectMultipleElements(IEnumerable<IElement> elements)
        {
            var toSelect = elements.Where(filtered.Contains).ToList();
            if (toSelect.Count == 0)
                return;
            selected.Clear();
            selected.AddRange(filtered.Where(toSelect.Contains));
            SetCurrent(selected.Last());
        }

        /// <summary>
        /// Selects only the element at the index of the filtered list; an index outside it does
        /// nothing.
        /// </summary>
        public void SelectElementAt(int index)
        {
            if (index < 0 || index >= filtered.Count)
                return;
            selected.Clear();
            selected.Add(filtered[index]);
            SetCurrent(filtered[index]);
        }

        public IElement FirstSelectedElement() => filtered.FirstOrDefault(selected.Contains);

        public IElement LastSelectedElement() => filtered.LastOrDefault(selected.Contains);

        private void SetCurrent(IElement element)
        {
            if (ReferenceEquals(current, element))
                return;
            current = element;
            CurrentElementChanged?.Invoke(element);
        }
    }
}
