namespace UpsGen2Lib.BatteryDataStructure;

/// <summary>
/// How the state of charge of a battery is determined.
/// </summary>
public enum TypeOfSoc : byte
{
    SOC_NONE = 0,
}
