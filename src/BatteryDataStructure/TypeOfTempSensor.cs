namespace UpsGen2Lib.BatteryDataStructure;

/// <summary>
/// The kind of temperature sensor a battery has.
/// </summary>
public enum TypeOfTempSensor : byte
{
    TEMP_NONE = 0,
}
