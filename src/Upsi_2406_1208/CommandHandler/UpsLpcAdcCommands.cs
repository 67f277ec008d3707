namespace UpsGen2Lib.Upsi_2406_1208.CommandHandler {

    /// <summary>
    /// Commands on Cmd_LpcAdcIndex, one per ADC channel; LpcAdc.GetNextAdcDevice cycles 0..3.
    /// </summary>
    public enum UpsLpcAdcCommands : byte {
        CMD_UPS_ADC_CPU_TEMP = 0,
        CMD_UPS_ADC_OUTPUTCURRENT = 1,
        CMD_UPS_ADC_INPUT_VOLTAGE = 2,
        CMD_UPS_ADC_ANALOG_READ = 3,
    }
}
