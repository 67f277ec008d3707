using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using UpsGen2Lib.Upsi_2406_1208;

namespace UpsGen2Lib.Tests
{
    /// <summary>
    /// A socat pseudo-terminal pair: the library opens LibraryEnd, the device side DeviceEnd.
    /// </summary>
    public sealed class PtyPair : IDisposable
    {
        readonly Process socat;
        readonly DirectoryInfo dir = Directory.CreateTempSubdirectory("ups-");

        public string LibraryEnd { get; }
        public string DeviceEnd { get; }

        public PtyPair()
        {
            LibraryEnd = Path.Combine(dir.FullName, "host");
            DeviceEnd = Path.Combine(dir.FullName, "ups");
            socat = Process.Start("socat", $"pty,raw,echo=0,link={LibraryEnd} pty,raw,echo=0,link={DeviceEnd}");
            if (!Wait.Until(() => File.Exists(LibraryEnd) && File.Exists(DeviceEnd)))
                throw new InvalidOperationException("socat made no pseudo-terminal pair");
        }

        public void Dispose()
        {
            socat.Kill();
            socat.WaitForExit();
            dir.Delete(true);
        }
    }

    public static class Wait
    {
        public static bool Until(Func<bool> condition, int milliseconds = 3000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Thread.Sleep(10);
            }
            return true;
        }
    }

    /// <summary>
    /// The library connected to one end of a pair, as a program would connect it. On the other
    /// end the test plays the device through Device, or the device stand-in answers and its log
    /// lands in Frames.
    /// </summary>
    public sealed class Connection : IDisposable
    {
        public PtyPair Pair { get; } = new PtyPair();
        public Upsi_2406_1208.Upsi_2406_1208 Ups { get; } = new Upsi_2406_1208.Upsi_2406_1208();
        public SerialPort? Device { get; }
        public ConcurrentQueue<string> Frames { get; } = new ConcurrentQueue<string>();
        readonly UpsDevice.Device? standIn;

        public Connection(bool standIn = false)
        {
            if (standIn)
                this.standIn = new UpsDevice.Device(Pair.DeviceEnd, Path.Combine(AppContext.BaseDirectory, "ups-values.txt"), Frames.Enqueue);
            else
            {
                Device = new SerialPort(Pair.DeviceEnd, 38400) { ReadTimeout = 3000 };
                Device.Open();
            }
            Ups.ConnectVcom(Pair.LibraryEnd);
            Ups.Init();
        }

        /// <summary>
        /// Waits until the stand-in has received this frame (hex, upper case).
        /// </summary>
        public bool Received(string frame) => Wait.Until(() => Frames.Contains("rx " + frame));

        /// <summary>
        /// Reads one frame the library sent: start byte, size, then size more bytes.
        /// </summary>
        public byte[] ReadFrame()
        {
            byte[] head = Read(2);
            return head.Concat(Read(head[1])).ToArray();
        }

        public byte[] Read(int count)
        {
            byte[] data = new byte[count];
            for (int done = 0; done < count;)
                done += Device!.Read(data, done, count - done);
            return data;
        }

        public void Write(params byte[] data) => Device!.Write(data, 0, data.Length);

        public void Dispose()
        {
            Ups.StopTransfer();
            Ups.DiconnectPort();
            standIn?.Dispose();
            Device?.Close();
            Pair.Dispose();
        }
    }
}
