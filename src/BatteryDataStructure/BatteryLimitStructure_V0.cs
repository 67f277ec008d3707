/*
 * The older limit block in a sequential layout packed to one byte: it has the same fields as
 * BatteryLimitStructure_V3, but the six voltage, capacity and current values are 16-bit ushorts.
 */
using System.Runtime.InteropServices;

namespace UpsGen2Lib.BatteryDataStructure;

/// <summary>
/// Limit values in the older layout, with 16-bit voltages, capacity and currents.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BatteryLimitStructure_V0
{
    public ushort NominalVoltage;
    public ushort NominalCapacity;
    public ushort EndOfChargeVoltage;
    public ushort EndOfDischargeVoltage;
    public ushort MaxChargeCurrent;
    public ushort MaxDischargeCurrent;
    public byte BatteryRateHour;
    /// <summary>
    /// Temperature limits are signed bytes, so values below zero fit, within -128..127.
    /// </summary>
    public sbyte MaxChargeTemperature;
    public sbyte MinChargeTemperature;
    public sbyte MaxDischargeTemperature;
    public sbyte MinDischargeTemperature;
    public BatteryFeatures Features;
    public TypeOfTempSensor TypeOfTempSensor;
}
