namespace UpsGen2Lib.Protocols.BinaryProtocol
{
    /// <summary>
    /// Outcome of the last frame the protocol handled.
    /// </summary>
    public enum Errors
    {
        OK,
        INVALID,
    }
}
