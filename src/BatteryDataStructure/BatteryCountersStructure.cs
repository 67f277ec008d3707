/*
 * Packed usage counters forming the last block of BatteryTransferStructure; field order and types
 * fix the byte layout read from the EEPROM.
 */
using System.Runtime.InteropServices;

namespace UpsGen2Lib.BatteryDataStructure;

/// <summary>
/// Usage counters of the battery.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BatteryCountersStructure
{
    public float SoC;
    public float SoH;
    public float SumOfCoulombOut;
    public float SumOfCoulombIn;
    public uint OperatingTimeInSeconds;
    public uint NumOfTempMeasurements;
    public int SumOfTemperatures;
}
