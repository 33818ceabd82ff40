/*
 * Records undoable changes to the inputs of an expression block: creation, removal, edits of name,
 * type and alias, and reordering. Each action holds an UndoExpressionInstanceLocator plus names
 * and indices rather than the input object, and it resolves the live block description through the
 * locator when it runs. Create and remove share one base class whose Create and Remove methods are
 * wired to Undo and Redo in opposite order. Edit and move actions have a single Swap that trades
 * stored and current values, so Undo and Redo are the same call and repeated calls alternate. Each
 * action returns the matching instance input, the instance, or null.
 */
using Amr;
using String = System.String;
using WelreVio.UndoEngine;
using System;
using System.Diagnostics.CodeAnalysis;

namespace WelreVio.Expressions
{
    /// <summary>
    /// Snapshot of one input, taken in the constructor, that lets Create rebuild the input and
    /// Remove delete it by name.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", 
        Justification="Breaking up those classes into several smaller ones would render the benefits of introducing an abstract base class(dry) obsolete.")]
    internal abstract class ExpressionInputCreateRemoveUndoAction: UndoAction
    {
        private UndoExpressionInstanceLocator instance;
        private string name;
        private int index;
        private byte[] descData;
        private readonly bool isInternal;

        /// <summary>
        /// Must run while the input is still in its parent, because it reads the input's position
        /// in Inputs and the internal flag from the matching instance input, so a remove action is
        /// built before the removal.
        /// </summary>
        public ExpressionInputCreateRemoveUndoAction(ExpressionInput input)
        {
            instance = new UndoExpressionInstanceLocator(input.Parent);
            name = input.Name;
            index = input.Parent.Inputs.IndexOf(input);
            // The whole definition is kept as serialized AMR bytes so that Create can rebuild an
            // equivalent input with FromAmr.
            descData = DataHelper.SerializeAmr(input.ToAmr());
            // Read from the instance-side input and stored apart from the AMR data, then handed to
            // InternalAddInput on Create.
            isInternal = input.Parent.Instance.FindInput(input).IsInternal;
        }

        protected object Create()
        {
            ExpressionRepoItem desc = instance.GetExpressionDesc();
            Struct inDesc = DataHelper.DeserializeAmr("ExpressionInputDefinition",
                descData).asStruct();
            ExpressionInput input = ExpressionInput.FromAmr(desc, inDesc);
            // Inserts at the captured index, so the input returns to the position it had when the
            // action was built.
            desc.InternalAddInput(input, isInternal, index);
            // Returns the instance-side input for the rebuilt definition input, or null when the
            // block has no instance.
            return desc.Instance?.FindInput(input);
        }

        protected object Remove()
        {
            ExpressionRepoItem desc = instance.GetExpressionDesc();
            // Looks the input up by the name captured at construction, so the input must still
            // carry that name when Remove runs.
            ExpressionInput input = desc.FindInput(name);
            if (input == null)
            {
                throw new InvalidOperationException(String.Format(
                    "Unable to locate input \"{0}\" of expressions instance \"{1}\".",
                    name, desc.Instance.FullLocationDescription));
            }
            // The input is gone after this call, so the instance itself is returned as the
            // affected object.
            input.Remove();
            return desc.Instance;
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
        Justification="It is natural for undo actions to use multiple DRAMEVAN core classes.")]
    internal class ExpressionInputCreateUndoAction: ExpressionInputCreateRemoveUndoAction
    {
        public ExpressionInputCreateUndoAction(ExpressionInput input): base(input)
        { }

        public override string Name
        {
            get { return "Create Formula Input"; }
        }

        /// <summary>
        /// Undoing a creation removes the input by name, and Redo rebuilds it from the stored
        /// snapshot.
        /// </summary>
        public override Object Undo()
        {
            return Remove();
        }

        public override Object Redo()
        {
            return Create();
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
        Justification="It is natural for undo actions to use multiple DRAMEVAN core classes.")]
    internal class ExpressionInputRemoveUndoAction: ExpressionInputCreateRemoveUndoAction
    {
        public ExpressionInputRemoveUndoAction(ExpressionInput input)
            : base(input)
        { }

        public override string Name
        {
            get { return "Remove Formula Input"; }
        }

        /// <summary>
        /// This is the inverse pairing of the create action: undoing a removal rebuilds the input
        /// from its snapshot at its old index.
        /// </summary>
        public override Object Undo()
        {
            return Create();
        }

        public override Object Redo()
        {
            return Remove();
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
        Justification="It is natural for undo actions to use multiple DRAMEVAN core classes.")]
    internal class ExpressionInputEditUndoAction: UndoAction
    {
        private UndoExpressionInstanceLocator instance;
        private string prevName;
        private string newName;
        private string alias;
        private string type;

        /// <summary>
        /// Must be built before the edit is applied, because prevName, alias and type are read from
        /// the input as it is now, while newName is the name it will carry afterwards.
        /// </summary>
        public ExpressionInputEditUndoAction(ExpressionInput input, string newName)
        {
            instance = new UndoExpressionInstanceLocator(input.Parent);
            prevName = input.Name;
            this.newName = newName;
            alias = input.Alias;
            // The type is kept as its full type expression string and is rebuilt as a new
            // PinDataType in Swap.
            type = input.Type.GetFullTypeExpression();
        }

        /// <summary>
        /// Overload for edits that keep the name: prevName equals newName, so only type and alias
        /// actually change.
        /// </summary>
        public ExpressionInputEditUndoAction(ExpressionInput input)
            : this(input, input.Name)
        { }

        /// <summary>
        /// Exchanges the stored values with the input's current ones. For a rename from a to b,
        /// Undo finds b, sets name a and the old type and alias, then stores prevName b and newName
        /// a; Redo then finds a and restores b with the values Undo replaced.
        /// </summary>
        private Object Swap()
        {
            ExpressionRepoItem desc = instance.GetExpressionDesc();
            ExpressionInput input = desc.FindInput(newName);
            if (input == null)
            {
                throw new InvalidOperationException(String.Format(
                    "Unable to locate input \"{0}\" of expressions instance \"{1}\".",
                    newName, desc.Instance.FullLocationDescription));
            }

            string tmpType = input.Type.GetFullTypeExpression();
            string tmpAlias = input.Alias;

            // The current type and alias are read into temporaries first, because these three
            // assignments overwrite them.
            input.Type = new PinDataType(type);
            input.Name = prevName;
            input.Alias = alias;

            type = tmpType;
            alias = tmpAlias;
            // Swapping the names makes the next Swap look up the input by the name just set.
            prevName = newName;
            newName = input.Name;

            if (desc.Instance == null)
            {
                return null;
            }
            return desc.Instance.FindInput(input);
        }

        /// <summary>
        /// Merges a follow-up edit of the same input within one transaction when the names chain,
        /// so a to b followed by b to c becomes a to c. This action's prevName, type and alias
        /// stay, so Undo restores the state before the first edit.
        /// </summary>
        public override bool TryCollapseWith(UndoAction nextAction, bool inSameTransaction)
        {
            if (!inSameTransaction)
            {
                return false;
            }
            ExpressionInputEditUndoAction next = nextAction as ExpressionInputEditUndoAction;
            if (next == null || !instance.Equals(next.instance) || newName != next.prevName)
            {
                return false;
            }
            newName = next.newName;
            return true;
        }

        public override string Name
        {
            get { return "Edit Formula Input"; }
        }

        public override Object Undo()
        {
            return Swap();
        }

        public override Object Redo()
        {
            return Swap();
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
        Justification="It is natural for undo actions to use multiple DRAMEVAN core classes.")]
    internal class ExpressionInputMoveUndoAction: UndoAction
    {
        private UndoExpressionInstanceLocator instance;
        private string name;
        private int index;

        /// <summary>
        /// Built before the move, so index is the input's position before reordering.
        /// </summary>
        public ExpressionInputMoveUndoAction(ExpressionInput input)
        {
            instance = new UndoExpressionInstanceLocator(input.Parent);
            name = input.Name;
            index = input.Parent.Inputs.IndexOf(input);
        }

        /// <summary>
        /// Moves the input back to the stored index, passing Move an offset, and stores where the
        /// input was. For an input moved from 1 to 3, Undo sees 3, calls Move(-2) to reach 1 and
        /// stores 3; Redo sees 1, calls Move(2) and stores 1.
        /// </summary>
        private Object Swap()
        {
            ExpressionRepoItem desc = instance.GetExpressionDesc();
            ExpressionInput input = desc.FindInput(name);
            if (input == null)
            {
                throw new InvalidOperationException(String.Format(
                    "Unable to locate input \"{0}\" of expressions instance \"{1}\".",
                    name, desc.Instance.FullLocationDescription));
            }
            int prevIndex = desc.Inputs.IndexOf(input);
            input.Move(index - prevIndex);
            index = prevIndex;

            if (desc.Instance == null)
            {
                return null;
            }
            return desc.Instance.FindInput(input);
        }

        public override string Name
        {
            get { return "Move Formula Input"; }
        }

        public override Object Undo()
        {
            return Swap();
        }
        
        public override Object Redo()
        {
            return Swap();
        }
    }
}
