using System.Collections.Generic;


namespace WelreVio.Data
{
    /// <summary>
    /// Resources are provided by a class implementing this interface.
    /// </summary>
    public interface IEditorResourcesProvider
    {
        /// <summary>
        /// Gets a list of currently available resources. Returned resources may be directly modified.
        /// </summary>
        /// <param name="resourcable">object on which method is called.</param>
        /// <returns>List of available resources</returns>
        List<IDataResource> GetResources(IResourceable resourcable);

        /// <summary>
        /// Sets default background image resource (typically not changed by user).
        /// </summary>
        /// <param name="resourcable">object on which method is called.</param>
        /// <param name="backgroundImage">default background image resource. <see langword="null"/> if is not defined.</param>
        void SetDefaultBackgroundImage(IResourceable resourcable, BackgroundImageResource backgroundImage);

        /// <summary>
        /// Sets default coordinate system resource (used also by user).
        /// </summary>
        /// <param name="resourcable">object on which method is called.</param>
        /// <param name="usedSystemResource">coordinate system resource used by default.</param>
        /// <param name="allCoordinateSystems">list of all coordinate systems, that can be selected in coordinate system resource usage manager.</param>
        void SetDefaultCoordinateSystem(IResourceable resourcable, IDataResource usedSystemResource, IEnumerable<CoordinateSystemResource> allCoordinateSystems);

        /// <summary>
        /// Gets last editor state for provided dialog.
        /// </summary>
        /// <param name="resourcable">instance of VideoStreamEditor</param>
        /// <returns>editor state. <see langword="null"/> if there is no content for provided dialog.</returns>
        IEditorState GetEditorState(IResourceable resourcable);

        /// <summary>
        /// Avoids repeatedly calculating light effects - saves underlying calculations for new resources.
        /// </summary>
        /// <param name="resourcable">Resources provider needs to know which VideoStreamEditor sent the state.</param>
        /// <param name="state">light effects in state.</param>
        void SetEditorState(IResourceable resourcable, IEditorState state);
    }
}
