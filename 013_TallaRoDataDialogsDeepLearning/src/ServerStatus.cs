/*
 * Server states; Offline is 0, so a default value reads as Offline.
 */
namespace TallaRo.Data.Dialogs.DeepLearning
{
    public enum ServerStatus
    {
        Offline,
        Online,
        Unknown,
        InvalidProtocolVersion,
        Initializing,
        Disabled
    }
}
