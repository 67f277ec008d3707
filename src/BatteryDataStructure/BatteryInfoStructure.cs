using System.Runtime.InteropServices;

namespace UpsGen2Lib.BatteryDataStructure;

/// <summary>
/// Identity block of the battery data as stored in the EEPROM; each text is a fixed-size ASCII
/// field ending in a zero byte.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
public struct BatteryInfoStructure
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string ManufacturerName;

    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string BatteryName;

    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string SerialNumber;

    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
    public string TypeOfBattery;

    public TypeOfSoc TypeOfSoc;
    public byte Version_Data;
}
