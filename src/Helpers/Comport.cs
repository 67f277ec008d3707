using System;
using System.Collections.Generic;
using System.IO;

namespace UpsGen2Lib.Helpers
{
    /// <summary>
    /// Finds serial ports by the USB device behind them.
    /// </summary>
    public static class Comport
    {
        const String SysClassTty = "/sys/class/tty";

        /// <summary>
        /// Returns the serial ports of the USB devices with this vendor and product id (hex, case
        /// ignored), named as SerialPortStream.GetPortNames names them, e.g. /dev/ttyACM0.
        /// </summary>
        public static List<String> ComPortNames(String vid, String pid)
        {
            List<String> ports = new List<String>();

            if (!Directory.Exists(SysClassTty))
                return ports;

            foreach (String tty in Directory.GetDirectories(SysClassTty))
            {
                // Each entry links to the port's place under /sys/devices; its ancestors lead up
                // to the USB device that holds the ids.
                DirectoryInfo? dir = new DirectoryInfo(tty);
                dir = dir.ResolveLinkTarget(true) as DirectoryInfo ?? dir;
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "idVendor")))
                    dir = dir.Parent;

                if (dir != null &&
                    String.Equals(File.ReadAllText(Path.Combine(dir.FullName, "idVendor")).Trim(), vid, StringComparison.OrdinalIgnoreCase) &&
                    String.Equals(File.ReadAllText(Path.Combine(dir.FullName, "idProduct")).Trim(), pid, StringComparison.OrdinalIgnoreCase))
                {
                    ports.Add("/dev/" + Path.GetFileName(tty));
                }
            }
            return ports;
        }
    }
}
