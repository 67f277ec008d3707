using System.Runtime.InteropServices;

namespace UpsGen2Lib.BatteryDataStructure;

/// <summary>
/// Limit values in the newer layout, with 32-bit voltages, capacity and currents; the layout
/// the transfer structure carries.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BatteryLimitStructure_V3
{
    public uint NominalVoltage;
    public uint NominalCapacity;
    public uint EndOfChargeVoltage;
    public uint EndOfDischargeVoltage;
    public uint MaxChargeCurrent;
    public uint MaxDischargeCurrent;
    public byte BatteryRateHour;
    public sbyte MaxChargeTemperature;
    public sbyte MinChargeTemperature;
    public sbyte MaxDischargeTemperature;
    public sbyte MinDischargeTemperature;
    public BatteryFeatures Features;
    public TypeOfTempSensor TypeOfTempSensor;
}
