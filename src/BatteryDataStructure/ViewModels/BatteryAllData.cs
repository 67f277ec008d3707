/*
 * Turns a battery-data reply into the six bindable views held here. SetFieldsFromByteArray unpacks
 * the bytes once into a BatteryTransferStructure through BinaryProtocol.ConvertBytesToStruct. It
 * then copies each block field by field in layout order: Info, Limits, the table (whose voltages
 * and Peukert coefficients go to two separate views), and Counters. The Features byte is used
 * twice: it is stored whole in LimitValues and split bit by bit into the check-box view. The views
 * are built with the object and never replaced, so a control can bind to them once.
 */
using UpsGen2Lib.Protocols.BinaryProtocol;

namespace UpsGen2Lib.BatteryDataStructure.ViewModels;

/// <summary>
/// All battery data of the EEPROM as views, filled from the UPS's reply; Status_WriteEEPROM holds
/// the status byte of the last write.
/// </summary>
public class BatteryAllData : AbstractNotifyPropertyChanged
{
    /// <summary>
    /// Get-only and built at construction, so each call to SetFieldsFromByteArray overwrites values
    /// inside these same objects.
    /// </summary>
    public BatteryInfoView Info { get; } = new BatteryInfoView();
    public BatteryLimitValuesView LimitValues { get; } = new BatteryLimitValuesView();
    public BatteryVoltageTableView VoltageTable { get; } = new BatteryVoltageTableView();
    public BatteryPeukertTableView PeukertTable { get; } = new BatteryPeukertTableView();
    public BatteryCountersView Counters { get; } = new BatteryCountersView();
    public BatteryFeatureView Features { get; } = new BatteryFeatureView();

    /// <summary>
    /// Nothing in this class sets the status; SetField notifies only when the new byte differs, so
    /// the same status written twice raises one event.
    /// </summary>
    private byte _status_WriteEEPROM;
    public byte Status_WriteEEPROM
    {
        get => _status_WriteEEPROM;
        set => SetField(ref _status_WriteEEPROM, value);
    }

    /// <summary>
    /// Reads a BatteryTransferStructure from its marshalled bytes (a shorter array leaves the rest
    /// zero) and sets every view through its properties; the feature check boxes follow the
    /// limits' Features.
    /// </summary>
    public void SetFieldsFromByteArray(byte[] data)
    {
        // data must not be null, as its Length is read. The bytes are copied into a zeroed buffer
        // of the struct's size, so a 114-byte reply fills only Info and leaves Limits, Table and
        // Counters at zero; bytes past the struct are dropped.
        BatteryTransferStructure battery = BinaryProtocol.ConvertBytesToStruct<BatteryTransferStructure>(data);

        Info.ManufacturerName = battery.Info.ManufacturerName;
        Info.BatteryName = battery.Info.BatteryName;
        Info.SerialNumber = battery.Info.SerialNumber;
        Info.TypeOfBattery = battery.Info.TypeOfBattery;
        Info.TypeOfSoc = battery.Info.TypeOfSoc;
        Info.Version_Data = battery.Info.Version_Data;

        // Kept in a local because the Features bits are read again below for the check boxes.
        BatteryLimitStructure_V3 limits = battery.Limits;
        LimitValues.NominalVoltage = limits.NominalVoltage;
        LimitValues.NominalCapacity = limits.NominalCapacity;
        LimitValues.EndOfChargeVoltage = limits.EndOfChargeVoltage;
        LimitValues.EndOfDischargeVoltage = limits.EndOfDischargeVoltage;
        LimitValues.MaxChargeCurrent = limits.MaxChargeCurrent;
        LimitValues.MaxDischargeCurrent = limits.MaxDischargeCurrent;
        LimitValues.BatteryRateHour = limits.BatteryRateHour;
        LimitValues.MaxChargeTemperature = limits.MaxChargeTemperature;
        LimitValues.MinChargeTemperature = limits.MinChargeTemperature;
        LimitValues.MaxDischargeTemperature = limits.MaxDischargeTemperature;
        LimitValues.MinDischargeTemperature = limits.MinDischargeTemperature;
        LimitValues.Features = limits.Features;
        LimitValues.TypeOfTempSensor = limits.TypeOfTempSensor;

        // One table block feeds two views: the eleven voltages go to VoltageTable and the six
        // floats to PeukertTable.
        BatteryPeukertVoltageTableStructure table = battery.Table;
        VoltageTable.Voltage_0 = table.Voltage_0;
        VoltageTable.Voltage_10 = table.Voltage_10;
        VoltageTable.Voltage_20 = table.Voltage_20;
        VoltageTable.Voltage_30 = table.Voltage_30;
        VoltageTable.Voltage_40 = table.Voltage_40;
        VoltageTable.Voltage_50 = table.Voltage_50;
        VoltageTable.Voltage_60 = table.Voltage_60;
        VoltageTable.Voltage_70 = table.Voltage_70;
        VoltageTable.Voltage_80 = table.Voltage_80;
        VoltageTable.Voltage_90 = table.Voltage_90;
        VoltageTable.Voltage_100 = table.Voltage_100;
        PeukertTable.Peukert_0 = table.Peukert_0;
        PeukertTable.Peukert_1 = table.Peukert_1;
        PeukertTable.Peukert_2 = table.Peukert_2;
        PeukertTable.Peukert_3 = table.Peukert_3;
        PeukertTable.Peukert_4 = table.Peukert_4;
        PeukertTable.Peukert_5 = table.Peukert_5;

        Counters.SoC = battery.Counters.SoC;
        Counters.SoH = battery.Counters.SoH;
        Counters.SumOfCoulombOut = battery.Counters.SumOfCoulombOut;
        Counters.SumOfCoulombIn = battery.Counters.SumOfCoulombIn;
        Counters.OperatingTimeInSeconds = battery.Counters.OperatingTimeInSeconds;
        Counters.NumOfTempMeasurements = battery.Counters.NumOfTempMeasurements;
        Counters.SumOfTemperatures = battery.Counters.SumOfTemperatures;

        // Each check box is one bit of the same byte: Features 0x05, bits 0 and 2, sets
        // HasTempSensor and ValuesAreDecimal true and the other six false.
        Features.HasTempSensor = limits.Features.HasFlag(BatteryFeatures.HAS_TEMP_SENSOR);
        Features.HasBatteryActivation = limits.Features.HasFlag(BatteryFeatures.HAS_BATT_ACTIVATION);
        Features.ValuesAreDecimal = limits.Features.HasFlag(BatteryFeatures.VALUES_ARE_DECIMAL);
        Features.Feature4 = limits.Features.HasFlag(BatteryFeatures.Feature4);
        Features.Feature5 = limits.Features.HasFlag(BatteryFeatures.Feature5);
        Features.Feature6 = limits.Features.HasFlag(BatteryFeatures.Feature6);
        Features.Feature7 = limits.Features.HasFlag(BatteryFeatures.Feature7);
        Features.Feature8 = limits.Features.HasFlag(BatteryFeatures.Feature8);
    }
}
