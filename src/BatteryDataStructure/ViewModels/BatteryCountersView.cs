namespace UpsGen2Lib.BatteryDataStructure.ViewModels;

/// <summary>
/// View model for the usage counters read from and written to the battery.
/// </summary>
public class BatteryCountersView : AbstractNotifyPropertyChanged
{
    private float _soc;
    /// <summary>
    /// State of charge 
    /// </summary>
    public float SoC
    {
        get => _soc;
        set => SetField(ref _soc, value);
    }

    private float _soh;
    /// <summary>
    /// State of health 
    /// </summary>
    public float SoH
    {
        get => _soh;
        set => SetField(ref _soh, value);
    }

    private float _sumOfCoulombOut;
    /// <summary>
    /// Sum of power taken from battery in [Cb] (Coulombs)
    /// </summary>
    public float SumOfCoulombOut
    {
        get => _sumOfCoulombOut;
        set => SetField(ref _sumOfCoulombOut, value);
    }

    private float _sumOfCoulombIn;
    /// <summary>
    /// Count with counter of input power in [Cb] (Coulombs)
    /// </summary>
    public float SumOfCoulombIn
    {
        get => _sumOfCoulombIn;
        set => SetField(ref _sumOfCoulombIn, value);
    }

    private uint _operatingTimeInSeconds;
    /// <summary>
    /// Operating time battery to switch off in [sec]
    /// </summary>
    public uint OperatingTimeInSeconds
    {
        get => _operatingTimeInSeconds;
        set => SetField(ref _operatingTimeInSeconds, value);
    }


    /// <summary>
    /// Starts at 1 together with a sum of 25, so a new instance represents one reading of 25
    /// degrees and an average taken from it needs no division by zero.
    /// </summary>
    private uint _numOfTempMeasurements = 1;
    /// <summary>
    /// Number of ammount of temperature measurements
    /// </summary>
    public uint NumOfTempMeasurements
    {
        get => _numOfTempMeasurements;
        set => SetField(ref _numOfTempMeasurements, value);
    }


    private int _sumOfTemperatures = 25;
    /// <summary>
    /// Sum of temperature measurements in [deg]
    /// </summary>
    public int SumOfTemperatures
    {
        get => _sumOfTemperatures;
        set => SetField(ref _sumOfTemperatures, value);
    }

    /// <summary>
    /// Unlike the constructor defaults, Clear sets the measurement count to 0, so an average
    /// computed after clearing would divide by zero.
    /// </summary>
    public void Clear()
    {
        SoC = 0;
        SoH = 0;
        SumOfCoulombOut = 0;
        SumOfCoulombIn = 0;
        OperatingTimeInSeconds = 0;
        NumOfTempMeasurements = 0;
        SumOfTemperatures = 0;
    }

    /// <summary>
    /// The Coulomb parameters are uint and become float on assignment, so fractional totals can
    /// only be set through the properties.
    /// </summary>
    public BatteryCountersView(float soc = 0.0f, float soh = 0.0f, uint sumOfCoulombOut = 0, uint sumOfCoulombIn = 0,
                                uint operatingTimeInSeconds = 0, uint numOfTempMeasurements = 1, int sumOfTemperatures = 25)
    {
        _soc = soc;
        _soh = soh;
        _sumOfCoulombOut = sumOfCoulombOut;
        _sumOfCoulombIn = sumOfCoulombIn;
        _operatingTimeInSeconds = operatingTimeInSeconds;
        _numOfTempMeasurements = numOfTempMeasurements;
        _sumOfTemperatures = sumOfTemperatures;

    }

    /// <summary>
    /// Copies all seven counters in one step; the structure receives the count and the sum rather
    /// than an average.
    /// </summary>
    public BatteryCountersStructure GetDataAsStructure()
    {
        BatteryCountersStructure struc = new BatteryCountersStructure();

        struc.SoC = _soc;
        struc.SoH = _soh;
        struc.SumOfCoulombOut = _sumOfCoulombOut;
        struc.SumOfCoulombIn = _sumOfCoulombIn;
        struc.OperatingTimeInSeconds = _operatingTimeInSeconds;
        struc.NumOfTempMeasurements = _numOfTempMeasurements;
        struc.SumOfTemperatures = _sumOfTemperatures;

        return struc;
    }
}
