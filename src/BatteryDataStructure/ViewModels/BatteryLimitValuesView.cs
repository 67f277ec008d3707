/*
 * Holds a battery's rated values and operating limits as bindable properties and turns them into
 * one of two structure layouts; these cover voltages, capacity, currents, rate hour, temperature
 * windows, feature flags and sensor type. Values are stored as uint. GetDataAsStructure_V0 narrows
 * the six voltage, capacity and current values to ushort, and GetDataAsStructure_V3 copies them at
 * full width. The other seven members are copied unchanged into both layouts. The constructor
 * fills the backing fields, while Clear resets through the property setters.
 */
using System;

namespace UpsGen2Lib.BatteryDataStructure.ViewModels;

public class BatteryLimitValuesView : AbstractNotifyPropertyChanged
{
    /// <summary>
    /// Battery nominal voltage in [mV]
    /// </summary>
    private uint _nominalVoltage;
    public uint NominalVoltage
    {
        get => _nominalVoltage;
        set => SetField(ref _nominalVoltage, value);
    }
    /// <summary>
    /// Nominal battery capacity in [Ah]
    /// </summary>
    private uint _nominalCapacity;
    public uint NominalCapacity
    {
        get => _nominalCapacity;
            set => SetField(ref _nominalCapacity, value);
    }

    /// <summary>
    /// Max battery voltage (on 100% SoC) [mV]
    /// </summary>
    private uint _endOfChargeVoltage;
    public uint EndOfChargeVoltage
    {
        get => _endOfChargeVoltage;
        set => SetField(ref _endOfChargeVoltage, value);
    }

    /// <summary>
    /// Min battery voltage (on 0% SoC) [mV]
    /// </summary>
    private uint _endOfDischargeVoltage;
    public uint EndOfDischargeVoltage
    {
        get => _endOfDischargeVoltage;
        set => SetField(ref _endOfDischargeVoltage, value);
    }

    /// <summary>
    /// Max charge current in [mA]
    /// </summary>
    private uint _maxChargeCurrent;
    public uint MaxChargeCurrent
    {
        get => _maxChargeCurrent;
        set => SetField(ref _maxChargeCurrent, value);
    }

    /// <summary>
    /// Max discharge current in [mA]
    /// </summary>
    private uint _maxDischargeCurrent;
    public uint MaxDischargeCurrent
    {
        get => _maxDischargeCurrent;
        set => SetField(ref _maxDischargeCurrent, value);
    }

    /// <summary>
    /// Battery rate hour when Qn determined (1h or 20h) Qn @I/10
    /// </summary>
    private byte _batteryRateHour;
    public byte BatteryRateHour
    {
        get => _batteryRateHour;
        set => SetField(ref _batteryRateHour, value);
    }

    /// <summary>
    /// Max battery temperature on charge in [degC]
    /// </summary>
    private sbyte _maxChargeTemperature;
    /// <summary>
    /// The four temperature limits are sbyte, so each one holds a value from -128 to 127.
    /// </summary>
    public sbyte MaxChargeTemperature
    {
        get => _maxChargeTemperature;
        set => SetField(ref _maxChargeTemperature, value);
    }

    /// <summary>
    /// Min battery temperature on charge in [degC]
    /// </summary>
    private sbyte _minChargeTemperature;
    public sbyte MinChargeTemperature
    {
        get => _minChargeTemperature;
        set => SetField(ref _minChargeTemperature, value);
    }

    /// <summary>
    /// Max battery temperature on discharge in [degC]
    /// </summary>
    private sbyte _maxDischargeTemperature;
    public sbyte MaxDischargeTemperature
    {
        get => _maxDischargeTemperature;
        set => SetField(ref _maxDischargeTemperature, value);
    }

    /// <summary>
    /// Min battery temperature on discharge in [degC]
    /// </summary>
    private sbyte _minDischargeTemperature;
    public sbyte MinDischargeTemperature
    {
        get => _minDischargeTemperature;
        set => SetField(ref _minDischargeTemperature, value);
    }

    /// <summary>
    /// Battery features
    /// </summary>
    private BatteryFeatures _features;
    /// <summary>
    /// Uses the same BatteryFeatures flag type that BatteryFeatureView.GetFeatures returns; a value
    /// of 0 means no feature flags are set.
    /// </summary>
    public BatteryFeatures Features
    {
        get => _features;
        set => SetField(ref _features, value);
    }

    /// <summary>
    /// Type of temperature sensor;
    /// </summary>
    private TypeOfTempSensor _typeOfTempSensor;
    public TypeOfTempSensor TypeOfTempSensor
    {
        get => _typeOfTempSensor;
        set => SetField(ref _typeOfTempSensor, value);
    }

    /// <summary>
    /// Resets through the property setters to the same values as the constructor's defaults, with
    /// Features set to 0 (no flags) and the sensor type set to TEMP_NONE.
    /// </summary>
    public void Clear()
    {
        NominalVoltage = 0;
        NominalCapacity = 0;
        EndOfChargeVoltage = 0;
        EndOfDischargeVoltage = 0;
        MaxChargeCurrent = 0;
        MaxDischargeCurrent = 0;
        BatteryRateHour = 0;
        MaxChargeTemperature = 0;
        MinChargeTemperature = 0;
        MaxDischargeTemperature = 0;
        MinDischargeTemperature = 0;
        Features = 0;
        TypeOfTempSensor = TypeOfTempSensor.TEMP_NONE;
    }

    /// <summary>
    /// Takes the six voltage, capacity and current values as ushort and widens them into the uint
    /// fields, so a newly constructed instance holds each of them within 0 to 65535; only the
    /// property setters can store larger values.
    /// </summary>
    public BatteryLimitValuesView(ushort nominalVoltage = 0, ushort nominalCapacity = 0,
                                ushort endOfChargeVoltage = 0, ushort endOfDischargeVoltage = 0,
                                ushort maxChargeCurrent = 0, ushort maxDischargeCurrent = 0,
                                byte batteryRateHour = 0, sbyte maxChargeTemperature = 0,
                                sbyte minChargeTemperature = 0, sbyte maxDischargeTemperature = 0,
                                sbyte minDischargeTemperature = 0, BatteryFeatures features = 0,
                                TypeOfTempSensor typeOfTempSensor = TypeOfTempSensor.TEMP_NONE)
    {
        _nominalVoltage = nominalVoltage;
        _nominalCapacity = nominalCapacity;
        _endOfChargeVoltage = endOfChargeVoltage;
        _endOfDischargeVoltage = endOfDischargeVoltage;
        _maxChargeCurrent = maxChargeCurrent;
        _maxDischargeCurrent = maxDischargeCurrent;
        _batteryRateHour = batteryRateHour;
        _maxChargeTemperature = maxChargeTemperature;
        _minChargeTemperature = minChargeTemperature;
        _maxDischargeTemperature = maxDischargeTemperature;
        _minDischargeTemperature = minDischargeTemperature;
        _features = features;
        _typeOfTempSensor = typeOfTempSensor;
    }

    /// <summary>
    /// Convert.ToUInt16 checks the range, so any of the six uint values above 65535 makes this
    /// method throw OverflowException instead of truncating. For example, a NominalVoltage of 24000
    /// mV is copied as 24000, while 70000 throws before any structure is returned.
    /// </summary>
    public BatteryLimitStructure_V0 GetDataAsStructure_V0()
    {
        BatteryLimitStructure_V0 struc = new BatteryLimitStructure_V0();
        struc.NominalVoltage = Convert.ToUInt16(_nominalVoltage);
        struc.NominalCapacity = Convert.ToUInt16(_nominalCapacity);
        struc.EndOfChargeVoltage = Convert.ToUInt16(_endOfChargeVoltage);
        struc.EndOfDischargeVoltage = Convert.ToUInt16(_endOfDischargeVoltage);
        struc.MaxChargeCurrent = Convert.ToUInt16(_maxChargeCurrent);
        struc.MaxDischargeCurrent = Convert.ToUInt16(_maxDischargeCurrent);
        struc.BatteryRateHour = _batteryRateHour;
        struc.MaxChargeTemperature = _maxChargeTemperature;
        struc.MinChargeTemperature = _minChargeTemperature;
        struc.MaxDischargeTemperature = _maxDischargeTemperature;
        struc.MinDischargeTemperature = _minDischargeTemperature;
        // Features and TypeOfTempSensor are copied as enum values in both layouts, so the V0 and
        // V3 structures carry the same flags and sensor type.
        struc.Features = _features;
        struc.TypeOfTempSensor = _typeOfTempSensor;

        return struc;
    }

    /// <summary>
    /// Copies every member without conversion, so the voltage, capacity and current values keep
    /// their full uint range and this method does not throw on large values.
    /// </summary>
    public BatteryLimitStructure_V3 GetDataAsStructure_V3()
    {
        BatteryLimitStructure_V3 struc = new BatteryLimitStructure_V3();
        struc.NominalVoltage = _nominalVoltage;
        struc.NominalCapacity = _nominalCapacity;
        struc.EndOfChargeVoltage = _endOfChargeVoltage;
        struc.EndOfDischargeVoltage = _endOfDischargeVoltage;
        struc.MaxChargeCurrent = _maxChargeCurrent;
        struc.MaxDischargeCurrent = _maxDischargeCurrent;
        struc.BatteryRateHour = _batteryRateHour;
        struc.MaxChargeTemperature = _maxChargeTemperature;
        struc.MinChargeTemperature = _minChargeTemperature;
        struc.MaxDischargeTemperature = _maxDischargeTemperature;
        struc.MinDischargeTemperature = _minDischargeTemperature;
        struc.Features = _features;
        struc.TypeOfTempSensor = _typeOfTempSensor;

        return struc;
    }
}
