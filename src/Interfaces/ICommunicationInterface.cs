namespace UpsGen2Lib.Interfaces
{
    /// <summary>
    /// The byte link a protocol sends and receives through.
    /// </summary>
    public interface ICommunicationInterface
    {
        /// <summary>
        /// Sends the first length bytes of data.
        /// </summary>
        /// <returns>The number of bytes sent</returns>
        int sendBytes(byte[] data, int length);

        /// <summary>
        /// Reads up to length bytes into a new array.
        /// </summary>
        /// <returns>The number of bytes read</returns>
        int getBytes(out byte[] data, int length);

        /// <summary>
        /// Reads one byte.
        /// </summary>
        byte getByte();

        /// <summary>
        /// Returns the number of received bytes waiting to be read.
        /// </summary>
        int getRxCount();
    }
}
