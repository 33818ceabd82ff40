/*
 * Treats a candidate as empty when it is null or lacks its input or output port.
 */
namespace WelreVio.Program.Autoconnect
{
    public static class ConnectionCandidateExtensions
    {
        public static bool IsEmpty(this ConnectionCandidate candidate)
        {
            return candidate?.Input == null || candidate?.Output == null;
        }
    }
}
