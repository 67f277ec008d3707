/*
 * Holds eight battery feature switches as bindable booleans and packs them into a BatteryFeatures
 * flag value. Each property setter goes through SetField from the base class. Clear turns every
 * switch off through those setters, and GetFeatures reads the backing fields to build the flags.
 */
namespace UpsGen2Lib.BatteryDataStructure.ViewModels;

public class BatteryFeatureView : AbstractNotifyPropertyChanged
{
    private bool _hasTempSensor;
    public bool HasTempSensor
    {
        get => _hasTempSensor;
        set => SetField(ref _hasTempSensor, value);
    }

    private bool _hasBatteryActivation;
    public bool HasBatteryActivation
    {
        get => _hasBatteryActivation;
        set => SetField(ref _hasBatteryActivation, value);
    }

    private bool _valuesAreDecimal;
    public bool ValuesAreDecimal
    {
        get => _valuesAreDecimal;
        set => SetField(ref _valuesAreDecimal, value);
    }

    private bool _feature4;
    public bool Feature4
    {
        get => _feature4;
        set => SetField(ref _feature4, value);
    }

    private bool _feature5;
    public bool Feature5
    {
        get => _feature5;
        set => SetField(ref _feature5, value);
    }

    private bool _feature6;
    public bool Feature6
    {
        get => _feature6;
        set => SetField(ref _feature6, value);
    }

    private bool _feature7;
    public bool Feature7
    {
        get => _feature7;
        set => SetField(ref _feature7, value);
    }

    private bool _feature8;
    public bool Feature8
    {
        get => _feature8;
        set => SetField(ref _feature8, value);
    }

    /// <summary>
    /// Resets through the properties rather than the fields, so every switch that was true passes
    /// through SetField when it is set to false.
    /// </summary>
    public void Clear()
    {
        HasTempSensor = false;
        HasBatteryActivation = false;
        ValuesAreDecimal = false;
        Feature4 = false;
        Feature5 = false;
        Feature6 = false;
        Feature7 = false;
        Feature8 = false;
    }

    /// <summary>
    /// Builds the flags one switch at a time, starting from zero: a true switch ORs its flag in,
    /// and a false one ANDs with that flag's complement so its bit stays clear. For example, with
    /// only HasTempSensor and Feature5 true the result is HAS_TEMP_SENSOR | Feature5, and with all
    /// eight switches false it is 0.
    /// </summary>
    public BatteryFeatures GetFeatures()
    {
        BatteryFeatures retVal = 0;

        if (_hasTempSensor == false)
        {
            retVal &= (~BatteryFeatures.HAS_TEMP_SENSOR);
        }
        else
        {
            retVal |= BatteryFeatures.HAS_TEMP_SENSOR;
        }

        if (_hasBatteryActivation == false)
        {
            retVal &= (~BatteryFeatures.HAS_BATT_ACTIVATION);
        }
        else
        {
            retVal |= BatteryFeatures.HAS_BATT_ACTIVATION;
        }

        if (_valuesAreDecimal == false)
        {
            retVal &= (~BatteryFeatures.VALUES_ARE_DECIMAL);
        }
        else
        {
            retVal |= BatteryFeatures.VALUES_ARE_DECIMAL;
        }

        // Feature4 to Feature8 follow the same pattern as the named switches, each mapping to the
        // BatteryFeatures member with the same name.
        if (_feature4 == false)
        {
            retVal &= (~BatteryFeatures.Feature4);
        }
        else
        {
            retVal |= BatteryFeatures.Feature4;
        }

        if (_feature5 == false)
        {
            retVal &= (~BatteryFeatures.Feature5);
        }
        else
        {
            retVal |= BatteryFeatures.Feature5;
        }

        if (_feature6 == false)
        {
            retVal &= (~BatteryFeatures.Feature6);
        }
        else
        {
            retVal |= BatteryFeatures.Feature6;
        }

        if (_feature7 == false)
        {
            retVal &= (~BatteryFeatures.Feature7);
        }
        else
        {
            retVal |= BatteryFeatures.Feature7;
        }

        if (_feature8 == false)
        {
            retVal &= (~BatteryFeatures.Feature8);
        }
        else
        {
            retVal |= BatteryFeatures.Feature8;
        }

        return retVal;
    }
}
