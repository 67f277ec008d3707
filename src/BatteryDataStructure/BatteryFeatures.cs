using System;

namespace UpsGen2Lib.BatteryDataStructure;

/// <summary>
/// Feature flags of a battery, one bit each; BatteryFeatureView shows each as a check box.
/// </summary>
[Flags]
public enum BatteryFeatures : byte
{
    HAS_TEMP_SENSOR = 1 << 0,
    HAS_BATT_ACTIVATION = 1 << 1,
    VALUES_ARE_DECIMAL = 1 << 2,
    Feature4 = 1 << 3,
    Feature5 = 1 << 4,
    Feature6 = 1 << 5,
    Feature7 = 1 << 6,
    Feature8 = 1 << 7,
}
