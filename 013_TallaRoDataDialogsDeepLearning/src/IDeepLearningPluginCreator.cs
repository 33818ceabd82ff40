/*
 * Factory for the plugin's parts. CreateController takes a view, a server communication and a
 * service helper, which are the products of the other three factory methods.
 */
namespace TallaRo.Data.Dialogs.DeepLearning
{
    interface IDeepLearningPluginCreator
    {
        IDeepLearningPluginView CreateView();
        IServerCommunication CreateServerCommunication();
        IServiceHelper CreateServiceHelper();
        DeepLearningController CreateController(IDeepLearningPluginView view, IServerCommunication communication, IServiceHelper service);
    }
}
