using System;
using System.Collections.Generic;
using System.Linq;
using WelreVio.Program;

namespace WelreVio.UndoEngine
{
    /// <summary>
    /// One change of the program that can be undone and redone; Undo and Redo return the item to select afterwards.
    /// </summary>
    public abstract class UndoAction
    {
        public abstract string Name { get; }

        public abstract object Undo();

        public abstract object Redo();

        /// <summary>
        /// Merges the next action into this one where both are one change (e.g. typing a name); true when merged.
        /// </summary>
        public virtual bool TryCollapseWith(UndoAction nextAction, bool inSameTransaction) => false;
    }

    /// <summary>
    /// Undo and redo stacks of transactions; an action added outside a transaction is a transaction of its own.
    /// </summary>
    public class UndoEngine
    {
        private class Transaction
        {
            public string Name;
            public readonly List<UndoAction> Actions = new List<UndoAction>();
        }

        private readonly Stack<Transaction> undoStack = new Stack<Transaction>();
        private readonly Stack<Transaction> redoStack = new Stack<Transaction>();
        private Transaction openTransaction;
        private int transactionDepth;
        private int suspendCount;

        public event EventHandler Changed;

        /// <summary>
        /// Raised before and after an undo or redo replays its actions.
        /// </summary>
        public event EventHandler BeginUndo;

        public event EventHandler EndUndo;

        public bool IsSuspended => suspendCount > 0 || UndoInProgress;

        public bool UndoInProgress { get; private set; }

        public bool CanUndo => undoStack.Count > 0;

        public bool CanRedo => redoStack.Count > 0;

        public string UndoName => CanUndo ? undoStack.Peek().Name : null;

        public string RedoName => CanRedo ? redoStack.Peek().Name : null;

        public void Suspend() => suspendCount++;

        public void Resume() => suspendCount = Math.Max(0, suspendCount - 1);

        private void StartReplay()
        {
            UndoInProgress = true;
            BeginUndo?.Invoke(this, EventArgs.Empty);
        }

        private void StopReplay()
        {
            UndoInProgress = false;
            EndUndo?.Invoke(this, EventArgs.Empty);
        }

        public void BeginTransaction(string name = null)
        {
            if (transactionDepth++ == 0)
                openTransaction = new Transaction { Name = name };
        }

        public void EndTransaction()
        {
            if (transactionDepth == 0 || --transactionDepth > 0)
                return;
            var transaction = openTransaction;
            openTransaction = null;
            if (transaction.Actions.Count > 0)
                Push(transaction);
        }

        public void AddUndoAction(UndoAction action)
        {
            if (action == null || IsSuspended)
                return;
            if (openTransaction != null)
            {
                var last = openTransaction.Actions.LastOrDefault();
                if (last == null || !last.TryCollapseWith(action, true))
                    openTransaction.Actions.Add(action);
                return;
            }
            if (undoStack.Count > 0 && undoStack.Peek().Actions.Count == 1 && undoStack.Peek().Actions[0].TryCollapseWith(action, false))
            {
                Changed?.Invoke(this, EventArgs.Empty);
                return;
            }
            var single = new Transaction { Name = action.Name };
            single.Actions.Add(action);
            Push(single);
        }

        private void Push(Transaction transaction)
        {
            undoStack.Push(transaction);
            redoStack.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Undoes the last transaction, its actions in reverse order; returns the item the last undone action names.
        /// </summary>
        public object Undo()
        {
            if (!CanUndo)
                return null;
            var transaction = undoStack.Pop();
            object result = null;
            StartReplay();
            try
            {
                for (int i = transaction.Actions.Count - 1; i >= 0; i--)
                    result = transaction.Actions[i].Undo() ?? result;
            }
            finally { StopReplay(); }
            redoStack.Push(transaction);
            Changed?.Invoke(this, EventArgs.Empty);
            return result;
        }

        public object Redo()
        {
            if (!CanRedo)
                return null;
            var transaction = redoStack.Pop();
            object result = null;
            StartReplay();
            try
            {
                foreach (var action in transaction.Actions)
                    result = action.Redo() ?? result;
            }
            finally { StopReplay(); }
            undoStack.Push(transaction);
            Changed?.Invoke(this, EventArgs.Empty);
            return result;
        }

        public void Clear()
        {
            undoStack.Clear();
            redoStack.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace WelreVio.UndoEngine.Locator
{
    /// <summary>
    /// Finds a module again by its path, so undo works on a module that was removed and created anew.
    /// </summary>
    public class UndoProgramModuleLocator
    {
        private readonly ProgramModel program;
        private readonly string path;

        public UndoProgramModuleLocator(ProgramModule module)
        {
            program = module.ParentProgram;
            path = module.Path;
        }

        public ProgramModel GetProgram() => program;

        public ProgramModule GetModule() => program.FindModuleByPath(path) ?? throw new InvalidOperationException($"Unable to locate module \"{path}\".");

        public override bool Equals(object obj) => obj is UndoProgramModuleLocator other && other.program == program && other.path == path;

        public override int GetHashCode() => (path ?? string.Empty).GetHashCode();
    }

    /// <summary>
    /// Finds a queue again by its name.
    /// </summary>
    public class UndoQueueLocator
    {
        private readonly ProgramModel program;
        private readonly string name;

        public UndoQueueLocator(QueuePort queue)
        {
            program = queue.ParentProgram;
            name = queue.Name;
        }

        public QueuePort GetQueue() => program.AllQueues.FirstOrDefault(q => q.Name == name) ?? throw new InvalidOperationException($"Unable to locate queue \"{name}\".");

        public override bool Equals(object obj) => obj is UndoQueueLocator other && other.program == program && other.name == name;

        public override int GetHashCode() => (name ?? string.Empty).GetHashCode();
    }
}

namespace WelreVio.Program
{
    /// <summary>
    /// Finds a macrofilter again by its name.
    /// </summary>
    public class UndoMacroLocator
    {
        private readonly ProgramModel program;
        private readonly string name;

        public UndoMacroLocator(Macrofilter macro)
        {
            program = macro.ParentProgram;
            name = macro.Name;
        }

        public Macrofilter GetMacro() => program.AllMacrofilters.FirstOrDefault(m => m.Name == name) ?? throw new InvalidOperationException($"Unable to locate macrofilter \"{name}\".");

        protected bool Equals(UndoMacroLocator other) => other != null && other.program == program && other.name == name;

        public override bool Equals(object obj) => Equals(obj as UndoMacroLocator);

        public override int GetHashCode() => (name ?? string.Empty).GetHashCode();
    }

    /// <summary>
    /// Finds a filter instance again by its macrofilter, variant, section and place in the section.
    /// </summary>
    public class UndoInstanceLocator
    {
        private readonly UndoMacroLocator macro;
        private readonly VariantLabel? variant;
        private readonly int sectionIndex;
        private readonly int index;

        public UndoInstanceLocator(FilterInstance instance)
        {
            var section = instance.ParentSection;
            macro = new UndoMacroLocator(instance.ParentMacro);
            variant = section.HasParentVariant ? section.ParentVariant.Label : null;
            sectionIndex = section.HasParentVariant ? section.ParentVariant.Sections.IndexOf(section) : -1;
            index = instance.FindSectionScopeIndex();
        }

        public FilterInstance GetInstance()
        {
            var macrofilter = macro.GetMacro();
            var section = sectionIndex < 0 ? macrofilter.SectionInitialization : macrofilter.FindVariant(variant.Value)?.Sections[sectionIndex];
            if (section == null || index < 0 || index >= section.Instances.Count)
                throw new InvalidOperationException($"Unable to locate filter instance {index} of macrofilter \"{macrofilter.Name}\".");
            return section.Instances[index];
        }

        protected bool Equals(UndoInstanceLocator other) => other != null && macro.Equals(other.macro) && Equals(variant, other.variant) && sectionIndex == other.sectionIndex && index == other.index;

        public override bool Equals(object obj) => Equals(obj as UndoInstanceLocator);

        public override int GetHashCode() => macro.GetHashCode() ^ index;
    }

    /// <summary>
    /// Finds a port again after the model was changed.
    /// </summary>
    public interface IUndoPortLocator
    {
        Port GetPort();
    }
}
