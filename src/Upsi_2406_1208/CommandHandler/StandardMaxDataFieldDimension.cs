namespace UpsGen2Lib.Upsi_2406_1208.CommandHandler {

    /// <summary>
    /// Fixed widths of text fields sent to the UPS, each with its terminating zero.
    /// </summary>
    public enum StandardMaxDataFieldDimension {
        MAX_GET_SET_DATA_HW_VERSION = 9,
        MAX_GET_SET_DATA_SERIALNUMBER = 13,
    }
}
