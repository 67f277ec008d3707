namespace UpsGen2Lib.Upsi_2406_1208.CommandHandler {

    /// <summary>
    /// The device index byte of a frame header: which part of the UPS a command is for.
    /// </summary>
    public enum UpsCmdDeviceIndex : byte {
        Cmd_UpsIndex = 1,
        Cmd_LpcAdcIndex = 2,
        Cmd_Ltc3350Index = 3,
        Cmd_BatteryAIndex = 4,
        Cmd_BatteryBIndex = 5,
        Cmd_UpsService = 6,
        Cmd_UpsParameter = 7,
        Cmd_UpsDisplay = 8,
    }
}
