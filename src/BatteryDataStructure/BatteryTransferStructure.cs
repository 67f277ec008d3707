using System.Runtime.InteropServices;

namespace UpsGen2Lib.BatteryDataStructure;

/// <summary>
/// All battery data in the order it is written to and read from the EEPROM; it marshals to at
/// most 250 bytes, the most CommandHandler.CMD_Set_BatteryDataToEEPROM sends.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BatteryTransferStructure
{
    public BatteryInfoStructure Info;
    public BatteryLimitStructure_V3 Limits;
    public BatteryPeukertVoltageTableStructure Table;
    public BatteryCountersStructure Counters;
}
