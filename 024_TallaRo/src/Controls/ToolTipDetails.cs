namespace TallaRo.Controls
{
    public partial struct ToolTipDetails<T>
    {
        /// <summary>
        /// True for <see cref="Empty"/>: only the default value has no control, as the constructor
        /// requires one.
        /// </summary>
        public bool IsEmpty => Control == null;
    }
}
