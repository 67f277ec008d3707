/*
 * Holds a table of eleven ushort entries, named Voltage_0 to Voltage_100 in steps of 10, as
 * bindable properties and copies them into a BatteryPeukertVoltageTableStructure. The constructor
 * fills the fields directly, Clear zeroes them through the setters, and GetTableAsStructure copies
 * each entry to the structure member with the same name.
 */
namespace UpsGen2Lib.BatteryDataStructure.ViewModels;

public class BatteryVoltageTableView : AbstractNotifyPropertyChanged
{
    private ushort _voltage_0;
    public ushort Voltage_0
    {
        get => _voltage_0;
        set => SetField(ref _voltage_0, value);
    }

    public ushort _voltage_10;
    public ushort Voltage_10
    {
        get => _voltage_10;
        set => SetField(ref _voltage_10, value);
    }

    private ushort _voltage_20;
    public ushort Voltage_20
    {
        get => _voltage_20;
        set => SetField(ref _voltage_20, value);
    }

    private ushort _voltage_30;
    public ushort Voltage_30
    {
        get => _voltage_30;
        set => SetField(ref _voltage_30, value);
    }

    private ushort _voltage_40;
    public ushort Voltage_40
    {
        get => _voltage_40;
        set => SetField(ref _voltage_40, value);
    }

    private ushort _voltage_50;
    public ushort Voltage_50
    {
        get => _voltage_50;
        set => SetField(ref _voltage_50, value);
    }

    private ushort _voltage_60;
    public ushort Voltage_60
    {
        get => _voltage_60;
        set => SetField(ref _voltage_60, value);
    }

    private ushort _voltage_70;
    public ushort Voltage_70
    {
        get => _voltage_70;
        set => SetField(ref _voltage_70, value);
    }

    private ushort _voltage_80;
    public ushort Voltage_80
    {
        get => _voltage_80;
        set => SetField(ref _voltage_80, value);
    }

    private ushort _voltage_90;
    public ushort Voltage_90
    {
        get => _voltage_90;
        set => SetField(ref _voltage_90, value);
    }

    private ushort _voltage_100;
    public ushort Voltage_100
    {
        get => _voltage_100;
        set => SetField(ref _voltage_100, value);
    }

    /// <summary>
    /// Resets all eleven entries to 0 through the setters, so each nonzero entry passes through
    /// SetField.
    /// </summary>
    public void Clear()
    {
        Voltage_0 = 0;
        Voltage_10 = 0;
        Voltage_20 = 0;
        Voltage_30 = 0;
        Voltage_40 = 0;
        Voltage_50 = 0;
        Voltage_60 = 0;
        Voltage_70 = 0;
        Voltage_80 = 0;
        Voltage_90 = 0;
        Voltage_100 = 0;
    }

    /// <summary>
    /// Voltage table
    /// </summary>
    public BatteryVoltageTableView(ushort voltage_0 = 0, ushort voltage_10 = 0, ushort voltage_20 = 0,
                                    ushort voltage_30 = 0, ushort volatge_40 = 0, ushort voltage_50 = 0,
                                    ushort voltage_60 = 0, ushort voltage_70 = 0, ushort voltage_80 = 0,
                                    ushort voltage_90 = 0, ushort voltage_100 = 0)
    {
        // Each parameter maps to the field with the same step number. The fifth parameter is
        // spelled volatge_40, so a caller passing it by name must use that spelling.
        _voltage_0 = voltage_0;
        _voltage_10 = voltage_10;
        _voltage_20 = voltage_20;
        _voltage_30 = voltage_30;
        _voltage_40 = volatge_40;
        _voltage_50 = voltage_50;
        _voltage_60 = voltage_60;
        _voltage_70 = voltage_70;
        _voltage_80 = voltage_80;
        _voltage_90 = voltage_90;
        _voltage_100 = voltage_100;
    }

    /// <summary>
    /// Writes only the eleven Voltage members of the structure; the Peukert members of the same
    /// structure type are filled by BatteryPeukertTableView.GetTableStructure, not here. Each entry
    /// is copied as a ushort with no conversion, so the values keep their 0 to 65535 range.
    /// </summary>
    public BatteryPeukertVoltageTableStructure GetTableAsStructure()
    {
        BatteryPeukertVoltageTableStructure struc = new BatteryPeukertVoltageTableStructure();
        struc.Voltage_0 = _voltage_0;
        struc.Voltage_10 = _voltage_10;
        struc.Voltage_20 = _voltage_20;
        struc.Voltage_30 = _voltage_30;
        struc.Voltage_40 = _voltage_40;
        struc.Voltage_50 = _voltage_50;
        struc.Voltage_60 = _voltage_60;
        struc.Voltage_70 = _voltage_70;
        struc.Voltage_80 = _voltage_80;
        struc.Voltage_90 = _voltage_90;
        struc.Voltage_100 = _voltage_100;

        return struc;
    }
}
