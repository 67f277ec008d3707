namespace UpsGen2Lib.Protocols.BinaryProtocol
{
    /// <summary>
    /// A whole frame: start byte, header, data and end byte. A new packet starts with the
    /// protocol's start and end byte.
    /// </summary>
    public struct BinaryTransferPacket
    {
        public byte startByte;
        public BinaryDataPacket dataPacket;
        public byte endByte;

        public BinaryTransferPacket()
        {
            startByte = BinaryProtocol.startByte[0];
            dataPacket = new BinaryDataPacket();
            endByte = BinaryProtocol.endByte[0];
        }
    }
}
