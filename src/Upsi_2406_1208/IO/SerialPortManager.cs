using System;
using RJCP.IO.Ports;
using UpsGen2Lib.Interfaces;

namespace UpsGen2Lib.Upsi_2406_1208.IO
{
    /// <summary>
    /// Wraps one SerialPortStream; when a read or write fails, the port is closed instead of
    /// throwing, so callers must check IsOpen to notice the failure.
    /// </summary>
    public class SerialPortManager : ICommunicationInterface
    {
        /// <summary>
        /// Serial Port
        /// </summary>
        private SerialPortStream serialPortStream;

        /// <summary>
        /// Class constructor
        /// </summary>
        public SerialPortManager()
        {
            // Port name, baud rate and framing must be set through the properties before OpenPort.
            this.serialPortStream = new SerialPortStream();
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="portname">Portname to open</param>
        /// <param name="baudrate">baudrate</param>
        public SerialPortManager(string portname, int baudrate)
        {
            // Framing is fixed at 8N1 for the UPS protocol; only name and baud rate vary.
            this.serialPortStream = new SerialPortStream(portname, baudrate)
            {
                // Fixed UPS Protokol Settings 
                DataBits = 8,
                StopBits = StopBits.One,
                Parity = Parity.None
            };

        }

        public bool IsOpen => this.serialPortStream.IsOpen;

        public string PortName { get => serialPortStream.PortName; set => serialPortStream.PortName = value; }

        public int Baudrate { get => serialPortStream.BaudRate; set => serialPortStream.BaudRate = value; }

        public int DataBits { get => serialPortStream.DataBits; set => serialPortStream.DataBits = value; }

        public StopBits StopBits
        {
            get => serialPortStream.StopBits;
            set => serialPortStream.StopBits = value;
        }

        public Parity Parity
        {
            get => serialPortStream.Parity;
            set => serialPortStream.Parity = value;
        }

        public bool DtrEnable
        {
            get => serialPortStream.DtrEnable;
            set => serialPortStream.DtrEnable = value;
        }

        /// <summary>
        /// Handlers are attached directly to the stream, so they run on its event thread and not on
        /// the caller's.
        /// </summary>
        public event EventHandler<SerialDataReceivedEventArgs> DataReceived
        {
            add {
                serialPortStream.DataReceived += value;
            }
            remove {
                serialPortStream.DataReceived -= value;
            }
        }

        public event EventHandler<SerialErrorReceivedEventArgs> ErrorReceived
        {
            add {
                serialPortStream.ErrorReceived += value;
            }
            remove {
                serialPortStream.ErrorReceived -= value;
            }
        }

        /// <summary>
        /// Öffne den Port
        /// </summary>
        public void OpenPort()
        {
            // Buffers are cleared before opening so no stale bytes from an earlier session are
            // parsed.
            this.serialPortStream.DiscardInBuffer();
            this.serialPortStream.DiscardOutBuffer();
            // Timeouts of 50 ms make a silent device throw quickly; in the read and write methods
            // below, that throw closes the port.
            this.serialPortStream.WriteTimeout = 50;
            this.serialPortStream.ReadTimeout = 50;
            this.serialPortStream.Open();

        }

        /// <summary>
        /// Schließe den Port
        /// </summary>
        public void ClosePort()
        {
            this.serialPortStream.Close();
        }

        /// <summary>
        /// PortDescription array des Systems holen
        /// </summary>
        /// <returns></returns>
        public PortDescription[] GetPortDescription()
        {
           return SerialPortStream.GetPortDescriptions();
        }
        /// <summary>
        /// PortNames des Systems holen
        /// </summary>
        /// <returns></returns>
        public string[] GetPortNames()
        {
            return SerialPortStream.GetPortNames();
        }


        /// <summary>
        /// Clears the rx buffer of the serial port
        /// </summary>
        public void FlushRxBuffer()
        {
            this.serialPortStream.DiscardInBuffer();
        }

        /// <summary>
        /// Clears the tx buffer of the serial port
        /// </summary>
        public void FlushTxBuffer()
        {
            this.serialPortStream.DiscardOutBuffer();
        }


        /// <summary>
        /// Get a byte from the serial port
        /// </summary>
        /// <returns></returns>
        public byte getByte()
        {
            try
            {
                // ReadByte returns -1 at end of stream, and the cast turns it into 255.
                return (byte)this.serialPortStream.ReadByte();
            }
            catch (Exception)
            {
                ClosePort();
                // 0 is also a valid data byte, so a failure can only be told apart from data by
                // IsOpen being false afterwards.
                return 0;
            }
        }

        /// <summary>
        /// Get bytes from the serial port
        /// </summary>
        /// <returns></returns>
        public int getBytes(out byte[] data, int length)
        {
            try
            {
                // Read may return fewer than length bytes; the unfilled end of the array stays
                // zero, so callers must use the return value.
                data = new byte[length];
                return this.serialPortStream.Read(data, 0, length);
            }
            catch (Exception)
            {
                ClosePort();
                // On failure data is null, not empty, so callers must check it before use.
                data = null;
                return 0;
            }

        }

        /// <summary>
        /// Returns the number of bytes in the rx buffer
        /// </summary>
        /// <returns></returns>
        public int getRxCount()
        {
            return this.serialPortStream.BytesToRead;
        }

        /// <summary>
        /// Returns the number of bytes in the tx buffer
        /// </summary>
        /// <returns></returns>
        public int getTxCount()
        {
            return this.serialPortStream.BytesToWrite;
        }

        /// <summary>
        /// Send a byte to another device
        /// </summary>
        public void sendByte(byte data)
        {
            try
            {
                this.serialPortStream.WriteByte(data);
            }
            catch (Exception)
            {
                ClosePort();
            }

        }

        /// <summary>
        /// Sendet Bytes/ Bytearray an Target
        /// </summary>
        /// <param name="data">Sendedaten</param>
        /// 
        /// <param name="length">Länge der SendDaten</param>
        /// <returns></returns>
        public int sendBytes(byte[] data, int length)
        {

            // A closed port yields 0 at once, with no exception, which looks the same as a failed
            // write.
            if (!IsOpen)
                return 0;

            try
            {

                // length must not exceed data.Length; an argument exception here is also caught
                // and closes the port.
                this.serialPortStream.Write(data, 0, length);

                // Returns the requested length, since Write either writes everything or throws.
                return length;
            }
            catch
            {
                ClosePort();
                return 0;
            }

        }
    }
}
