// A plain stand-in for the UPS device, not its firmware: it answers the library's request frames
// from a values file. Usage: dotnet run --project stubs/UpsDevice -- <port> [values file]
using System;
using System.IO;
using System.Threading;
using UpsDevice;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: UpsDevice <port> [values file]");
    return 2;
}

string values = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "ups-values.txt");
using Device device = new Device(args[0], values, Console.WriteLine);
Console.WriteLine($"open {args[0]}");
Thread.Sleep(Timeout.Infinite);
return 0;
