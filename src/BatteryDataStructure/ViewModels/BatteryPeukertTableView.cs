/*
 * Holds six Peukert values as bindable float properties and copies them into a
 * BatteryPeukertVoltageTableStructure. The constructor fills the fields directly, and Clear resets
 * them to 0 through the setters.
 */
namespace UpsGen2Lib.BatteryDataStructure.ViewModels;

public class BatteryPeukertTableView : AbstractNotifyPropertyChanged
{
    private float _peukert_0;
    public float Peukert_0
    {
        get => _peukert_0;
        set => SetField(ref _peukert_0, value);
    }

    private float _peukert_1;
    public float Peukert_1
    {
        get => _peukert_1;
        set => SetField(ref _peukert_1, value);
    }

    private float _peukert_2;
    public float Peukert_2
    {
        get => _peukert_2;
        set => SetField(ref _peukert_2, value);
    }

    private float _peukert_3;
    public float Peukert_3
    {
        get => _peukert_3;
        set => SetField(ref _peukert_3, value);
    }

    private float _peukert_4;
    public float Peukert_4
    {
        get => _peukert_4;
        set => SetField(ref _peukert_4, value);
    }

    private float _peukert_5;
    public float Peukert_5
    {
        get => _peukert_5;
        set => SetField(ref _peukert_5, value);
    }

    /// <summary>
    /// Zeroes all six values through the setters, which matches the constructor's defaults.
    /// </summary>
    public void Clear()
    {
        Peukert_0 = 0;
        Peukert_1 = 0;
        Peukert_2 = 0;
        Peukert_3 = 0;
        Peukert_4 = 0;
        Peukert_5 = 0;
    }

    /// <summary>
    /// Peukert voltage table
    /// </summary>
    public BatteryPeukertTableView(float peukert_0 = 0.0f, float peukert_1 = 0.0f, float peukert_2 = 0.0f,
                                    float peukert_3 = 0.0f, float peukert_4 = 0.0f, float peukert_5 = 0.0f)
    {
        _peukert_0 = peukert_0;
        _peukert_1 = peukert_1;
        _peukert_2 = peukert_2;
        _peukert_3 = peukert_3;
        _peukert_4 = peukert_4;
        _peukert_5 = peukert_5;
    }

    /// <summary>
    /// Writes only the six Peukert members of the structure.
    /// BatteryVoltageTableView.GetTableAsStructure fills the Voltage members of this same structure
    /// type, and neither method writes the other's members.
    /// </summary>
    public BatteryPeukertVoltageTableStructure GetTableStructure()
    {
        BatteryPeukertVoltageTableStructure struc = new BatteryPeukertVoltageTableStructure();

        struc.Peukert_0 = _peukert_0;
        struc.Peukert_1 = _peukert_1;
        struc.Peukert_2 = _peukert_2;
        struc.Peukert_3 = _peukert_3;
        struc.Peukert_4 = _peukert_4;
        struc.Peukert_5 = _peukert_5;

        return struc;
    }
}
