/*
 * Factory for the deep learning plugin's parts: a DeepLearningForm as the view, a
 * ServerCommunication, a ServiceHelper, and a controller wired from them.
 */
using TallaRo.Data.Dialogs.DeepLearning.Communication;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal class DeepLearningPluginCreator : IDeepLearningPluginCreator
    {
        public IDeepLearningPluginView CreateView()
        {
            return new DeepLearningForm();
        }

        public IServerCommunication CreateServerCommunication()
        {
            return new ServerCommunication();
        }

        public IServiceHelper CreateServiceHelper()
        {
            return new ServiceHelper();
        }

        /// <summary>
        /// The view and communication go through the controller's constructor, while the service
        /// helper is attached afterwards with SetServiceHelper before the controller is returned.
        /// </summary>
        public DeepLearningController CreateController(IDeepLearningPluginView view, IServerCommunication communication, IServiceHelper service)
        {
            var dc = new DeepLearningController(view, communication);

            dc.SetServiceHelper(service);
            return dc;
        }
    }
}
