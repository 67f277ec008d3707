/*
 * Keeps an in-memory copy of the LTC3350 register map: alarm settings, mask settings, threshold
 * levels, control and status words, and measured values. Each value is a property that routes
 * through SetField in the base class. Raw register bytes arrive at ValueHandler, which picks the
 * target property by register ID and decodes the bytes into it. RoundRobin_GetNextRegister walks a
 * shared counter over register numbers and uses IsUnusedRegister to step over reserved entries, so
 * a caller can poll one register per call. ResetAllProperties zeroes the values and the counter,
 * and Clone copies the current state.
 */
using System;

namespace UpsGen2Lib.CommonDevices.Ltc3350
{
    /// <summary>
    /// Every instance field declared below is a value type, so a serialized or cloned instance
    /// carries the full register state and the polling position.
    /// </summary>
    [Serializable]
    public class LTC3350 : AbstractNotifyPropertyChanged, ICloneable
    {        
        #region class members

        public static readonly Byte I2CAdress = 9;       

        /// <summary>
        /// Holds the last register number handed out by RoundRobin_GetNextRegister. It starts at 0
        /// and ResetAllProperties sets it back to 0, so the first call after construction returns 1
        /// unless 1 is listed as unused.
        /// </summary>
        byte RoundRobinRegisterCounter = 0;

        /// <summary>
        /// Register IDs that RoundRobin_GetNextRegister must not return, searched by
        /// IsUnusedRegister. Only the three reserved IDs are listed, and their numeric values come
        /// from the Ltc3350Registers enum. ValueHandler accepts the same IDs but stores nothing for
        /// them.
        /// </summary>
        public static readonly Byte[] TableOf_UnusedRegister =
        {
            (Byte)Ltc3350Registers.RESERVED,
            (Byte)Ltc3350Registers.RESERVED_1,
            (Byte)Ltc3350Registers.RESERVED_2
        };

        /// <summary>
        /// Masks are held as enum values cast directly from the 16-bit raw word, so bits with no
        /// named enum member are kept as well.
        /// </summary>
        private AlarmRegisters clearAlarmRegister;
        private AlarmRegisters maskAlarmRegister; 
        /// <summary>
        /// Has the same enum type as monitorStatusRegister, so the mask bits and the status bits
        /// line up one to one.
        /// </summary>
        private MonitorRegisters maskMonitorStatusRegister;
        
        /// <summary>
        /// Plain 16-bit register contents stored as raw counts; this class does no scaling to
        /// volts, amps or degrees.
        /// </summary>
        private UInt16 capacitanceAndEsrMeasPeriod;
        private UInt16 vcapVoltageReferencDacSetting;
        private UInt16 vshuntCapacitorVoltageSetting;
        
        /// <summary>
        /// Alarm thresholds are unsigned like the configuration registers above, whereas the
        /// measured readings further down are signed.
        /// </summary>
        private UInt16 capacitorUndervoltageLevel;
        private UInt16 capacitorOvervoltageLevel;
        private UInt16 gpiUndervoltageLevel;
        private UInt16 gpiOvervoltageLevel;
        private UInt16 vinUndervoltageLevel;
        private UInt16 vinOvervoltageLevel;
        private UInt16 vcapUndervoltageLevel;
        private UInt16 vcapOvervoltageLevel;
        private UInt16 voutUndervoltageLevel;
        private UInt16 voutOvervoltageLevel;
        private UInt16 inputOvercurrentLevel;
        private UInt16 chargeUndercurrentLevel;
        private UInt16 dieTemperaturColdLevel;
        private UInt16 dieTemperatureHotLevel;
        private UInt16 esrHighLevel;
        private UInt16 capacitanceLowLevel;
        private ControlRegisters controlRegister;
        private UInt16 numberOfCapacitorsInstalled;
        /// <summary>
        /// Live status words, refreshed each time their register IDs pass through ValueHandler.
        /// </summary>
        private ChargeStatusRegisters chargerStatusRegister;
        private MonitorRegisters monitorStatusRegister;
        private AlarmRegisters alarmsRegister;
        /// <summary>
        /// The only value wider than 16 bits; ValueHandler decodes it from four bytes.
        /// </summary>
        private UInt32 measuredCapacitorStackCapacitance;
        private UInt16 measuredCapacitorEsr;
        /// <summary>
        /// Measured readings are decoded as signed 16-bit numbers, so a raw word of 0xFFFF reads as
        /// -1 rather than 65535.
        /// </summary>
        private Int16 measuredCap1Voltage;
        private Int16 measuredCap2Voltage;
        private Int16 measuredCap3Voltage;
        private Int16 measuredCap4Voltage;
        private Int16 measuredGpiVoltage;
        private Int16 measuredVinVoltage;
        private Int16 measuredVcapVoltage;
        private Int16 measuredVoutVoltage;
        private Int16 measuredInputCurrent;
        private Int16 measuredChargeCurrent;
        private Int16 measuredDieTemperature;

        #endregion

        #region class properties
        /// <summary>
        /// Each property routes through SetField rather than assigning its field directly. Whatever
        /// that method does on a change therefore also happens for values decoded in ValueHandler
        /// and for resets in ResetAllProperties.
        /// </summary>
        public AlarmRegisters ClearAlarmRegister
        {
            get { return clearAlarmRegister; }
            set { 
                SetField(ref clearAlarmRegister, value);
            }
        }

        public AlarmRegisters MaskAlarmRegister
        {
            get { return maskAlarmRegister; }
            set { SetField(ref maskAlarmRegister, value); }
        }

        public MonitorRegisters MaskMonitorStatusRegister
        {
            get { return maskMonitorStatusRegister; }
            set { SetField(ref maskMonitorStatusRegister, value); }
        }

        public UInt16 CapacitanceAndEsrMeasPeriod
        {
            get { return capacitanceAndEsrMeasPeriod; }
            set { SetField(ref capacitanceAndEsrMeasPeriod, value); }
        }

        public UInt16 VcapVoltageReferencDacSetting
        {
            get { return vcapVoltageReferencDacSetting; }
            set { SetField(ref vcapVoltageReferencDacSetting, value); }
        }

        public UInt16 VshuntCapacitorVoltageSetting
        {
            get { return vshuntCapacitorVoltageSetting; }
            set { SetField(ref vshuntCapacitorVoltageSetting, value); }
        }

        public UInt16 CapacitorUndervoltageLevel
        {
            get { return capacitorUndervoltageLevel; }
            set { SetField(ref capacitorUndervoltageLevel, value); }
        }

        public UInt16 CapacitorOvervoltageLevel
        {
            get { return capacitorOvervoltageLevel; }
            set { SetField(ref capacitorOvervoltageLevel, value); }
        }

        public UInt16 GpiUndervoltageLevel
        {
            get { return gpiUndervoltageLevel; }
            set { SetField(ref gpiUndervoltageLevel, value); }
        }

        public UInt16 GpiOvervoltageLevel
        {
            get { return gpiOvervoltageLevel; }
            set { SetField(ref gpiOvervoltageLevel, value); }
        }

        public UInt16 VinUndervoltageLevel
        {
            get { return vinUndervoltageLevel; }
            set { SetField(ref vinUndervoltageLevel, value); }
        }

        public UInt16 VinOvervoltageLevel
        {
            get { return vinOvervoltageLevel; }
            set { SetField(ref vinOvervoltageLevel, value); }
        }

        public UInt16 VcapUndervoltageLevel
        {
            get { return vcapUndervoltageLevel; }
            set { SetField(ref vcapUndervoltageLevel, value); }
        }

        public UInt16 VcapOvervoltageLevel
        {
            get { return vcapOvervoltageLevel; }
            set { SetField(ref vcapOvervoltageLevel, value); }
        }

        public UInt16 VoutUndervoltageLevel
        {
            get { return voutUndervoltageLevel; }
            set { SetField(ref voutUndervoltageLevel, value); }
        }

        public UInt16 VoutOvervoltageLevel
        {
            get { return voutOvervoltageLevel; }
            set { SetField(ref voutOvervoltageLevel, value); }
        }

        public UInt16 InputOvercurrentLevel
        {
            get { return inputOvercurrentLevel; }
            set { SetField(ref inputOvercurrentLevel, value); }
        }

        public UInt16 ChargeUndercurrentLevel
        {
            get { return chargeUndercurrentLevel; }
            set { SetField(ref chargeUndercurrentLevel, value); }
        }

        public UInt16 DieTemperaturColdLevel
        {
            get { return dieTemperaturColdLevel; }
            set { SetField(ref dieTemperaturColdLevel, value); }
        }

        public UInt16 DieTemperatureHotLevel
        {
            get { return dieTemperatureHotLevel; }
            set { SetField(ref dieTemperatureHotLevel, value); }
        }

        public UInt16 EsrHighLevel
        {
            get { return esrHighLevel; }
            set { SetField(ref esrHighLevel, value); }
        }

        public UInt16 CapacitanceLowLevel
        {
            get { return capacitanceLowLevel; }
            set { SetField(ref capacitanceLowLevel, value); }
        }

        public ControlRegisters ControlRegister
        {
            get { return controlRegister; }
            set { SetField(ref controlRegister, value); }
        }

        public UInt16 NumberOfCapacitorsInstalled
        {
            get { return numberOfCapacitorsInstalled; }
            set { SetField(ref numberOfCapacitorsInstalled, value); }
        }

        public ChargeStatusRegisters ChargerStatusRegister
        {
            get { return chargerStatusRegister; }
            set { SetField(ref chargerStatusRegister, value); }
        }

        public MonitorRegisters MonitorStatusRegister
        {
            get { return monitorStatusRegister; }
            set { SetField(ref monitorStatusRegister, value); }
        }

        public AlarmRegisters AlarmsRegister
        {
            get { return alarmsRegister; }
            set { SetField(ref alarmsRegister, value); }
        }

        /// <summary>
        /// The setter takes the full 32-bit value decoded in ValueHandler.
        /// </summary>
        public UInt32 MeasuredCapacitorStackCapacitance
        {
            get { return measuredCapacitorStackCapacitance; }
            set { SetField(ref measuredCapacitorStackCapacitance, value); }
        }

        public UInt16 MeasuredCapacitorEsr
        {
            get { return measuredCapacitorEsr; }
            set { SetField(ref measuredCapacitorEsr, value); }
        }

        public Int16 MeasuredCap1Voltage
        {
            get { return measuredCap1Voltage; }
            set { SetField(ref measuredCap1Voltage, value); }
        }

        public Int16 MeasuredCap2Voltage
        {
            get { return measuredCap2Voltage; }
            set { SetField(ref measuredCap2Voltage, value); }
        }

        public Int16 MeasuredCap3Voltage
        {
            get { return measuredCap3Voltage; }
            set { SetField(ref measuredCap3Voltage, value); }
        }

        public Int16 MeasuredCap4Voltage
        {
            get { return measuredCap4Voltage; }
            set { SetField(ref measuredCap4Voltage, value); }
        }

        public Int16 MeasuredGpiVoltage
        {
            get { return measuredGpiVoltage; }
            set { SetField(ref measuredGpiVoltage, value); }
        }

        public Int16 MeasuredVinVoltage
        {
            get { return measuredVinVoltage; }
            set { SetField(ref measuredVinVoltage, value); }
        }

        public Int16 MeasuredVcapVoltage
        {
            get { return measuredVcapVoltage; }
            set { SetField(ref measuredVcapVoltage, value); }
        }

        public Int16 MeasuredVoutVoltage
        {
            get { return measuredVoutVoltage; }
            set { SetField(ref measuredVoutVoltage, value); }
        }

        public Int16 MeasuredInputCurrent
        {
            get { return measuredInputCurrent; }
            set { SetField(ref measuredInputCurrent, value); }
        }

        public Int16 MeasuredChargeCurrent
        {
            get { return measuredChargeCurrent; }
            set { SetField(ref measuredChargeCurrent, value); }
        }

        public Int16 MeasuredDieTemperature
        {
            get { return measuredDieTemperature; }
            set { SetField(ref measuredDieTemperature, value); }
        }
        #endregion


        /// <summary>
        /// Goes through ResetAllProperties, so construction and reset leave the same state: counter
        /// at 0 and every register value at zero.
        /// </summary>
        public LTC3350()
        {
            ResetAllProperties();
        }
      
        /// <summary>
        /// Decodes one register read into its property. BitConverter reads the bytes from index 0
        /// in the host's byte order, so on a little-endian host {0x34, 0x12} becomes 0x1234 (4660).
        /// rawValue needs at least two bytes, and four for the capacitance register; BitConverter
        /// throws on a shorter array or on null. Bytes past those read are ignored. The array is
        /// passed by ref but is not reassigned or changed here.
        /// </summary>
        public void ValueHandler(Ltc3350Registers cmd, ref Byte[] rawValue)
        {
            // An ID that matches no case falls through the switch and changes nothing.
            switch (cmd)
            {
                // Clear, mask and status words are cast straight to their enum types without
                // checking which bits are defined.
                case Ltc3350Registers.CLEAR_ALARMS:
                    ClearAlarmRegister = (AlarmRegisters)BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.MASK_ALARMS:
                    MaskAlarmRegister = (AlarmRegisters)BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.MASK_MONITOR_STATUS:
                    MaskMonitorStatusRegister = (MonitorRegisters)BitConverter.ToUInt16(rawValue, 0);
                    break;

                // Configuration and level registers are decoded as unsigned 16-bit values, so
                // 0xFFFF reads as 65535.
                case Ltc3350Registers.CAPACITANCE_ESR_PERIOD:
                    CapacitanceAndEsrMeasPeriod = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.VCAP_DAC_REFERENCE:
                    VcapVoltageReferencDacSetting = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.CAP_VOLTAGE_SHUNT_SETTING:
                    VshuntCapacitorVoltageSetting = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.CAP_UNDERVOLTAGE_ALARM_LEVEL:
                    CapacitorUndervoltageLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.CAP_OVERVOLTAGE_ALARM_LEVEL:
                    CapacitorOvervoltageLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.GPI_UNDERVOLTAGE_ALARM_LEVEL:
                    GpiUndervoltageLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.GPI_OVERVOLTAGE_ALARM_LEVEL:
                    GpiOvervoltageLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.VIN_UNDERVOLTAGE_ALARM_LEVEL:
                    VinUndervoltageLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.VIN_OVERVOLTAGE_ALARM_LEVEL:
                    VinOvervoltageLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.VCAP_UNDERVOLTAGE_ALARM_LEVEL:
                    VcapUndervoltageLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.VCAP_OVERVOLTAGE_ALARM_LEVEL:
                    VcapOvervoltageLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.VOUT_UNDERVOLTAGE_ALARM_LEVEL:
                    VoutUndervoltageLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.VOUT_OVERVOLTAGE_ALARM_LEVEL:
                    VoutOvervoltageLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.INPUT_OVERCURRENT_ALARM_LEVEL:
                    InputOvercurrentLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.CHARGE_UNDERCURRENT_ALARM_LEVEL:
                    ChargeUndercurrentLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.DIE_TEMPERATURE_COLD_ALARM_LEVEL:
                    DieTemperaturColdLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.DIE_TEMPERATURE_HOT_ALARM_LEVEL:
                    DieTemperatureHotLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.ESR_HIGH_ALARM_LEVEL:
                    EsrHighLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.CAPACITANCE_LOW_ALARM_LEVEL:
                    CapacitanceLowLevel = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.CONTROL_REGISTER:
                    ControlRegister = (ControlRegisters)BitConverter.ToUInt16(rawValue, 0);
                    break;

                // Stored as the raw 16-bit word; nothing here limits it to the four per-capacitor
                // readings.
                case Ltc3350Registers.NUMBER_OF_CAPS_CONFIGURED:
                    NumberOfCapacitorsInstalled = BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.CHARGER_STATUS_REGISTER:
                    ChargerStatusRegister = (ChargeStatusRegisters)BitConverter.ToUInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.MONITOR_STATUS_REGISTER:
                    MonitorStatusRegister = (MonitorRegisters)BitConverter.ToUInt16(rawValue, 0);
                    break;

                // Active alarms are stored as read. Setting ClearAlarmRegister does not change
                // AlarmsRegister, since nothing in this class links the two.
                case Ltc3350Registers.ACTIVE_ALARMS_REGISTER:
                    AlarmsRegister = (AlarmRegisters)BitConverter.ToUInt16(rawValue, 0);
                    break;

                // The only case read as 32 bits; a two-byte buffer here makes BitConverter throw.
                case Ltc3350Registers.MEASURED_CAPACITANCE_VALUE:
                    MeasuredCapacitorStackCapacitance = BitConverter.ToUInt32(rawValue, 0);
                    break;

                case Ltc3350Registers.MEASURED_ESR_VALUE:
                    MeasuredCapacitorEsr = BitConverter.ToUInt16(rawValue, 0);
                    break;

                // From here on the readings are signed; see the field comment on
                // measuredCap1Voltage for how high words read.
                case Ltc3350Registers.CAP1_VOLTAGE_VALUE:
                    MeasuredCap1Voltage = BitConverter.ToInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.CAP2_VOLTAGE_VALUE:
                    MeasuredCap2Voltage = BitConverter.ToInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.CAP3_VOLTAGE_VALUE:
                    MeasuredCap3Voltage = BitConverter.ToInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.CAP4_VOLTAGE_VALUE:
                    MeasuredCap4Voltage = BitConverter.ToInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.GPI_VOLTAGE_VALUE:
                    MeasuredGpiVoltage = BitConverter.ToInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.VIN_VOLTAGE_VALUE:
                    MeasuredVinVoltage = BitConverter.ToInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.VCAP_VOLTAGE_VALUE:
                    MeasuredVcapVoltage = BitConverter.ToInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.VOUT_VOLTAGE_VALUE:
                    MeasuredVoutVoltage = BitConverter.ToInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.IN_CURRENT_VALUE:
                    MeasuredInputCurrent = BitConverter.ToInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.CHARGE_CURRENT_VALUE:
                    MeasuredChargeCurrent = BitConverter.ToInt16(rawValue, 0);
                    break;

                case Ltc3350Registers.DIE_TEMPERATUR_VALUE:
                    MeasuredDieTemperature = BitConverter.ToInt16(rawValue, 0);
                    break;

                // Reserved IDs are accepted but not stored, matching the entries that
                // RoundRobin_GetNextRegister skips.
                case Ltc3350Registers.RESERVED:
                case Ltc3350Registers.RESERVED_1:
                case Ltc3350Registers.RESERVED_2:
                    break;


            }
        }

        /// <summary>
        /// Advances the shared counter and returns the next register ID to poll. The do-while
        /// always steps at least once, then keeps stepping while the number is in
        /// TableOf_UnusedRegister, so consecutive reserved IDs are all skipped. Once the counter
        /// reaches 43 or more it is set to 0 and 0 is returned; 0 is not checked against the unused
        /// table. Trace: with the counter at 41, a call returns 42 if 42 is not reserved. The next
        /// call steps to 43, wraps and returns 0, and the call after that returns 1.
        /// </summary>
        public byte RoundRobin_GetNextRegister()
        {
            do
            { 
                // This is byte arithmetic, but the check below resets any value of 43 or more, so
                // the counter stays far below the byte limit of 255.
                RoundRobinRegisterCounter++;
            }while(IsUnusedRegister(RoundRobinRegisterCounter));

            // This comparison, not the register enum, decides how many register numbers the cycle
            // covers.
            if (RoundRobinRegisterCounter >= 43)
                RoundRobinRegisterCounter = 0;
            
            return RoundRobinRegisterCounter;
        }
       
        /// <summary>
        /// Scans the three-entry table in order and returns true on the first match, or false if
        /// nothing matches.
        /// </summary>
        public Boolean IsUnusedRegister(Byte reg)
        {
            Boolean isIncluded = false;
            for (Int32 i = 0; i < TableOf_UnusedRegister.Length; i++)
            {
                // The flag is overwritten on every pass, so the break is what keeps a true result
                // from being replaced by a later false.
                isIncluded = TableOf_UnusedRegister[i] == reg;
                if (isIncluded)
                    break;
            }
            return isIncluded;
        }
        
        /// <summary>
        /// Sets every register value to zero through its property rather than its field. It also
        /// moves the polling counter back to the start, so the next RoundRobin_GetNextRegister call
        /// begins at 1 again.
        /// </summary>
        public void ResetAllProperties()
        {
            // The counter has no property, so it is the one value reset directly.
            RoundRobinRegisterCounter = 0;
            ClearAlarmRegister = (AlarmRegisters)0;
            MaskAlarmRegister = (AlarmRegisters)0;
            MaskMonitorStatusRegister = (MonitorRegisters)0;
            CapacitanceAndEsrMeasPeriod = 0;
            VcapVoltageReferencDacSetting = 0;
            VshuntCapacitorVoltageSetting = 0;
            CapacitorUndervoltageLevel = 0;
            CapacitorOvervoltageLevel = 0;
            GpiUndervoltageLevel = 0;
            GpiOvervoltageLevel = 0;
            VinUndervoltageLevel = 0;
            VinOvervoltageLevel = 0;
            VcapUndervoltageLevel = 0;
            VcapOvervoltageLevel = 0;
            VoutUndervoltageLevel = 0;
            VoutOvervoltageLevel = 0;
            InputOvercurrentLevel = 0;
            ChargeUndercurrentLevel = 0;
            DieTemperaturColdLevel = 0;
            DieTemperatureHotLevel = 0;
            EsrHighLevel = 0;
            CapacitanceLowLevel = 0;
            ControlRegister = (ControlRegisters)0;
            NumberOfCapacitorsInstalled = 0;
            ChargerStatusRegister = (ChargeStatusRegisters)0;
            MonitorStatusRegister = (MonitorRegisters)0;
            AlarmsRegister = (AlarmRegisters)0;
            MeasuredCapacitorStackCapacitance = 0;
            MeasuredCapacitorEsr = 0;
            MeasuredCap1Voltage = 0;
            MeasuredCap2Voltage = 0;
            MeasuredCap3Voltage = 0;
            MeasuredCap4Voltage = 0;
            MeasuredGpiVoltage = 0;
            MeasuredVinVoltage = 0;
            MeasuredVcapVoltage = 0;
            MeasuredVoutVoltage = 0;
            MeasuredInputCurrent = 0;
            MeasuredChargeCurrent = 0;
            MeasuredDieTemperature = 0;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Every instance field declared in this class is a
        /// value type, so the clone's register values and polling counter change independently of
        /// the original's.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
