/*
 * Ties the serial link to the command handler for the UPS. The constructor builds the shared data
 * container and hands it to CommandHandler, and Init later gives the handler the port. A
 * connection is opened either with ConnectVcom, where the port is found by vendor and product ID
 * or named by the caller, or with ConnectRS232. Both use 38400 baud, 8 data bits, no parity and
 * one stop bit, and report the result in DeviceInformation.IsConnected. StartTransfer reads the
 * device information and all parameters once, then starts the two polling timers, and StopTransfer
 * stops them.
 */
using System;
using System.Collections.Generic;
using UpsGen2Lib.Helpers;
using UpsGen2Lib.Upsi_2406_1208.CommandHandler;
using UpsGen2Lib.Upsi_2406_1208.DataObjects;
using UpsGen2Lib.Upsi_2406_1208.IO;

namespace UpsGen2Lib.Upsi_2406_1208
{
    public class Upsi_2406_1208
    {
        public SerialPortManager SerialPort;
        public CommandHandler.CommandHandler cmdHandler;
        public Boolean VcomFound { get; private set; }
        public Boolean IsRoundRobinActive { get; private set; }
        const Int32 Baudrate = 38400;
        const String VID = "1FC9";
        const String PID = "81A3";

        public Upsi_DataObjects UpsiDataObj { get; set; }

        public Upsi_2406_1208()
        {
            UpsiDataObj = new Upsi_DataObjects();
            SerialPort = new SerialPortManager();
            // The handler is given the same container that UpsiDataObj exposes, so both refer to
            // one set of data objects.
            cmdHandler = new CommandHandler.CommandHandler(UpsiDataObj);

            VcomFound = false;
            UpsiDataObj.DeviceInformation.IsConnected = false;
        }

        /// <summary>
        /// Passes the port to the command handler, and throws if SerialPort has been set to null
        /// through its public field.
        /// </summary>
        public void Init()
        {
            if (SerialPort == null)
                throw new NullReferenceException("The object 'SerialPort' is null.");
            cmdHandler.Init(SerialPort);
        }

        /// <summary>
        /// With no name given, the device ports matching VID and PID are compared with the names
        /// the port manager reports; if several match, the last one in portList is used. A given
        /// name sets VcomFound to true without any lookup. If the port is already open, the method
        /// returns before changing any setting. An exception while opening is caught and leaves
        /// IsConnected false.
        /// </summary>
        public void ConnectVcom(String portName = null)
        {
            String COMPort = String.Empty;

            if(portName == null)
            { 
                List<String> lstDevPorts = Comport.ComPortNames(VID, PID);
                if (lstDevPorts.Count > 0)
                {

                    String[] portList = SerialPort.GetPortNames();

                    foreach (var port in portList)
                    {
                        if (lstDevPorts.Contains(port))
                            COMPort = port;
                    }
                }

                if (lstDevPorts.Count < 1 || String.IsNullOrEmpty(COMPort))
                    VcomFound = false;
                else
                    VcomFound = true;
            }
            else
            {
                COMPort = portName;
                VcomFound = true;
            }

            if (VcomFound)
            {

                if (SerialPort.IsOpen)
                    return;

                SerialPort.PortName = COMPort;
                SerialPort.Baudrate = Baudrate;
                SerialPort.DataBits = 8;
                SerialPort.StopBits = RJCP.IO.Ports.StopBits.One;
                SerialPort.Parity = RJCP.IO.Ports.Parity.None;

                try
                {
                    SerialPort.OpenPort();
                    UpsiDataObj.DeviceInformation.IsConnected = SerialPort.IsOpen;
                    UpsiDataObj.DeviceInformation.SerialPort = SerialPort.PortName;
                    // DTR is set only after a successful open, because an exception skips this
                    // line.
                    SerialPort.DtrEnable = true;
                }
                catch (Exception)
                {
                    UpsiDataObj.DeviceInformation.IsConnected = false;
                }
            }
        }

        /// <summary>
        /// Opens a named port with the same settings; IsConnected follows the port state, as in
        /// ConnectVcom. StartTransfer checks that flag.
        /// </summary>
        public void ConnectRS232(String portname)
        {
            if (String.IsNullOrEmpty(portname))
                throw new ArgumentException("The argument 'portname' cannot be null or empty.");

            if (SerialPort.IsOpen)
                return;

            SerialPort.PortName = portname;
            SerialPort.Baudrate = Baudrate;
            SerialPort.DataBits = 8;
            SerialPort.StopBits = RJCP.IO.Ports.StopBits.One;
            SerialPort.Parity = RJCP.IO.Ports.Parity.None;
            SerialPort.DtrEnable = true;

            try
            {
                SerialPort.OpenPort();
                UpsiDataObj.DeviceInformation.IsConnected = SerialPort.IsOpen;
                UpsiDataObj.DeviceInformation.SerialPort = SerialPort.PortName;
            }
             catch (Exception)
            {
               UpsiDataObj.DeviceInformation.IsConnected = false;
            }
        }

        /// <summary>
        /// IsConnected is read back from the port after closing rather than set to false, and
        /// VcomFound is cleared for the next ConnectVcom.
        /// </summary>
        public void DiconnectPort()
        {
            SerialPort.ClosePort();
            UpsiDataObj.DeviceInformation.IsConnected = SerialPort.IsOpen;
            VcomFound = false;
        }

        /// <summary>
        /// Does nothing unless a Connect method has set IsConnected. The two one-off requests are
        /// issued before the timers start, and IsRoundRobinActive is set only on this path.
        /// </summary>
        public void StartTransfer()
        {
            if (!UpsiDataObj.DeviceInformation.IsConnected)
                return;

            cmdHandler.CMD_Get_MainDeviceÌnformation();
            cmdHandler.CMD_Get_AllParameters();

            cmdHandler.Timer_CMD_Start_1_SecondIntervall();
            cmdHandler.Timer_CMD_Start_10_SecondIntervall();

            IsRoundRobinActive = true;
        }

        /// <summary>
        /// Stops both polling timers started by StartTransfer.
        /// </summary>
        public void StopTransfer()
        {
            cmdHandler.Timer_CMD_Stop_1_SecondIntervall();
            cmdHandler.Timer_CMD_Stop_10_SecondIntervall();

            IsRoundRobinActive = false;
        }
    }
}
