namespace UpsGen2Lib.Protocols.BinaryProtocol
{
    /// <summary>
    /// Header and data of a frame, without its start and end byte.
    /// </summary>
    public struct BinaryDataPacket
    {
        public BinaryPacketHeader Header;
        public byte[] Data;
    }
}
