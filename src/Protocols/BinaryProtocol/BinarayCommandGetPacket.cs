using System.Runtime.InteropServices;

namespace UpsGen2Lib.Protocols.BinaryProtocol
{
    /// <summary>
    /// A request without data, 5 bytes as marshalled: start byte, header, end byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BinarayCommandGetPacket
    {
        public byte startByte;
        public BinaryPacketHeader Header;
        public byte endByte;

        public BinarayCommandGetPacket()
        {
            startByte = BinaryProtocol.startByte[0];
            Header = new BinaryPacketHeader();
            endByte = BinaryProtocol.endByte[0];
        }
    }
}
