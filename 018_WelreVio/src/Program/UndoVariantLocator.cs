/*
 * Identifies a variant by its owning macrofilter, held by the base locator, and by its label, so
 * the variant can be found again with GetVariant. Equality and hashing combine the base locator
 * with the label.
 */
using System;

namespace WelreVio.Program
{
    class UndoVariantLocator : UndoMacroLocator
    {
        private VariantLabel label;

        public UndoVariantLocator(MacrofilterVariant variant)
            : base(variant.ParentMacro)
        {
            this.label = variant.Label;
        }

        public MacrofilterVariant GetVariant()
        {
            var macrofilter = GetMacro();
            // The variant is looked up again by label on each call rather than held, so GetVariant
            // resolves whatever variant currently carries that label.
            var variant = macrofilter.FindVariant(label);
            if (variant == null)
            {
                // A missing label throws instead of returning null.
                throw new InvalidOperationException(
                    string.Format("Unable to locate variant \"{0}\" of macrofilter \"{1}\".", label, macrofilter.FullLocationDescription));
            }
            return variant;
        }

        #region Equality

        protected bool Equals(UndoVariantLocator other)
        {
            return base.Equals(other) && label == other.label;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() ^ label.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as UndoVariantLocator);
        }

        #endregion
    }
}
