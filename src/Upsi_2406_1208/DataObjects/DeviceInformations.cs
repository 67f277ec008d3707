/*
 * Holds the connection state, the port name, the identity texts and the latest measured values of
 * one UPS as properties, which the command handler fills from replies and the tests read back.
 * Every setter passes its backing field by reference, together with the new value, to the
 * inherited SetField, so all writes take one path. The type is marked Serializable, so a
 * serializer that honours the attribute stores these private fields.
 */
using System;

namespace UpsGen2Lib.Upsi_2406_1208.DataObjects
{
    /// <summary>
    /// The connection state and the identity and main values the UPS reports, as the command
    /// handler decodes them from the replies.
    /// </summary>
    [Serializable]
    public class DeviceInformations : AbstractNotifyPropertyChanged
    {
        #region class Member
        /// <summary>
        /// The tests expect this to be true after ConnectRS232 or ConnectVcom opens a port, and
        /// false after DiconnectPort or when no device is found.
        /// </summary>
        bool isConnected;
        bool isOutputEnabled;
        /// <summary>
        /// Text fields start as String.Empty, not null, so a fresh object reads as empty strings.
        /// SerialPort later holds the name of the opened port, such as the pseudo-terminal end in
        /// the tests.
        /// </summary>
        string serialPort = String.Empty;
        string productName = String.Empty;
        string firmwareVersion = String.Empty;
        string batteryName = String.Empty;
        string hwVersion = String.Empty;
        string serialNumber = String.Empty;
        string hwManufacturer = String.Empty;
        /// <summary>
        /// Signed bytes hold −128 to 127; the tests expect 45 for the CPU temperature.
        /// </summary>
        sbyte cpuTemperature;
        sbyte swNodeTemperature;
        /// <summary>
        /// The battery current is signed 16-bit, −32768 to 32767, so a negative value keeps its
        /// sign; the test reply gives 200.
        /// </summary>
        short batteryCurrent;
        /// <summary>
        /// The error code, the charge and health percentages and the module id are single bytes, 0
        /// to 255. One test waits for ComModulId 2 to know that the information replies have come
        /// in.
        /// </summary>
        byte upsErrorCode;
        byte batterySoc;
        byte batterySoh;
        byte comModulId;
        /// <summary>
        /// Unsigned 16-bit, 0 to 65535; the tests read 24000 for the input voltage and 13108 for
        /// the battery voltage.
        /// </summary>
        ushort inputVoltage;
        ushort inputCurrent;
        ushort outputVoltage;
        ushort outputCurrent;
        ushort batteryVoltage;
        ushort batteryTemperature;
        ushort batteryCycles;
        ushort batteryTime2Charge;
        ushort batteryTime2Discharge;
        #endregion

        #region Class Properties
        /// <summary>
        /// Each property reads its field directly and writes it only through SetField, so assigning
        /// a field inside the class skips whatever SetField does.
        /// </summary>
        public bool IsConnected
        {
            get { return isConnected; }
            set { SetField(ref isConnected, value); }
        }

        public bool IsOutputEnabled
        {
            get { return isOutputEnabled; }
            set { SetField(ref isOutputEnabled, value); }
        }

        public string SerialPort
        {
            get { return serialPort; }
            set { SetField(ref serialPort, value); }
        }

        public string ProductName
        {
            get { return productName; }
            set { SetField(ref productName, value); }
        }

        public string FirmwareVersion
        {
            get { return firmwareVersion; }
            set { SetField(ref firmwareVersion, value); }
        }

        public string BatteryName
        {
            get { return batteryName; }
            set { SetField(ref batteryName, value); }
        }

        public string HwVersion
        {
            get { return hwVersion; }
            set { SetField(ref hwVersion, value); }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set { SetField(ref serialNumber, value); }
        }

        public string HwManufacturer
        {
            get { return hwManufacturer; }
            set { SetField(ref hwManufacturer, value); }
        }

        public sbyte CpuTemperature
        {
            get { return cpuTemperature; }
            set { SetField(ref cpuTemperature, value); }
        }

        public sbyte SwNodeTemperature
        {
            get { return swNodeTemperature; }
            set { SetField(ref swNodeTemperature, value); }
        }

        public short BatteryCurrent
        {
            get { return batteryCurrent; }
            set { SetField(ref batteryCurrent, value); }
        }

        public byte UpsErrorCode
        {
            get { return upsErrorCode; }
            set { SetField(ref upsErrorCode, value); }
        }

        public byte BatterySoc
        {
            get { return batterySoc; }
            set { SetField(ref batterySoc, value); }
        }

        public byte BatterySoh
        {
            get { return batterySoh; }
            set { SetField(ref batterySoh, value); }
        }

        public byte ComModulId
        {
            get { return comModulId; }
            set { SetField(ref comModulId, value); }
        }

        public ushort InputVoltage
        {
            get { return inputVoltage; }
            set { SetField(ref inputVoltage, value); }
        }

        public ushort InputCurrent
        {
            get { return inputCurrent; }
            set { SetField(ref inputCurrent, value); }
        }

        public ushort OutputVoltage
        {
            get { return outputVoltage; }
            set { SetField(ref outputVoltage, value); }
        }

        public ushort OutputCurrent
        {
            get { return outputCurrent; }
            set { SetField(ref outputCurrent, value); }
        }

        public ushort BatteryVoltage
        {
            get { return batteryVoltage; }
            set { SetField(ref batteryVoltage, value); }
        }

        public ushort BatteryTemperature
        {
            get { return batteryTemperature; }
            set { SetField(ref batteryTemperature, value); }
        }

        public ushort BatteryCycles
        {
            get { return batteryCycles; }
            set { SetField(ref batteryCycles, value); }
        }

        public ushort BatteryTime2Charge
        {
            get { return batteryTime2Charge; }
            set { SetField(ref batteryTime2Charge, value); }
        }

        public ushort BatteryTime2Discharge
        {
            get { return batteryTime2Discharge; }
            set { SetField(ref batteryTime2Discharge, value); }
        }
        #endregion
    }
}
