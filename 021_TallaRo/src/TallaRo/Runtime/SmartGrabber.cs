namespace TallaRo.Runtime
{
    /// <summary>
    /// Stand-in for the maker's smart grabber, which keeps grabbing camera images for a remote client while no program
    /// runs (the "Enable smart grabber" setting of the remote control). The camera layer here (stubs/GenICam) has no
    /// cameras, so it only keeps whether it runs.
    /// </summary>
    internal static class SmartGrabber
    {
        public static bool IsRunning { get; private set; }

        public static void Start()
        {
            IsRunning = true;
        }

        public static void Stop()
        {
            IsRunning = false;
        }
    }
}
