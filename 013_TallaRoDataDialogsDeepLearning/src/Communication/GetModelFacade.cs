/*
 * Delegate whose ref parameter lets the callee read and replace a caller-supplied object.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{
    internal delegate void GetModelFacade(ref object facade);
}
