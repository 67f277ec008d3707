// Replacement for the SerialPortStream package (RJCP.IO.Ports), which the package registry does
// not serve here. It carries only the members that UpsGen2Lib calls and hands the real serial I/O
// to System.IO.Ports.
using System;
using System.IO;
using System.Linq;

namespace RJCP.IO.Ports
{
    /// <summary>
    /// A serial port opened by name, read and written as a stream of bytes.
    /// </summary>
    public class SerialPortStream
    {
        private readonly System.IO.Ports.SerialPort port = new System.IO.Ports.SerialPort();
        private bool dtrEnable;

        public SerialPortStream()
        {
            port.DataReceived += (sender, e) => DataReceived?.Invoke(this, new SerialDataReceivedEventArgs());
            port.ErrorReceived += (sender, e) => ErrorReceived?.Invoke(this, new SerialErrorReceivedEventArgs((SerialError)e.EventType));
        }

        public SerialPortStream(string port, int baud) : this()
        {
            PortName = port;
            BaudRate = baud;
        }

        public event EventHandler<SerialDataReceivedEventArgs> DataReceived;
        public event EventHandler<SerialErrorReceivedEventArgs> ErrorReceived;

        public string PortName { get => port.PortName; set => port.PortName = value; }
        public int BaudRate { get => port.BaudRate; set => port.BaudRate = value; }
        public int DataBits { get => port.DataBits; set => port.DataBits = value; }
        public StopBits StopBits { get => (StopBits)port.StopBits; set => port.StopBits = (System.IO.Ports.StopBits)value; }
        public Parity Parity { get => (Parity)port.Parity; set => port.Parity = (System.IO.Ports.Parity)value; }
        public int ReadTimeout { get => port.ReadTimeout; set => port.ReadTimeout = value; }
        public int WriteTimeout { get => port.WriteTimeout; set => port.WriteTimeout = value; }
        public bool IsOpen => port.IsOpen;

        /// <summary>
        /// Kept here and applied once the port is open, since System.IO.Ports refuses to open a
        /// line without modem control (a pseudo-terminal) when DTR was set before.
        /// </summary>
        public bool DtrEnable
        {
            get => dtrEnable;
            set
            {
                dtrEnable = value;
                ApplyDtr();
            }
        }

        public int BytesToRead => port.IsOpen ? port.BytesToRead : 0;
        public int BytesToWrite => port.IsOpen ? port.BytesToWrite : 0;

        public void Open()
        {
            port.Open();
            ApplyDtr();
        }

        public void Close() => port.Close();

        /// <summary>
        /// Legal while closed: there is nothing buffered then.
        /// </summary>
        public void DiscardInBuffer()
        {
            if (port.IsOpen)
                port.DiscardInBuffer();
        }

        public void DiscardOutBuffer()
        {
            if (port.IsOpen)
                port.DiscardOutBuffer();
        }

        public int ReadByte() => port.ReadByte();
        public int Read(byte[] buffer, int offset, int count) => port.Read(buffer, offset, count);
        public void WriteByte(byte value) => port.Write(new[] { value }, 0, 1);
        public void Write(byte[] buffer, int offset, int count) => port.Write(buffer, offset, count);

        public static string[] GetPortNames() => System.IO.Ports.SerialPort.GetPortNames();

        /// <summary>
        /// The ports of GetPortNames, each described by its USB product name where it has one.
        /// </summary>
        public static PortDescription[] GetPortDescriptions()
        {
            return GetPortNames().Select(name =>
            {
                string product = $"/sys/class/tty/{Path.GetFileName(name)}/device/../product";
                return new PortDescription(name, File.Exists(product) ? File.ReadAllText(product).Trim() : string.Empty);
            }).ToArray();
        }

        private void ApplyDtr()
        {
            if (!port.IsOpen)
                return;
            try
            {
                port.DtrEnable = dtrEnable;
            }
            catch (IOException)
            {
                // The line has no modem control (a pseudo-terminal); it works on without DTR.
            }
        }
    }
}
