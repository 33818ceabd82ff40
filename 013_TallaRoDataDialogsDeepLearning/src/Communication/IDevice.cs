/*
 * Contract for an object with a settable name and integer id.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{
    public interface IDevice
    {
        string Name { get; set; }
        int Id { get; set; }
    }
}
