using System.Runtime.InteropServices;

namespace UpsGen2Lib.BatteryDataStructure;

/// <summary>
/// The voltage table (one value in mV per 10 % of charge) and the six Peukert coefficients.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BatteryPeukertVoltageTableStructure
{
    public ushort Voltage_0;
    public ushort Voltage_10;
    public ushort Voltage_20;
    public ushort Voltage_30;
    public ushort Voltage_40;
    public ushort Voltage_50;
    public ushort Voltage_60;
    public ushort Voltage_70;
    public ushort Voltage_80;
    public ushort Voltage_90;
    public ushort Voltage_100;
    public float Peukert_0;
    public float Peukert_1;
    public float Peukert_2;
    public float Peukert_3;
    public float Peukert_4;
    public float Peukert_5;
}
