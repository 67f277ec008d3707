using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using UpsGen2Lib.Interfaces;

namespace UpsGen2Lib.Protocols.BinaryProtocol
{
    /// <summary>
    /// Frames and parses the binary protocol of the UPS, the same frame both ways:
    /// start byte | size | device index | command | data (size - 3 bytes) | end byte.
    /// </summary>
    public class BinaryProtocol
    {
        #region properties

        public const int SizeOfBinaryHeader = 3;
        public static byte[] startByte = { 0x01 };
        public static byte[] endByte = { 0x04 };

        /// <summary>
        /// How long the parser waits for the rest of a frame to be buffered.
        /// </summary>
        const int FrameTimeoutMs = 500;

        public ICommunicationInterface ComInterface = null!;

        /// <summary>
        /// Holds the header of the frame being parsed while the callback runs.
        /// </summary>
        public BinaryTransferPacket transferPacket = new BinaryTransferPacket();

        public Errors Error;

        ICallbackFunction? callback;

        /// <summary>
        /// Receive events can overlap; one parse runs at a time.
        /// </summary>
        readonly object parseLock = new object();

        #endregion

        public void connectCallbackFunction(ICallbackFunction callbackFunction)
        {
            callback = callbackFunction;
        }

        public void connectInterface(ICommunicationInterface comInterface)
        {
            ComInterface = comInterface;
        }

        /// <summary>
        /// Parses the buffered frames: skips bytes up to a start byte, reads the header into
        /// transferPacket and, once data and end byte are buffered, calls the callback, whose
        /// handler reads them. Only bytes already buffered are read, since a read that times out
        /// closes the port.
        /// </summary>
        public void ProtocolHandler()
        {
            lock (parseLock)
            {
                while (ComInterface.getRxCount() > 0)
                {
                    if (ComInterface.getByte() != startByte[0])
                        continue;

                    if (!WaitForBytes(SizeOfBinaryHeader))
                    {
                        Error = Errors.INVALID;
                        continue;
                    }

                    ComInterface.getBytes(out byte[] header, SizeOfBinaryHeader);
                    if (header == null)
                        return;
                    transferPacket.dataPacket.Header = ConvertBytesToStruct<BinaryPacketHeader>(header);

                    int size = transferPacket.dataPacket.Header.SizeOfPacket - SizeOfBinaryHeader;
                    if (size < 0 || !WaitForBytes(size + endByte.Length))
                    {
                        Error = Errors.INVALID;
                        continue;
                    }

                    callback?.callbackFunction(this);
                }
            }
        }

        private bool WaitForBytes(int count)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (ComInterface.getRxCount() < count)
            {
                if (watch.ElapsedMilliseconds > FrameTimeoutMs)
                    return false;
                Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>
        /// The struct's bytes as marshalled.
        /// </summary>
        public static byte[] ConvertStructToBytes<T>(T structure) where T : struct
        {
            byte[] bytes = new byte[Marshal.SizeOf<T>()];
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(structure, handle.AddrOfPinnedObject(), false);
            }
            finally
            {
                handle.Free();
            }
            return bytes;
        }

        /// <summary>
        /// Reads a struct from its marshalled bytes; a shorter array leaves the rest of the struct
        /// zero, a longer one is cut.
        /// </summary>
        public static T ConvertBytesToStruct<T>(byte[] data) where T : struct
        {
            byte[] bytes = new byte[Marshal.SizeOf<T>()];
            Array.Copy(data, bytes, Math.Min(data.Length, bytes.Length));
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                return Marshal.PtrToStructure<T>(handle.AddrOfPinnedObject());
            }
            finally
            {
                handle.Free();
            }
        }

        /// <summary>
        /// The frame of a packet: start byte, header, data, end byte.
        /// </summary>
        /// <returns>null when the packet has no data or its size does not match the data</returns>
        public static byte[]? GetByteStreamFromTransferpacket(BinaryTransferPacket packet)
        {
            byte[] data = packet.dataPacket.Data;
            if (data == null || packet.dataPacket.Header.SizeOfPacket != SizeOfBinaryHeader + data.Length)
                return null;

            return new[] { packet.startByte }
                .Concat(ConvertStructToBytes(packet.dataPacket.Header))
                .Concat(data)
                .Concat(new[] { packet.endByte })
                .ToArray();
        }
    }
}
