/*
 * Records undoable changes to the outputs of an expression block: creation and removal, edits of
 * name, type, alias and formula, reordering, and changes to whether the output type is explicit.
 * Actions keep an UndoExpressionInstanceLocator and the output's name, and they look up the live
 * block description each time they run. Create and remove rebuild or delete the output through a
 * shared base class. Edit and move use a self-inverting Swap that trades stored and current
 * values, so Undo and Redo are the same call. Edits resynchronize the block interface after
 * swapping. Results are the matching instance output, the instance, the output itself, or null
 * when the block has no instance.
 */
using System;
using Amr;
using String = System.String;
using WelreVio.UndoEngine;
using WelreVio.Program;
using WelreVio.Expressions;
using System.Diagnostics.CodeAnalysis;

namespace WelreVio.Expressions
{
    /// <summary>
    /// Snapshot of one output taken at construction: its serialized definition, position, name and
    /// explicit-type flag.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", 
        Justification="Breaking up those classes into several smaller ones would render the benefits of introducing an abstract base class(dry) obsolete.")]
    internal abstract class ExpressionOutputCreateRemoveUndoAction: UndoAction
    {
        private UndoExpressionInstanceLocator instance;
        private string name;
        private int index;
        private byte[] descData;
        private bool isTypeExplicit;

        /// <summary>
        /// Reads the output's index in its parent, so it must run before a removal takes the output
        /// out of Outputs.
        /// </summary>
        public ExpressionOutputCreateRemoveUndoAction(ExpressionOutput output)
        {
            instance = new UndoExpressionInstanceLocator(output.Parent);
            name = output.Name;
            index = output.Parent.Outputs.IndexOf(output);
            descData = DataHelper.SerializeAmr(output.ToAmr());
            // The explicit-type flag is stored beside the AMR bytes and is reapplied after FromAmr
            // in Create.
            isTypeExplicit = output.HasExplicitType;
        }

        protected object Create()
        {
            ExpressionRepoItem desc = instance.GetExpressionDesc();
            Struct outDesc = DataHelper.DeserializeAmr("ExpressionOutputDefinition",
                descData).asStruct();
            ExpressionOutput output = ExpressionOutput.FromAmr(desc, outDesc);
            // Set before InternalAddOutput, so the output joins the block with the flag it had
            // when the snapshot was taken.
            output.HasExplicitType = isTypeExplicit;
            // Inserts at the recorded position, restoring the output's original order among
            // Outputs.
            desc.InternalAddOutput(output, index);
            if (desc.Instance == null)
            {
                return null;
            }
            // Maps the rebuilt definition output to its instance output; the check above returns
            // null for a block without an instance.
            return desc.Instance.FindOutput(output);
        }

        protected object Remove()
        {
            ExpressionRepoItem desc = instance.GetExpressionDesc();
            // Found by the snapshot name; if no output has that name, the method throws.
            ExpressionOutput output = desc.FindOutput(name);
            if (output == null)
            {
                throw new InvalidOperationException(String.Format(
                    "Unable to locate output \"{0}\" of expressions instance \"{1}\".",
                    name, desc.Instance.FullLocationDescription));
            }
            output.Remove();
            return desc.Instance;
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
        Justification="It is natural for undo actions to use multiple DRAMEVAN core classes.")]
    internal class ExpressionOutputCreateUndoAction: ExpressionOutputCreateRemoveUndoAction
    {
        public ExpressionOutputCreateUndoAction(ExpressionOutput output): base(output)
        { }

        public override string Name
        {
            get { return "Create Formula Output"; }
        }

        /// <summary>
        /// Undoing a creation deletes the output by name, and Redo rebuilds it from the snapshot.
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
    internal class ExpressionOutputRemoveUndoAction : ExpressionOutputCreateRemoveUndoAction
    {
        public ExpressionOutputRemoveUndoAction(ExpressionOutput output)
            : base(output)
        { }

        public override string Name
        {
            get { return "Remove Formula Output"; }
        }

        /// <summary>
        /// Undoing a removal rebuilds the output at its old index, and Redo deletes it again.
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
    internal class ExpressionOutputEditUndoAction: UndoAction
    {
        private UndoExpressionInstanceLocator instance;
        private string prevName;
        private string newName;
        private string type;
        private string alias;
        private string formula;

        /// <summary>
        /// Must be created before the edit is applied, so type, alias and formula describe the old
        /// state, while newName is the name the output carries after the edit.
        /// </summary>
        public ExpressionOutputEditUndoAction(ExpressionOutput output, string newName)
        {
            instance = new UndoExpressionInstanceLocator(output.Parent);
            prevName = output.Name;
            this.newName = newName;
            type = output.Type.GetFullTypeExpression();
            alias = output.Alias;
            formula = output.Formula;
        }

        /// <summary>
        /// Edit without a rename: prevName equals newName, so Swap exchanges only type, alias and
        /// formula.
        /// </summary>
        public ExpressionOutputEditUndoAction(ExpressionOutput output)
            :this(output, output.Name)
        { }

        /// <summary>
        /// Exchanges the stored type, alias, formula and name with the output's current ones. For a
        /// rename from x to y with formula f1 changed to f2, Undo finds y, sets x and f1, stores
        /// f2, and swaps the names to prevName y and newName x; Redo then finds x and restores y
        /// with f2.
        /// </summary>
        private Object Swap()
        {
            ExpressionRepoItem desc = instance.GetExpressionDesc();
            ExpressionOutput output = desc.FindOutput(newName);
            if (output == null)
            {
                throw new InvalidOperationException(String.Format(
                    "Unable to locate output \"{0}\" of expressions instance \"{1}\".",
                    newName, desc.Instance.FullLocationDescription));
            }

            // The current values are copied out first, because the assignments below overwrite
            // them.
            string tmpType = output.Type.GetFullTypeExpression();
            string tmpAlias = output.Alias;
            string tmpFormula = output.Formula;

            output.Type = new PinDataType(type);
            output.Name = prevName;
            output.Alias = alias;
            output.Formula = formula;

            type = tmpType;
            alias = tmpAlias;
            formula = tmpFormula;

            // The names trade places, so the next Swap finds the output under the name it now
            // carries.
            prevName = newName;
            newName = output.Name;

            // Resynchronizes the block interface after all four fields are swapped, not between
            // the individual assignments.
            desc.ResyncInterface(InterfaceChanges.All);

            if (desc.Instance == null)
            {
                return null;
            }
            return desc.Instance.FindOutput(output);
        }

        /// <summary>
        /// Folds a later edit into this one only inside the same transaction, on the same block,
        /// and when this edit's resulting name is the next edit's starting name. For example, x to
        /// y followed by y to z becomes x to z, with the earliest type, alias and formula kept for
        /// Undo.
        /// </summary>
        public override bool TryCollapseWith(UndoAction nextAction, bool inSameTransaction)
        {
            if (!inSameTransaction)
            {
                return false;
            }
            ExpressionOutputEditUndoAction next = nextAction as ExpressionOutputEditUndoAction;
            if (next == null || !instance.Equals(next.instance) || newName != next.prevName)
            {
                return false;
            }
            newName = next.newName;
            return true;
        }

        public override string Name
        {
            get { return "Edit Formula Output"; }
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
    internal class ExpressionOutputMoveUndoAction: UndoAction
    {
        private UndoExpressionInstanceLocator instance;
        private string name;
        private int index;

        /// <summary>
        /// Captures the output's position before the move happens.
        /// </summary>
        public ExpressionOutputMoveUndoAction(ExpressionOutput output)
        {
            instance = new UndoExpressionInstanceLocator(output.Parent);
            name = output.Name;
            index = output.Parent.Outputs.IndexOf(output);
        }

        /// <summary>
        /// Puts the output back at the stored index, passing Move an offset, and remembers where it
        /// was. For an output moved from 0 to 2, Undo sees 2, calls Move(-2) and stores 2; Redo
        /// sees 0, calls Move(2) and stores 0.
        /// </summary>
        private Object Swap()
        {
            ExpressionRepoItem desc = instance.GetExpressionDesc();
            ExpressionOutput output = desc.FindOutput(name);
            if (output == null)
            {
                throw new InvalidOperationException(String.Format(
                    "Unable to locate output \"{0}\" of expressions instance \"{1}\".",
                    name, desc.Instance.FullLocationDescription));
            }
            int prevIndex = desc.Outputs.IndexOf(output);
            output.Move(index - prevIndex);
            index = prevIndex;

            if (desc.Instance == null)
            {
                return null;
            }
            return desc.Instance.FindOutput(output);
        }

        public override string Name
        {
            get { return "Move Formula Output"; }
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

namespace WelreVio.Expressions
{
    /// <summary>
    /// Records a change to an output's explicit-type flag. Only the starting value is kept: Undo
    /// writes it back and Redo writes its negation.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", 
        Justification="UndoAction is an inherently cyclically dependent concept. But it is a simple data holder class.")]
    public class ExpressionOutputTypeMadeExplicitUndoAction : UndoAction
    {
        /// <summary>
        /// Must be built before the flag changes, so that originalExplicitType holds the prior
        /// value.
        /// </summary>
        public ExpressionOutputTypeMadeExplicitUndoAction(ExpressionOutput output)
        {
            locator = new UndoExpressionInstanceLocator(output.Parent);
            originalExplicitType = output.HasExplicitType;
            outputName = output.Name;
        }

        public override string Name
        {
            get { return "Formula Output Type Made Explicit"; }
        }

        /// <summary>
        /// Looks the output up by name and sets the flag. It returns the definition output, not an
        /// instance output as the other actions do.
        /// </summary>
        private object Swap(bool @explicit)
        {
            var desc = locator.GetExpressionDesc();
            ExpressionOutput output = desc.FindOutput(outputName);
            if (output == null)
            {
                throw new InvalidOperationException(string.Format(
                    "Unable to locate output \"{0}\" of expressions instance \"{1}\".",
                    outputName, desc.Instance.FullLocationDescription));
            }
            output.HasExplicitType = @explicit;
            return output;
        }

        public override object Undo()
        {
            return Swap(originalExplicitType);
        }

        public override object Redo()
        {
            return Swap(!originalExplicitType);
        }

        private readonly UndoExpressionInstanceLocator locator;
        private readonly bool originalExplicitType;
        private readonly string outputName;
    }
}
