/*
 * Undo locator for expression blocks: it checks at construction that the description has an
 * instance, and on demand it resolves that instance back to its ExpressionRepoItem.
 */
using System;
using WelreVio.Program;

namespace WelreVio.Expressions
{
    internal class UndoExpressionInstanceLocator: UndoInstanceLocator
    {
        /// <summary>
        /// Static so that it can run inside the base constructor call; it rejects a null
        /// description, and one without an instance, before the base receives the instance.
        /// </summary>
        private static FilterInstance CtorGetInstance(ExpressionRepoItem desc)
        {
            if (desc == null)
            {
                throw new ArgumentNullException("desc");
            }
            if (desc.Instance == null)
            {
                throw new ArgumentException("Expressions block description without instance passed to expression undo locator.");
            }
            return desc.Instance;
        }

        public UndoExpressionInstanceLocator(ExpressionRepoItem desc)
            :base(CtorGetInstance(desc))
        {
        }

        public ExpressionRepoItem GetExpressionDesc()
        {
            FilterInstance instance = GetInstance();
            // Throws if the located instance's FilterType is not an ExpressionRepoItem.
            ExpressionRepoItem desc = instance.FilterType as ExpressionRepoItem;
            if (desc == null)
            {
                throw new InvalidOperationException(String.Format(
                    "Instance \"{0}\" is not an expressions block.",
                    instance.FullLocationDescription));
            }
            return desc;
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as UndoExpressionInstanceLocator);
        }

        /// <summary>
        /// Delegates to the base so that equal locators hash alike; the edit actions compare
        /// locators with Equals when collapsing.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
