namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Defines how the classes colors should be drawn.
    /// </summary>
    public enum DisplayModes
    {
        /// <summary>
        /// Draw colors only for the selected class, the rest is drawn as white.
        /// </summary>
        SingleClass,

        /// <summary>
        /// Use colors for all classes.
        /// </summary>
        AllClasses,
        
        /// <summary>
        /// Do not draw any colors, only the elements (instances, points).
        /// </summary>
        NoClasses
    }
}
