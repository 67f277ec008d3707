namespace UpsGen2Lib.CommonDevices.Batteries
{
    /// <summary>
    /// Smart Battery Data registers that a battery index of the UPS answers; the UPS takes the
    /// register as command.
    /// </summary>
    public enum StdSBSRegisters : byte
    {
        Temperature = 0x08,
        Voltage = 0x09,
        Current = 0x0A,
        RelativeStateOfCharge = 0x0D,
        RunTimeToEmpty = 0x11,
        AverageTimeToFull = 0x13,
        CycleCount = 0x17,
        DesignCapacity = 0x18,
        DesignVoltage = 0x19,
        ManufactureDate = 0x1B,
        SerialNumber = 0x1C,
        ManufacturerName = 0x20,
        DeviceName = 0x21,
        CellVoltage4 = 0x3C,
        CellVoltage3 = 0x3D,
        CellVoltage2 = 0x3E,
        CellVoltage1 = 0x3F,
        StateOfHealth = 0x4F,
    }
}
