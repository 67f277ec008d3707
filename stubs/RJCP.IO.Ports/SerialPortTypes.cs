// Part of the replacement for the SerialPortStream package (see SerialPortStream.cs): the enums,
// event arguments and port description that UpsGen2Lib uses, mapped onto System.IO.Ports.
using System;

namespace RJCP.IO.Ports
{
    public enum StopBits
    {
        One = System.IO.Ports.StopBits.One,
    }

    public enum Parity
    {
        None = System.IO.Ports.Parity.None,
    }

    public enum SerialError
    {
        RXOver = System.IO.Ports.SerialError.RXOver,
        Overrun = System.IO.Ports.SerialError.Overrun,
        RXParity = System.IO.Ports.SerialError.RXParity,
        Frame = System.IO.Ports.SerialError.Frame,
        TXFull = System.IO.Ports.SerialError.TXFull,
    }

    public class SerialDataReceivedEventArgs : EventArgs
    {
    }

    public class SerialErrorReceivedEventArgs : EventArgs
    {
        public SerialErrorReceivedEventArgs(SerialError eventType) => EventType = eventType;

        public SerialError EventType { get; }
    }

    public class PortDescription
    {
        public PortDescription(string port, string description)
        {
            Port = port;
            Description = description;
        }

        public string Port { get; }
        public string Description { get; }
    }
}
