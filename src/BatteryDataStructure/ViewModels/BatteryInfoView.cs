/*
 * Keeps the descriptive identity of a battery as bindable properties and copies it into a
 * BatteryInfoStructure on request: the names, serial number, type text, SoC method and a data
 * version byte. The constructor and GetDataAsStructure work on the backing fields directly, while
 * Clear goes through the property setters.
 */
namespace UpsGen2Lib.BatteryDataStructure.ViewModels;

public class BatteryInfoView : AbstractNotifyPropertyChanged
{
    /// <summary>
    /// Name of the manufacturer
    /// </summary>
    public string ManufacturerName
    {
        get => _manufacturerName;
        set => SetField(ref _manufacturerName, value);
    }

    /// <summary>
    /// Name of the battery
    /// </summary>
    public string BatteryName
    {
        get => _batteryName;
        set => SetField(ref _batteryName, value);
    }

    /// <summary>
    /// Serial number
    /// </summary>
    public string SerialNumber
    {
        get => _serialNumber;
        set => SetField(ref _serialNumber, value);
    }

    /// <summary>
    /// Type of the battery (ASCII format)
    /// </summary>
    public string TypeOfBattery
    {
        get => _typeOfBattery;
        set => SetField(ref _typeOfBattery, value);
    }

    /// <summary>
    /// Type of SOC determination method
    /// </summary>
    private TypeOfSoc _typeOfSoc;
    public TypeOfSoc TypeOfSoc
    {
        get => _typeOfSoc;
        set => SetField(ref _typeOfSoc, value);
    }
    
    /// <summary>
    /// Version_Data
    /// </summary>
    private byte _version;
    public byte Version_Data
    {
        get => _version;
        set => SetField(ref _version, value);
    }


    /// <summary>
    /// The string fields start as string.Empty, and the constructor then overwrites each one with
    /// its argument, whose default is also an empty string.
    /// </summary>
    private string _manufacturerName = string.Empty;
    private string _batteryName = string.Empty;
    private string _serialNumber = string.Empty;
    private string _typeOfBattery = string.Empty;

    /// <summary>
    /// Assigns the backing fields directly, so construction does not pass through SetField for any
    /// of these values.
    /// </summary>
    public BatteryInfoView(string manName = "", string batName = "", string serNum = "", string typOfBatt = "", TypeOfSoc tSoc = TypeOfSoc.SOC_NONE, byte version = 0)
    {
        _manufacturerName = manName;
        _batteryName = batName;
        _serialNumber = serNum;
        _typeOfBattery = typOfBatt;
        _typeOfSoc = tSoc;
        _version = version;
    }

    /// <summary>
    /// Restores the same values as the constructor's defaults: empty strings, SOC_NONE and version
    /// 0.
    /// </summary>
    public void Clear()
    {
        ManufacturerName  = string.Empty;
        BatteryName       = string.Empty;
        SerialNumber      = string.Empty;
        TypeOfBattery     = string.Empty;
        TypeOfSoc         = TypeOfSoc.SOC_NONE;
        Version_Data      = 0;
    }

    /// <summary>
    /// Returns a new structure on each call; the string members receive the same string references
    /// that this view holds.
    /// </summary>
    public BatteryInfoStructure GetDataAsStructure()
    {
        BatteryInfoStructure struc = new BatteryInfoStructure();
        struc.ManufacturerName = _manufacturerName;
        struc.BatteryName = _batteryName;
        struc.SerialNumber = _serialNumber;
        struc.TypeOfBattery = _typeOfBattery;
        struc.TypeOfSoc = _typeOfSoc;
        struc.Version_Data = _version;

        return struc;
    }
}
