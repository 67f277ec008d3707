using System.Runtime.InteropServices;

namespace UpsGen2Lib.Protocols.BinaryProtocol
{
    /// <summary>
    /// The three header bytes of a frame; SizeOfPacket counts them and the data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BinaryPacketHeader
    {
        public byte SizeOfPacket;
        public byte CmdDeviceIndex;
        public byte Command;
    }
}
