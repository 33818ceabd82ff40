using Google.Protobuf;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Represents request sent to the server. Contains request parameters and fields that store result from server response. 
    /// </summary>
    public interface IRequest
    {
        /// <summary>
        /// Gets the error message from the server response. Empty string denotes no error.
        /// </summary>
        string ErrorMessage { get; }

        /// <summary>
        /// Gets a value indicated wheter the server is in the continued state after indicating an error. Dentes wheter the response starts with CONTINUE.
        /// </summary>
        bool IsCancelled { get; }

        /// <summary>
        /// Serializes request parameters to sent out to the server.
        /// </summary>
        /// <returns>Serialized representation of request.</returns>
        byte[] Serialize();

        /// <summary>
        /// Parses server answer fetching result of the request operation.
        /// </summary>
        /// <param name="data">Raw response sent from server.</param>
        void ProcessAnswer(byte[] data);
    }
}
