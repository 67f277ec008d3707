/*
 * Keeps the latest readings of a smart battery's standard registers and decodes raw register
 * replies into them. A caller hands ValueHandler the register code and its reply bytes, and the
 * switch picks the property. Two-byte words are read little-endian, unsigned except the current,
 * and the two name registers are read as ASCII text cut at the first zero byte. Values keep the
 * battery's own units; nothing here scales or converts them.
 */
using System;
using System.Buffers.Binary;
using System.Text;

namespace UpsGen2Lib.CommonDevices.Batteries
{
    /// <summary>
    /// Snapshot of a smart battery's standard registers, filled by ValueHandler as register reads
    /// arrive; every property raises change notification through SetField.
    /// </summary>
    [Serializable]
    public class StdSBS : AbstractNotifyPropertyChanged
    {
        #region class members

        /// <summary>
        /// Numeric fields stay 0 until their register is first decoded; current alone is signed
        /// because it goes negative while discharging.
        /// </summary>
        private UInt16 temperature;
        private UInt16 voltage;
        private Int16 current;
        private UInt16 relativeStateOfCharge;
        private UInt16 runTimeToEmpty;
        private UInt16 averageTimeToFull;
        private UInt16 cycleCount;
        private UInt16 designCapacity;
        private UInt16 designVoltage;
        private UInt16 manufactureDate;
        private UInt16 serialNumber;
        /// <summary>
        /// Names start empty rather than null, so a bound control shows blank text and callers need
        /// no null check before the first name reply.
        /// </summary>
        private String manufacturerName = String.Empty;
        private String deviceName = String.Empty;
        private UInt16 cellVoltage1;
        private UInt16 cellVoltage2;
        private UInt16 cellVoltage3;
        private UInt16 cellVoltage4;
        private UInt16 stateOfHealth;

        #endregion

        #region class properties
        /// <summary>
        /// Temperature in 0.1 K
        /// </summary>
        public UInt16 Temperature
        {
            get { return temperature; }
            set { SetField(ref temperature, value); }
        }

        /// <summary>
        /// Voltage in mV
        /// </summary>
        public UInt16 Voltage
        {
            get { return voltage; }
            set { SetField(ref voltage, value); }
        }

        /// <summary>
        /// Current in mA, negative while discharging
        /// </summary>
        public Int16 Current
        {
            get { return current; }
            set { SetField(ref current, value); }
        }

        /// <summary>
        /// RelativeStateOfCharge in %
        /// </summary>
        public UInt16 RelativeStateOfCharge
        {
            get { return relativeStateOfCharge; }
            set { SetField(ref relativeStateOfCharge, value); }
        }

        /// <summary>
        /// RunTimeToEmpty in min
        /// </summary>
        public UInt16 RunTimeToEmpty
        {
            get { return runTimeToEmpty; }
            set { SetField(ref runTimeToEmpty, value); }
        }

        /// <summary>
        /// AverageTimeToFull in min
        /// </summary>
        public UInt16 AverageTimeToFull
        {
            get { return averageTimeToFull; }
            set { SetField(ref averageTimeToFull, value); }
        }

        /// <summary>
        /// Taken as the raw word the battery reports, with no scaling.
        /// </summary>
        public UInt16 CycleCount
        {
            get { return cycleCount; }
            set { SetField(ref cycleCount, value); }
        }

        /// <summary>
        /// DesignCapacity in mAh
        /// </summary>
        public UInt16 DesignCapacity
        {
            get { return designCapacity; }
            set { SetField(ref designCapacity, value); }
        }

        /// <summary>
        /// DesignVoltage in mV
        /// </summary>
        public UInt16 DesignVoltage
        {
            get { return designVoltage; }
            set { SetField(ref designVoltage, value); }
        }

        /// <summary>
        /// ManufactureDate packed as (year - 1980) * 512 + month * 32 + day
        /// </summary>
        public UInt16 ManufactureDate
        {
            get { return manufactureDate; }
            set { SetField(ref manufactureDate, value); }
        }

        /// <summary>
        /// A 16-bit number decoded like the other words, not text like the two name registers.
        /// </summary>
        public UInt16 SerialNumber
        {
            get { return serialNumber; }
            set { SetField(ref serialNumber, value); }
        }

        public String ManufacturerName
        {
            get { return manufacturerName; }
            set { SetField(ref manufacturerName, value); }
        }

        public String DeviceName
        {
            get { return deviceName; }
            set { SetField(ref deviceName, value); }
        }

        /// <summary>
        /// CellVoltage1 in mV
        /// </summary>
        public UInt16 CellVoltage1
        {
            get { return cellVoltage1; }
            set { SetField(ref cellVoltage1, value); }
        }

        /// <summary>
        /// CellVoltage2 in mV
        /// </summary>
        public UInt16 CellVoltage2
        {
            get { return cellVoltage2; }
            set { SetField(ref cellVoltage2, value); }
        }

        /// <summary>
        /// CellVoltage3 in mV
        /// </summary>
        public UInt16 CellVoltage3
        {
            get { return cellVoltage3; }
            set { SetField(ref cellVoltage3, value); }
        }

        /// <summary>
        /// CellVoltage4 in mV
        /// </summary>
        public UInt16 CellVoltage4
        {
            get { return cellVoltage4; }
            set { SetField(ref cellVoltage4, value); }
        }

        /// <summary>
        /// StateOfHealth in %
        /// </summary>
        public UInt16 StateOfHealth
        {
            get { return stateOfHealth; }
            set { SetField(ref stateOfHealth, value); }
        }
        #endregion

        /// <summary>
        /// Decodes a raw register payload into the matching property: words little-endian, names
        /// as ASCII up to the first zero byte. A register with no case leaves every property
        /// unchanged.
        /// </summary>
        public void ValueHandler(StdSBSRegisters cmd, ref Byte[] rawValue)
        {
            // Every case goes through a property setter, so a reading equal to the stored one
            // raises no PropertyChanged and only changes reach bound controls. Numeric cases read
            // the first two bytes and ignore any extra bytes. A null or shorter array throws
            // ArgumentOutOfRangeException and leaves the property as it was.
            switch (cmd)
            {
                case StdSBSRegisters.Temperature:
                    // In 0.1 K: bytes {0xA6, 0x0B} read as 0x0BA6 = 2982, that is 298.2 K or about
                    // 25 °C.
                    Temperature = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.Voltage:
                    // Bytes {0x10, 0x27} give 0x2710 = 10000 mV, that is 10 V.
                    Voltage = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.Current:
                    // Read signed so the sign survives: bytes {0x18, 0xFC} give 0xFC18 = -1000 mA,
                    // a 1 A discharge; read unsigned they would give 64536.
                    Current = BinaryPrimitives.ReadInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.RelativeStateOfCharge:
                    // A percentage as the battery reports it; the value is stored without a range
                    // check, so readings above 100 pass through.
                    RelativeStateOfCharge = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.RunTimeToEmpty:
                    RunTimeToEmpty = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.AverageTimeToFull:
                    AverageTimeToFull = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.CycleCount:
                    CycleCount = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.DesignCapacity:
                    DesignCapacity = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.DesignVoltage:
                    DesignVoltage = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.ManufactureDate:
                    // Kept packed, not decoded; the day is value & 31, the month (value >> 5) & 15
                    // and the year (value >> 9) + 1980.
                    ManufactureDate = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.SerialNumber:
                    SerialNumber = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.ManufacturerName:
                    // ASCII maps each byte to one char, with bytes above 0x7F becoming '?', and
                    // Split('\0')[0] keeps the text before the first zero. So "ABC\0\0" becomes
                    // "ABC", and an array with no zero byte is kept whole. A null array throws
                    // ArgumentNullException.
                    ManufacturerName = Encoding.ASCII.GetString(rawValue).Split('\0')[0];
                    break;

                case StdSBSRegisters.DeviceName:
                    // Decoded the same way as the manufacturer name.
                    DeviceName = Encoding.ASCII.GetString(rawValue).Split('\0')[0];
                    break;

                // The cell registers run backwards, with CellVoltage1 at 0x3F down to CellVoltage4
                // at 0x3C; cases match enum members, so each reply goes to the property of the
                // same name.
                case StdSBSRegisters.CellVoltage1:
                    CellVoltage1 = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.CellVoltage2:
                    CellVoltage2 = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.CellVoltage3:
                    CellVoltage3 = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.CellVoltage4:
                    CellVoltage4 = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;

                case StdSBSRegisters.StateOfHealth:
                    // A percentage word like RelativeStateOfCharge, from the highest register code
                    // in the enum.
                    StateOfHealth = BinaryPrimitives.ReadUInt16LittleEndian(rawValue);
                    break;
            }
        }
    }
}
