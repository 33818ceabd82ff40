namespace ZENLEVIO.Common
{
    /// <summary>
    /// A window or control whose texts <see cref="Translator"/> sets again when the language changes.
    /// </summary>
    public interface ITranslatableControl
    {
        void Retranslate();
        bool IsTranslatableControlDisposed();
    }
}
