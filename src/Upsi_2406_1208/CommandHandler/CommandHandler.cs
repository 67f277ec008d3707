/*
 * Builds binary request frames for a UPS, writes them to a serial port, and decodes the replies
 * into a shared Upsi_DataObjects instance. Outgoing commands go through CMD_Send_CommandToUps
 * (header only) or CMD_Send_DataToUps (header plus payload), or are assembled byte by byte as
 * start byte, size, device index, command, payload and end byte. Incoming data flows from the
 * port's DataReceived event into BinaryProtocol.ProtocolHandler, which calls back into
 * callbackFunction. CmdHandling then routes on the header's device index to one handler per
 * device, and each handler reads the payload and end byte before updating dataObjects. Init hands
 * the port to the protocol object and subscribes to its events, so replies are only processed
 * after Init. Two one-shot timers, re-armed in their own handlers, poll the main values and a
 * rotating set of ADC, LTC3350 and service values.
 */
using UpsGen2Lib.Protocols.BinaryProtocol;
using UpsGen2Lib.Upsi_2406_1208.DataObjects;
using UpsGen2Lib.Upsi_2406_1208.IO;
using UpsGen2Lib.Interfaces;
using RJCP.IO.Ports;
using System.Text;
using System;
using System.Collections.Generic;
using UpsGen2Lib.Upsi_2406_1208.DataObjects.UpsParameter;
using System.Linq;
using System.Timers;
using UpsGen2Lib.CommonDevices.Batteries;
using UpsGen2Lib.CommonDevices.Ltc3350;

namespace UpsGen2Lib.Upsi_2406_1208.CommandHandler
{
    /// <summary>
    /// Implements ICallbackFunction so that the BinaryProtocol created in the constructor can hand
    /// each received packet back to this class through callbackFunction.
    /// </summary>
    public class CommandHandler : ICallbackFunction
    {
        #region properites
        /// <summary>
        /// Target of every decoded reply: the handlers below write device information, ADC,
        /// LTC3350, battery, service and parameter values into it. SendCmd_10_SecondIntervall reads
        /// its round-robin getters to choose what to ask for next.
        /// </summary>
        Upsi_DataObjects dataObjects;
        /// <summary>
        /// Created in the constructor and used in both directions. Send methods write through its
        /// ComInterface. Receive handlers read the current header from transferPacket, pull payload
        /// bytes and the end byte from ComInterface, and report the outcome through its Error
        /// property.
        /// </summary>
        BinaryProtocol comPortTransferHandler;
        #endregion

        #region commandFunctions

        #region LL_CommandHandling

        /// <summary>
        /// Sends a request with no payload; the size field holds only the header size. Every read
        /// request goes through here, as do the flash-mode and default-parameter commands.
        /// </summary>
        public void CMD_Send_CommandToUps(UpsCmdDeviceIndex ind, byte command)
        {
            BinarayCommandGetPacket packet = new();
            packet.Header.SizeOfPacket = BinaryProtocol.SizeOfBinaryHeader;
            packet.Header.CmdDeviceIndex = (byte)ind;
            packet.Header.Command = command;

            byte[] myData = BinaryProtocol.ConvertStructToBytes(packet);

            comPortTransferHandler.ComInterface.sendBytes(myData, myData.Length);
        }

        /// <summary>
        /// The size byte is the header size plus data.Length, so a one-byte flag gives
        /// SizeOfBinaryHeader + 1. The cast to byte wraps if the sum exceeds 255. If
        /// GetByteStreamFromTransferpacket returns null, nothing is sent.
        /// </summary>
        public void CMD_Send_DataToUps(UpsCmdDeviceIndex ind, byte cmd, byte[] data)
        {
            BinaryTransferPacket dataSetPacket = new();

            dataSetPacket.dataPacket.Header.SizeOfPacket =
                                       (byte)(BinaryProtocol.SizeOfBinaryHeader +
                                               (data.Length));
            dataSetPacket.dataPacket.Header.CmdDeviceIndex = (byte)ind;
            dataSetPacket.dataPacket.Header.Command = cmd;
            dataSetPacket.dataPacket.Data = data;
            byte[]? temp = BinaryProtocol.GetByteStreamFromTransferpacket(dataSetPacket);

            if (temp != null)
                comPortTransferHandler.ComInterface.sendBytes(temp, temp.Length);
        }

        public void CMD_Set_UpsOutput(bool val)
        {
            // The switch is encoded as 255 for on and 0 for off. The charger and battery-present
            // commands instead send 1 or 0 via Convert.ToByte.
            byte[] data = { ((val) ? ((byte)255) : ((byte)0)) };
            CMD_Send_DataToUps(UpsCmdDeviceIndex.Cmd_UpsService,
                                 (byte)UpsServiceCommands.CMD_UPS_SET_OUTPUT,
                                 data);
        }

        public void CMD_Set_UpsCharger(bool val)
        {
            byte[] data = { Convert.ToByte(val) };
            CMD_Send_DataToUps(UpsCmdDeviceIndex.Cmd_UpsService,
                                 (byte)UpsServiceCommands.CMD_UPS_SET_CHARGER,
                                 data);
        }

        /// <summary>
        /// Only battery A is addressed. The reply to this command updates BatteryA_SystemPresent in
        /// CmdUpsService_Handling.
        /// </summary>
        public void CMD_Set_BatteryPresent(bool val)
        {
            byte[] data = { Convert.ToByte(val) };
            CMD_Send_DataToUps(UpsCmdDeviceIndex.Cmd_UpsService,
                                 (byte)UpsServiceCommands.CMD_UPS_SET_BATTERY_A_PRESENT,
                                 data);
        }

        /// <summary>
        /// Requests the whole parameter list by sending the reserved UPS_PARA_DUMMY_NOT_USE id as
        /// the command. CmdUpsParameterHandling recognises a reply carrying that same id and passes
        /// its payload to WriteAllParamterFromBinary.
        /// </summary>
        public void CMD_Get_AllParameters()
        {
            CMD_Send_CommandToUps(UpsCmdDeviceIndex.Cmd_UpsParameter,
                                   (byte)UpsParametersID_R2.UPS_PARA_DUMMY_NOT_USE);
        }

        /// <summary>
        /// A reply carrying any id other than the dummy one is routed to
        /// WriteSingleParameterFromBinary.
        /// </summary>
        public void CMD_Get_SingleParameter(UpsParametersID_R2 id)
        {
            CMD_Send_CommandToUps(UpsCmdDeviceIndex.Cmd_UpsParameter, (byte)id);
        }

        /// <summary>
        /// Builds a three-byte payload: the enabled flag (0 or 1), then Value's low byte, then its
        /// high byte. For example, Value 0x1234 with isEnabled true goes out as 01 34 12. Bits
        /// above the lowest 16 are dropped by the byte casts.
        /// </summary>
        public void CMD_Set_SingleParamter(UpsParameterTransferStruct paraStruct)
        {
            BinaryTransferPacket dataSetPacket = new BinaryTransferPacket();

            dataSetPacket.dataPacket.Data = new byte[3];

            switch (paraStruct.Id)
            {
                // The dummy id and the list-size marker are not real parameters, so no frame is
                // sent for them.
                case UpsParametersID_R2.UPS_PARA_DUMMY_NOT_USE:
                case UpsParametersID_R2.UPS_PARA_SIZE_OF_LIST:
                    return;  // nothing to do.
                               
                default:             
                    (dataSetPacket.dataPacket.Data)[0] = Convert.ToByte(paraStruct.isEnabled);
                    (dataSetPacket.dataPacket.Data)[1] = (byte)paraStruct.Value;
                    (dataSetPacket.dataPacket.Data)[2] = (byte)(paraStruct.Value >> 8);

                    // Start and end bytes are set explicitly here; CMD_Send_DataToUps does not set
                    // them.
                    dataSetPacket.startByte = BinaryProtocol.startByte[0];
                    dataSetPacket.dataPacket.Header.SizeOfPacket =
                                               (byte)(BinaryProtocol.SizeOfBinaryHeader + 3);
                    dataSetPacket.dataPacket.Header.CmdDeviceIndex = (byte)UpsCmdDeviceIndex.Cmd_UpsParameter;
                    dataSetPacket.dataPacket.Header.Command = (byte)paraStruct.Id;
                    dataSetPacket.endByte = BinaryProtocol.endByte[0];
                    byte[]? temp = BinaryProtocol.GetByteStreamFromTransferpacket(dataSetPacket);
                    comPortTransferHandler.ComInterface.sendBytes(temp, temp.Length);
                    break;
            }
        }
        
        /// <summary>
        /// Sends the character code of 'z' as the command byte under the UPS index, with no
        /// payload.
        /// </summary>
        public void CMD_Set_StandardParameterValues()
        {
            CMD_Send_CommandToUps(UpsCmdDeviceIndex.Cmd_UpsIndex,
                                   Convert.ToByte('z'));
        }

        public void CMD_Set_FirmwareFlashMode()
        {
            CMD_Send_CommandToUps(UpsCmdDeviceIndex.Cmd_UpsService,
                                   (byte)UpsServiceCommands.CMD_SET_UPS_TO_FIRMWARE_FLASH_MODE);
        }

        /// <summary>
        /// Writes two fixed-width ASCII fields. Array.Resize pads a short string with zero bytes
        /// and cuts a long one to the field width, so each field always occupies exactly its
        /// MAX_GET_SET_DATA size. That is why the size byte below can be computed from the
        /// constants alone. Encoding.ASCII turns characters outside ASCII into '?'.
        /// </summary>
        public void CMD_Set_HwAndSn(string hw, string sn)
        {
            byte[] tempHw = Encoding.ASCII.GetBytes(hw);
            Array.Resize(ref tempHw, (int)StandardMaxDataFieldDimension.MAX_GET_SET_DATA_HW_VERSION); /// 8 + 1 terminating zero

            byte[] tempSn = Encoding.ASCII.GetBytes(sn);
            Array.Resize(ref tempSn, (int)StandardMaxDataFieldDimension.MAX_GET_SET_DATA_SERIALNUMBER); /// 12 + 1 terminating zero

#pragma warning disable CS8602
            // The HW field comes first and the serial number second, matching the layout in the
            // frame comment below.
            IEnumerable<byte> firstDataChunk = tempHw.Concat(tempSn);

            // 0x01[size: 0x19][Adr.: 0x06][command: 0x23][---HW-String b0-b8---][---SN-string b0-b12---][end: 0x04]
            byte[] dataChunk = (new byte[] { BinaryProtocol.startByte[0],
                             (byte)((int)StandardMaxDataFieldDimension.MAX_GET_SET_DATA_SERIALNUMBER +
                                     (int)StandardMaxDataFieldDimension.MAX_GET_SET_DATA_HW_VERSION + BinaryProtocol.SizeOfBinaryHeader),
                             (byte)UpsCmdDeviceIndex.Cmd_UpsService,
                            (byte)UpsCommands.CMD_UPS_SET_HW_AND_SN
                          }).Concat(firstDataChunk)
                            .Concat(BinaryProtocol.endByte).ToArray();
            comPortTransferHandler.ComInterface.sendBytes(dataChunk, dataChunk.Length);
#pragma warning restore CS8602
        }
        #endregion

        #region BatteryCommands

        /// <summary>
        /// Asks the UPS for the battery data it has loaded. CmdUpsService_Handling parses the reply
        /// into EEPromBatteryData.
        /// </summary>
        public void CMD_Get_BatteryDataFromUPS()
        {
            CMD_Send_CommandToUps(UpsCmdDeviceIndex.Cmd_UpsService, (byte)UpsServiceCommands.CMD_UPS_GET_LOADED_BATT);
        }

        // 01 06 00 00 0C CheckSum = aa90c7 (I2C Address 0x16 and register 0x0D00)
        public void CMD_Get_BatteryDataFromI2C(byte i2cAddress,
                                                 ushort memAddress)
        {
            // The frame is assembled by hand in this order: start byte, service index, the fixed
            // 0x06, the EEPROM read command, the I2C address, two address bytes, and the end byte.
            byte[] resultArray = new byte[]{ BinaryProtocol.startByte[0],
                                              (byte)UpsCmdDeviceIndex.Cmd_UpsService,
                                              0x06, // length of packet for read BatteryEEPROMdata
                                              (byte)UpsServiceCommands.CMD_UPS_GET_BATT_FROM_EEPROM,
                                              i2cAddress};

            // BitConverter.GetBytes writes memAddress in the host's byte order. When
            // BitConverter.IsLittleEndian is true this puts the low byte first, so 0x0D00 becomes
            // 00 0D.
            resultArray = resultArray.Concat(BitConverter.GetBytes(memAddress)).Concat(BinaryProtocol.endByte).ToArray();

            comPortTransferHandler.ComInterface.sendBytes(resultArray, resultArray.Length);
        }

        /// <summary>
        /// Validation runs before the frame is built, so a bad call throws and sends nothing. An
        /// empty array is accepted and produces a frame whose size byte equals the header size.
        /// </summary>
        public void CMD_Set_BatteryDataToEEPROM(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data cannot be null");
            }

            if (data.Length > 250)
            {
                throw new ArgumentOutOfRangeException("data size is to high (>250)");
            }

            // The result of the write comes back as the first payload byte of a
            // CMD_UPS_SET_BATT_EEPROM reply and is stored in Status_WriteEEPROM.
            byte[] resultArray = new byte[]{ BinaryProtocol.startByte[0],
                                              (byte)(data.Length + BinaryProtocol.SizeOfBinaryHeader),
                                              (byte)UpsCmdDeviceIndex.Cmd_UpsService,
                                              (byte)UpsServiceCommands.CMD_UPS_SET_BATT_EEPROM};

            resultArray = resultArray.Concat(data).Concat(BinaryProtocol.endByte).ToArray();

            comPortTransferHandler.ComInterface.sendBytes(resultArray, resultArray.Length);
        }

        #endregion

        #region Timer- IntervallHandling

        /// <summary>
        /// Both timers are one-shot, because AutoReset is set false on start, and their Elapsed
        /// handlers re-arm them. Each interval is therefore measured from the end of the previous
        /// send.
        /// </summary>
        System.Timers.Timer Timer_1_Second_Interval  = new(1000);
        /// <summary>
        /// 1000 * 9.5 gives a 9500 ms interval.
        /// </summary>
        System.Timers.Timer Timer_10_Second_Interval = new(1000 * 9.5);

        /// <summary>
        /// A null data object is rejected with ArgumentException before anything is created, so
        /// every handler can rely on dataObjects being set. The protocol object exists from here on
        /// but only receives the port in Init.
        /// </summary>
        public CommandHandler(Upsi_DataObjects obj)
        {
            if (obj != null)
            {
                dataObjects = obj;
                comPortTransferHandler = new BinaryProtocol(); /// Initialize the protocol handler here.
            }
            else
                throw new ArgumentException("Parameter 'obj' cannot be null");
        }

        /// <summary>
        /// Sends five header-only requests in one burst. CmdUps_Handling decodes the name,
        /// firmware, battery name and HW version replies as strings; CmdUpsService_Handling stores
        /// the communication module id.
        /// </summary>
        public void CMD_Get_MainDeviceÌnformation()
        {
            byte[,] cmdArray = new byte[,] { { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_DEVICENAME },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_FIRMWARE },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_BATTERY_NAME },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_HW_VERSION },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsService,
                                                (byte)UpsServiceCommands.CMD_UPS_GET_COM_MODUL } };

            SendCmdArrayList(cmdArray);
        }

        /// <summary>
        /// Polled by the 1-second timer. Besides the measurement reads, the list sends
        /// CMD_UPS_SET_POWER_OFF, whose reply CmdUps_Handling accepts without changing state. It
        /// also sends CMD_UPS_SET_BATTERY_A_PRESENT with no payload, whose reply refreshes
        /// BatteryA_SystemPresent.
        /// </summary>
        public void CMD_Get_MainValues()
        {
            byte[,] cmdArray = new byte[,] { { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_SET_OUTPUT           },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_SET_INPUT           },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_INPUT_VOLTAGE       },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_INPUT_CURRENT       },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_OUTPUT_VOLTAGE      },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_OUTPUT_CURRENT      },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_BATTERY_VOLTAGE     },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_SET_POWER_OFF           },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_BATTERY_CURRENT     },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_BATTERY_TEMPERATURE },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_BATTERY_CYCLES      },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_STATUS_FLAGS        },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_BATTERY_SOC         },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_BATTERY_SOH         },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_CPU_CORE_TEMPERATURE },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsIndex,
                                                (byte)UpsCommands.CMD_UPS_GET_ERROR_CODE },
                                               { (byte)UpsCmdDeviceIndex.Cmd_UpsService,
                                                (byte)UpsServiceCommands.CMD_UPS_SET_BATTERY_A_PRESENT } };

            SendCmdArrayList(cmdArray);
        }

        /// <summary>
        /// One packet struct is reused for all rows. Each pass overwrites all three header fields
        /// before serialising, so nothing carries over between rows.
        /// </summary>
        private void SendCmdArrayList(byte[,] arrayCommands)
        {
            // Length is rows × 2 and Rank is 2, so this yields the row count. For example, the
            // main-value list has 17 rows, giving 34 / 2 = 17; the device-information list gives
            // 10 / 2 = 5.
            int count = arrayCommands.Length / arrayCommands.Rank;
            BinarayCommandGetPacket packet = new();

            for (int i = 0; i < count; i++)
            {
                packet.Header.SizeOfPacket = BinaryProtocol.SizeOfBinaryHeader;
                packet.Header.CmdDeviceIndex = arrayCommands[i, 0];
                packet.Header.Command = arrayCommands[i, 1];
                byte[] myData = BinaryProtocol.ConvertStructToBytes(packet);

                comPortTransferHandler.ComInterface.sendBytes(myData, myData.Length);
            }
        }
        #endregion

        #endregion

        #region COM-PortInterface

        /// <summary>
        /// Registers this instance as the protocol's callback and hands over the port before
        /// subscribing to port events. No DataReceived event therefore reaches ProtocolHandler
        /// before the callback target is set. A null port throws and leaves everything unconnected.
        /// </summary>
        public void Init(SerialPortManager comPortObj)
        {
            if (comPortObj != null)
            {
                comPortTransferHandler.connectCallbackFunction(this);
                comPortTransferHandler.connectInterface(comPortObj);
                 
                comPortObj.DataReceived += SerialPort_DataReceived;
                comPortObj.ErrorReceived += SerialPort_ErrorReceived;
            }
            else
                throw new ArgumentException("Parameter 'comPortObj' cannot be null");        
        }

        /// <summary>
        /// Each DataReceived event lets the protocol parse what has arrived. It reaches the
        /// handlers below through callbackFunction.
        /// </summary>
        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            comPortTransferHandler.ProtocolHandler();
        }

        private void SerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)  /// If a communcation error accures, nothing is possible. There is no auto-reconnect functionality.
        {
            SerialError error = e.EventType;
        }
        #endregion

        #region Update-/ HandlingFunctions

        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through
        /// ICallbackFunction. The sender is cast to BinaryProtocol, and any other type throws
        /// InvalidCastException.
        /// </summary>
        void ICallbackFunction.callbackFunction(object sender)
        {
            CmdHandling((BinaryProtocol)sender);
        }
        /// <summary>
        /// Routes on the device index in the received header. For battery B, display and unknown
        /// indices, nothing is read from the port and nothing is stored.
        /// </summary>
        private void CmdHandling(BinaryProtocol sender)
        {
            switch ((UpsCmdDeviceIndex)sender.transferPacket.dataPacket.Header.CmdDeviceIndex)
            {
                case UpsCmdDeviceIndex.Cmd_UpsIndex:
                    this.CmdUps_Handling(sender);
                    break;

                case UpsCmdDeviceIndex.Cmd_LpcAdcIndex:
                    this.CmdLpcAdc_Handling(sender);
                    break;

                case UpsCmdDeviceIndex.Cmd_Ltc3350Index:
                    this.CmdLtc3350_Handling(sender);
                    break;

                case UpsCmdDeviceIndex.Cmd_BatteryAIndex:
                    this.CmdBattery_Handling(sender, dataObjects.Battery_A);
                    break;

                case UpsCmdDeviceIndex.Cmd_BatteryBIndex:
                    break;

                case UpsCmdDeviceIndex.Cmd_UpsService:
                    this.CmdUpsService_Handling(sender);
                    break;

                case UpsCmdDeviceIndex.Cmd_UpsParameter:
                    this.CmdUpsParameterHandling(sender);
                    break;

                case UpsCmdDeviceIndex.Cmd_UpsDisplay:
                    break;

                default:
                    break;

            } // end switch
        }

        /// <summary>
        /// Like every handler here, it reads exactly size payload bytes and then expects the end
        /// byte. A mismatch marks the packet INVALID and leaves dataObjects untouched.
        /// </summary>
        private void CmdUps_Handling(BinaryProtocol sender)
        {
            UpsCommands received = (UpsCommands)sender.transferPacket.dataPacket.Header.Command;
            // The payload length is the packet size minus the header. For example, a size byte of
            // SizeOfBinaryHeader + 2 leaves two bytes for a UInt16 value.
            int size = sender.transferPacket.dataPacket.Header.SizeOfPacket - BinaryProtocol.SizeOfBinaryHeader;

            sender.ComInterface.getBytes(out byte[] myData, size);

            if (sender.ComInterface.getByte() != sender.transferPacket.endByte)
            {
                sender.Error = Errors.INVALID;
                return;
            }

            // An empty payload returns without changing Error.
            if ((myData == null) || (myData.Length == 0))
                return;

            switch (received)
            {
                case UpsCommands.CMD_UPS_GET_DEVICENAME:
                    // Strings take the whole payload, so any zero bytes in it become '\0'
                    // characters in the resulting string.
                    dataObjects.DeviceInformation.ProductName = Encoding.Default.GetString(myData);
                    break;

                case UpsCommands.CMD_UPS_GET_FIRMWARE:
                    dataObjects.DeviceInformation.FirmwareVersion = Encoding.Default.GetString(myData);
                    break;

                case UpsCommands.CMD_UPS_GET_BATTERY_NAME:
                    dataObjects.DeviceInformation.BatteryName = Encoding.Default.GetString(myData);
                    break;

                case UpsCommands.CMD_UPS_GET_CPU_CORE_TEMPERATURE:
                    // Cast to sbyte so that a byte of 0xF6 reads as -10 rather than 246.
                    dataObjects.DeviceInformation.CpuTemperature = (sbyte)myData[0];
                    break;

                case UpsCommands.CMD_UPS_GET_BATTERY_TEMPERATURE:
                    // Two-byte values use BitConverter's host byte order; on a little-endian host,
                    // bytes 2C 01 give 300.
                    dataObjects.DeviceInformation.BatteryTemperature = BitConverter.ToUInt16(myData, 0);
                    break;

                case UpsCommands.CMD_UPS_GET_BATTERY_CYCLES:
                    dataObjects.DeviceInformation.BatteryCycles = BitConverter.ToUInt16(myData, 0);
                    break;

                case UpsCommands.CMD_UPS_GET_HW_VERSION:
                    dataObjects.DeviceInformation.HwVersion = Encoding.Default.GetString(myData);
                    break;

                case UpsCommands.CMD_UPS_GET_SERIALNUMBER:
                    dataObjects.DeviceInformation.SerialNumber = Encoding.Default.GetString(myData);
                    break;

                case UpsCommands.CMD_UPS_GET_ERROR_CODE:
                    dataObjects.DeviceInformation.UpsErrorCode = myData[0];
                    break;

                case UpsCommands.CMD_UPS_GET_INPUT_VOLTAGE:
                    dataObjects.DeviceInformation.InputVoltage = BitConverter.ToUInt16(myData, 0);
                    break;

                case UpsCommands.CMD_UPS_GET_INPUT_CURRENT:
                    dataObjects.DeviceInformation.InputCurrent = BitConverter.ToUInt16(myData, 0);
                    break;

                case UpsCommands.CMD_UPS_GET_OUTPUT_VOLTAGE:
                    dataObjects.DeviceInformation.OutputVoltage = BitConverter.ToUInt16(myData, 0);
                    break;

                case UpsCommands.CMD_UPS_GET_OUTPUT_CURRENT:
                    dataObjects.DeviceInformation.OutputCurrent = BitConverter.ToUInt16(myData, 0);
                    break;

                case UpsCommands.CMD_UPS_GET_BATTERY_VOLTAGE:
                    dataObjects.DeviceInformation.BatteryVoltage = BitConverter.ToUInt16(myData, 0);
                    break;

                case UpsCommands.CMD_UPS_GET_BATTERY_CURRENT:
                    // Battery current is the only signed two-byte value, so FF FF reads as -1.
                    dataObjects.DeviceInformation.BatteryCurrent = BitConverter.ToInt16(myData, 0);
                    break;

                case UpsCommands.CMD_UPS_GET_BATTERY_SOC:
                    dataObjects.DeviceInformation.BatterySoc = myData[0];
                    break;

                case UpsCommands.CMD_UPS_GET_BATTERY_SOH:
                    dataObjects.DeviceInformation.BatterySoh = myData[0];
                    break;

                case UpsCommands.CMD_UPS_GET_BATTERY_TIME2FULL:
                    dataObjects.DeviceInformation.BatteryTime2Charge = BitConverter.ToUInt16(myData, 0);
                    break;

                case UpsCommands.CMD_UPS_GET_BATTERY_TIME2EMPTY:
                    dataObjects.DeviceInformation.BatteryTime2Discharge = BitConverter.ToUInt16(myData, 0);
                    break;

                case UpsCommands.CMD_UPS_GET_MANUFACTURER:
                    dataObjects.DeviceInformation.HwManufacturer = Encoding.Default.GetString(myData);
                    break;

                case UpsCommands.CMD_UPS_GET_SET_OUTPUT:
                    // ToBoolean is true for any non-zero first byte, so both 1 and 255 read as
                    // enabled.
                    dataObjects.DeviceInformation.IsOutputEnabled = BitConverter.ToBoolean(myData, 0);
                    break;

                case UpsCommands.CMD_UPS_GET_SW_NODE_TEMP:
                    dataObjects.DeviceInformation.SwNodeTemperature = (sbyte)myData[0];
                    break;

                // These commands are recognised but not stored. The break falls through to Error =
                // OK at the end, which marks them as handled.
                case UpsCommands.CMD_UPS_GET_SET_INPUT:
                case UpsCommands.CMD_UPS_SET_POWER_OFF:
                case UpsCommands.CMD_UPS_GET_SET_SHUTDOWN_FLAG_OS:
                case UpsCommands.CMD_UPS_GET_STATUS_FLAGS:
                case UpsCommands.CMD_UPS_GET_CORE_VERSION:
                    break;

                // An unknown command sets INVALID and returns, skipping the OK assignment below.
                default:
                    sender.Error = Errors.INVALID;
                    return;
            }
            sender.Error = Errors.OK;
        }

        /// <summary>
        /// Accepts payloads of up to four bytes and stores each ADC reading as a 32-bit integer
        /// taken from the first four bytes. Error is set only on failure.
        /// </summary>
        private void CmdLpcAdc_Handling(BinaryProtocol sender)
        {
            UpsLpcAdcCommands received = (UpsLpcAdcCommands)sender.transferPacket.dataPacket.Header.Command;
            int size = sender.transferPacket.dataPacket.Header.SizeOfPacket - BinaryProtocol.SizeOfBinaryHeader;

            sender.ComInterface.getBytes(out byte[] myData, size);
               
            if (sender.ComInterface.getByte() != sender.transferPacket.endByte)
            {
                sender.Error = Errors.INVALID;
                return;
            }

            // This check runs after the end byte is read, so the frame is fully consumed from the
            // port even when its payload is rejected.
            if (size > 4)
            {
                sender.Error = Errors.INVALID;
                return;
            }

            switch (received)
            {
                case UpsLpcAdcCommands.CMD_UPS_ADC_CPU_TEMP:
                    dataObjects.Adc.CpuTemperature = BitConverter.ToInt32(myData, 0);
                    break;

                case UpsLpcAdcCommands.CMD_UPS_ADC_OUTPUTCURRENT:
                    dataObjects.Adc.OutputCurrent = BitConverter.ToInt32(myData, 0);
                    break;

                case UpsLpcAdcCommands.CMD_UPS_ADC_INPUT_VOLTAGE:
                    dataObjects.Adc.InputVoltage = BitConverter.ToInt32(myData, 0);
                    break;

                case UpsLpcAdcCommands.CMD_UPS_ADC_ANALOG_READ:
                    dataObjects.Adc.AnalogReadVoltage = BitConverter.ToInt32(myData, 0);
                    break;

                default:
                    sender.Error = Errors.INVALID;
                    return;
            }
        }

        /// <summary>
        /// Passes the register id and payload to the LTC3350 object, which decodes the value.
        /// myData is passed by ref, so that object may replace the array.
        /// </summary>
        private void CmdLtc3350_Handling(BinaryProtocol sender)
        {
            Ltc3350Registers received = (Ltc3350Registers)sender.transferPacket.dataPacket.Header.Command;
            int size = sender.transferPacket.dataPacket.Header.SizeOfPacket - BinaryProtocol.SizeOfBinaryHeader;

            sender.ComInterface.getBytes(out byte[] myData, size);
               
            if (sender.ComInterface.getByte() != sender.transferPacket.endByte)
            {
                sender.Error = Errors.INVALID;
                return;
            }

            dataObjects.LTC3350.ValueHandler(received, ref myData);
        }

        /// <summary>
        /// Battery decoding is delegated the same way. CmdHandling passes Battery_A, so one method
        /// can serve any StdSBS instance.
        /// </summary>
        private void CmdBattery_Handling(BinaryProtocol sender, StdSBS battery)
        {
            StdSBSRegisters received = (StdSBSRegisters)sender.transferPacket.dataPacket.Header.Command;
            int size = sender.transferPacket.dataPacket.Header.SizeOfPacket - BinaryProtocol.SizeOfBinaryHeader;

            sender.ComInterface.getBytes(out byte[] myData, size);
              
            if (sender.ComInterface.getByte() != sender.transferPacket.endByte)
            {
                sender.Error = Errors.INVALID;
                return;
            }

            battery.ValueHandler(received, ref myData);
        }

        /// <summary>
        /// Unlike CmdUps_Handling, this never sets Error on success or on an unknown command. Only
        /// a bad end byte marks the packet INVALID.
        /// </summary>
        private void CmdUpsService_Handling(BinaryProtocol sender)
        {
            UpsServiceCommands received = (UpsServiceCommands)sender.transferPacket.dataPacket.Header.Command;
            int size = sender.transferPacket.dataPacket.Header.SizeOfPacket - BinaryProtocol.SizeOfBinaryHeader;

            sender.ComInterface.getBytes(out byte[] myData, size);

            if (sender.ComInterface.getByte() != sender.transferPacket.endByte)
            {
                sender.Error = Errors.INVALID;
                return;
            }

            switch (received)
            {               
                case UpsServiceCommands.CMD_UPS_SET_BATTERY_A_PRESENT:
                    // Each of the four flag replies is read from the first payload byte, with
                    // non-zero meaning true.
                    dataObjects.UpsService.BatteryA_SystemPresent = BitConverter.ToBoolean(myData, 0);
                    break;

                case UpsServiceCommands.CMD_UPS_SET_BATTERY_B_PRESENT:
                    dataObjects.UpsService.BatteryB_SystemPresent = BitConverter.ToBoolean(myData, 0);
                    break;
               
                case UpsServiceCommands.CMD_UPS_SET_OUTPUT:
                    dataObjects.UpsService.UpsOutputEnable = BitConverter.ToBoolean(myData, 0);
                    break;
               
                case UpsServiceCommands.CMD_UPS_SET_CHARGER:
                    dataObjects.UpsService.UpsLoaderEnable = BitConverter.ToBoolean(myData, 0);
                    break;

                case UpsServiceCommands.CMD_UPS_GET_LOADED_BATT:
                    // A payload longer than the marshalled BatteryTransferStructure is not parsed;
                    // Status_WriteEEPROM is set to 1 instead. Payloads up to that size go to
                    // SetFieldsFromByteArray.
                    if (myData.Length > System.Runtime.InteropServices.Marshal.SizeOf(typeof(UpsGen2Lib.BatteryDataStructure.BatteryTransferStructure)))
                        dataObjects.EEPromBatteryData.Status_WriteEEPROM = 1;
                    else
                        dataObjects.EEPromBatteryData.SetFieldsFromByteArray(myData);
                    break;

                case UpsServiceCommands.CMD_UPS_SET_BATT_EEPROM:
                    // The first payload byte is the result of the EEPROM write requested by
                    // CMD_Set_BatteryDataToEEPROM.
                    dataObjects.EEPromBatteryData.Status_WriteEEPROM = myData[0];
                    break;

                case UpsServiceCommands.CMD_UPS_GET_BATT_FROM_EEPROM:
                    // A reply of at most four bytes is treated as a status. A longer reply is a
                    // data record and goes through goto to the GET_LOADED_BATT branch. For
                    // example, a 4-byte reply stores its first byte, while a 40-byte reply goes on
                    // to the size check there.
                    if (myData.Length <= 4)
                        dataObjects.EEPromBatteryData.Status_WriteEEPROM = myData[0];
                    else
                        goto case UpsServiceCommands.CMD_UPS_GET_LOADED_BATT;
                    break;

                case UpsServiceCommands.CMD_UPS_GET_COM_MODUL:
                    // This is the reply to the last request sent by CMD_Get_MainDeviceÌnformation.
                    dataObjects.DeviceInformation.ComModulId = myData[0];
                    break;

                case UpsServiceCommands.CMD_UPS_SET_USB_STRINGS:                   
                    break;
                   
                default:
                    break;
            }
        }

        /// <summary>
        /// The dummy id marks the reply to CMD_Get_AllParameters; any other id is a single value.
        /// In both cases the payload is passed on as received.
        /// </summary>
        private void CmdUpsParameterHandling(BinaryProtocol sender)
        {
            UpsParametersID_R2 received = (UpsParametersID_R2)sender.transferPacket.dataPacket.Header.Command;
            int size = sender.transferPacket.dataPacket.Header.SizeOfPacket // length of binarypacket
                                  - BinaryProtocol.SizeOfBinaryHeader;


            sender.ComInterface.getBytes(out byte[] myData, size);

            if (sender.ComInterface.getByte() != sender.transferPacket.endByte)
            {
                sender.Error = Errors.INVALID;
                return;
            }

            if (received == UpsParametersID_R2.UPS_PARA_DUMMY_NOT_USE)   /// get all parameters
                dataObjects.UpsParamter.WriteAllParamterFromBinary(myData);
            else                                                         /// get single value
                dataObjects.UpsParamter.WriteSingleParameterFromBinary(myData);
        }

        /// <summary>
        /// Reads the payload only for command bytes 1 to 64. For any other command, the payload and
        /// end byte stay unread.
        /// </summary>
        private void CmdUpsLogHandling(BinaryProtocol sender)
        {
            byte received = sender.transferPacket.dataPacket.Header.Command;
            int size = sender.transferPacket.dataPacket.Header.SizeOfPacket - BinaryProtocol.SizeOfBinaryHeader;

            if (received > 0 && received < 65)
            {
                sender.ComInterface.getBytes(out byte[] myData, size);
            }
        }

        #region Timer_1_Second
        /// <summary>
        /// The handler is attached here and detached in the stop method. With AutoReset false, the
        /// timer fires once per start.
        /// </summary>
        public void Timer_CMD_Start_1_SecondIntervall()
        {
            if (Timer_1_Second_Interval != null)
            {
                Timer_1_Second_Interval.AutoReset = false;
                Timer_1_Second_Interval.Elapsed += Timer_Elapsed_SendCmd_Prio_1;
                Timer_1_Second_Interval.Start();
            }
        }

        /// <summary>
        /// Stopping also detaches the handler, so a later start subscribes it afresh.
        /// </summary>
        public void Timer_CMD_Stop_1_SecondIntervall()
        {
            if (Timer_1_Second_Interval != null)
            {
                Timer_1_Second_Interval.Stop();
                Timer_1_Second_Interval.Elapsed -= Timer_Elapsed_SendCmd_Prio_1;
            }
        }

        /// <summary>
        /// Stops the timer before sending and restarts it afterwards. The next run therefore begins
        /// a full 1000 ms after CMD_Get_MainValues returns, and two runs cannot overlap.
        /// </summary>
        private void Timer_Elapsed_SendCmd_Prio_1(object? sender, ElapsedEventArgs e)
        {
            System.Timers.Timer t = (System.Timers.Timer)sender;
            t.Stop();

            CMD_Get_MainValues();

            t.Start();
        }
        #endregion

        #region Timer_10_Second
        public void Timer_CMD_Start_10_SecondIntervall()
        {
            if (Timer_10_Second_Interval != null)
            {
                Timer_10_Second_Interval.AutoReset = false;
                Timer_10_Second_Interval.Elapsed += Timer_Elapsed_SendCmd_Prio_10;
                Timer_10_Second_Interval.Start();
            }
        }

        public void Timer_CMD_Stop_10_SecondIntervall()
        {
            if (Timer_10_Second_Interval != null)
            {
                Timer_10_Second_Interval.Stop();
                Timer_10_Second_Interval.Elapsed -= Timer_Elapsed_SendCmd_Prio_10;
            }
        }

        /// <summary>
        /// Same stop, send, restart pattern as the 1-second handler, here with the 9500 ms
        /// interval.
        /// </summary>
        private void Timer_Elapsed_SendCmd_Prio_10(object? sender, ElapsedEventArgs e)
        {
            System.Timers.Timer t = (System.Timers.Timer)sender;
            t.Stop();

            SendCmd_10_SecondIntervall();

            t.Start();
        }

        /// <summary>
        /// This method is public, so it can also be called directly, apart from the timer. Each
        /// call asks for the next ADC channel, LTC3350 register and service flag in turn.
        /// </summary>
        public void SendCmd_10_SecondIntervall()
        {
            // The three requests are sent back to back. Their replies are routed by device index
            // to CmdLpcAdc_Handling, CmdLtc3350_Handling and CmdUpsService_Handling respectively.
            CMD_Send_CommandToUps(UpsCmdDeviceIndex.Cmd_LpcAdcIndex, dataObjects.Adc.GetNextAdcDevice());
            CMD_Send_CommandToUps(UpsCmdDeviceIndex.Cmd_Ltc3350Index, dataObjects.LTC3350.RoundRobin_GetNextRegister());
            CMD_Send_CommandToUps(UpsCmdDeviceIndex.Cmd_UpsService, dataObjects.UpsService.GetNextCommand());
        }
        #endregion

        #endregion
    }
}  
