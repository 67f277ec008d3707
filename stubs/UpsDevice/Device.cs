// A plain stand-in for the UPS device, not its firmware: it opens the far end of a serial link at
// 38400 8N1, answers request frames (0x01 | size | index | command | data | 0x04) from the values
// it was given and logs every frame it receives and sends in hex.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;

namespace UpsDevice
{
    public sealed class Device : IDisposable
    {
        const byte Start = 0x01, End = 0x04;
        const byte UpsIndex = 1, ServiceIndex = 6, ParameterIndex = 7;
        const byte ResetParameters = 0x7A, GetLoadedBattery = 0x24, SetBatteryEeprom = 0x25, GetBatteryFromEeprom = 0x26;

        /// <summary>
        /// A parameter record: id, min, max, standard value, enabled, value.
        /// </summary>
        sealed class Parameter
        {
            public byte Id, Enabled;
            public ushort Min, Max, Std, Value;

            public byte[] Record() => new[] { Id }
                .Concat(BitConverter.GetBytes(Min)).Concat(BitConverter.GetBytes(Max))
                .Concat(BitConverter.GetBytes(Std)).Append(Enabled)
                .Concat(BitConverter.GetBytes(Value)).ToArray();
        }

        readonly Dictionary<(byte, byte), byte[]> values = new Dictionary<(byte, byte), byte[]>();
        readonly SortedDictionary<byte, Parameter> parameters = new SortedDictionary<byte, Parameter>();
        byte[]? batteryData;

        readonly SerialPort port;
        readonly Action<string> log;
        readonly Thread reader;
        volatile bool running = true;

        /// <summary>
        /// Values file: one line per reply, "index command payload", the payload as hex bytes or
        /// "quoted text"; a parameter record as "7 id min max std enabled value". Numbers are
        /// decimal or 0x hex; lines starting with # are comments.
        /// </summary>
        public Device(string portName, string valuesFile, Action<string> log)
        {
            this.log = log;
            foreach (string raw in File.ReadAllLines(valuesFile))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith('#'))
                    continue;

                string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                byte index = (byte)Number(parts[0]), command = (byte)Number(parts[1]);
                string rest = parts.Length > 2 ? parts[2].Trim() : string.Empty;
                if (index == ParameterIndex)
                {
                    ushort[] p = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => (ushort)Number(n)).ToArray();
                    parameters[command] = new Parameter { Id = command, Min = p[0], Max = p[1], Std = p[2], Enabled = (byte)p[3], Value = p[4] };
                }
                else
                {
                    values[(index, command)] = rest.StartsWith('"')
                        ? Encoding.ASCII.GetBytes(rest.Trim('"'))
                        : Convert.FromHexString(rest.Replace(" ", string.Empty));
                }
            }

            port = new SerialPort(portName, 38400, Parity.None, 8, StopBits.One) { ReadTimeout = 100 };
            port.Open();
            reader = new Thread(Run) { IsBackground = true };
            reader.Start();
        }

        static int Number(string text) =>
            text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt32(text, 16) : int.Parse(text);

        void Run()
        {
            List<byte> buffer = new List<byte>();
            byte[] chunk = new byte[256];
            while (running)
            {
                try
                {
                    buffer.AddRange(chunk.Take(port.Read(chunk, 0, chunk.Length)));
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception) when (!running)
                {
                    break;
                }

                // Take each whole frame from the buffer; bytes before a start byte and frames with
                // a wrong end byte are dropped.
                while (true)
                {
                    int start = buffer.IndexOf(Start);
                    buffer.RemoveRange(0, start < 0 ? buffer.Count : start);
                    if (buffer.Count < 2 || buffer.Count < buffer[1] + 2)
                        break;

                    byte[] frame = buffer.GetRange(0, buffer[1] + 2).ToArray();
                    if (buffer[1] < 3 || frame[^1] != End)
                    {
                        buffer.RemoveAt(0);
                        continue;
                    }
                    buffer.RemoveRange(0, frame.Length);
                    log("rx " + Convert.ToHexString(frame));

                    byte[]? reply = Answer(frame[2], frame[3], frame[4..^1]);
                    if (reply != null)
                        Send(frame[2], frame[3], reply);
                }
            }
        }

        /// <summary>
        /// The reply payload to a request, or null for none.
        /// </summary>
        byte[]? Answer(byte index, byte command, byte[] data)
        {
            if (index == ServiceIndex && (command == GetLoadedBattery || command == GetBatteryFromEeprom))
                return batteryData;

            if (index == ParameterIndex)
            {
                if (data.Length == 0 && command == 0)
                    return parameters.Values.SelectMany(p => p.Record()).ToArray();
                if (!parameters.TryGetValue(command, out Parameter? parameter))
                    return null;
                if (data.Length > 0)
                {
                    parameter.Enabled = data[0];
                    parameter.Value = BitConverter.ToUInt16(data, 1);
                }
                return parameter.Record();
            }

            if (data.Length == 0)
            {
                if (index == UpsIndex && command == ResetParameters)
                {
                    foreach (Parameter parameter in parameters.Values)
                        parameter.Value = parameter.Std;
                    return null;
                }
                return values.GetValueOrDefault((index, command));
            }

            if (index == ServiceIndex && command == SetBatteryEeprom)
            {
                batteryData = data;
                return new byte[] { 0 };
            }

            values[(index, command)] = data;
            return data;
        }

        void Send(byte index, byte command, byte[] payload)
        {
            byte[] frame = new[] { Start, (byte)(payload.Length + 3), index, command }.Concat(payload).Append(End).ToArray();
            port.Write(frame, 0, frame.Length);
            log("tx " + Convert.ToHexString(frame));
        }

        public void Dispose()
        {
            running = false;
            reader.Join();
            port.Close();
        }
    }
}
