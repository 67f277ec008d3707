/*
 * Numbers UPS parameters 1 to 11 as single bytes, with a dummy 0 and a count marker last.
 */
namespace UpsGen2Lib.Upsi_2406_1208.DataObjects.UpsParameter {

    public enum UpsParametersId : byte {
        UPS_PARA_DUMMY_NOT_USE = 0,
        UPS_PARA_LOAD_SENSOR = 1,
        UPS_PARA_POWER_OFF_DELAY = 2,
        UPS_PARA_SHUTDOWN_DELAY = 3,
        UPS_PARA_RESTART_DELAY = 4,
        UPS_PARA_NEED_CAPA_ON_START = 5,
        UPS_PARA_IGNITION_TIMER = 6,
        UPS_PARA_OS_SHUTDOWN_SOC = 7,
        UPS_PARA_BATT_LOW_THRESHOLD = 8,
        UPS_PARA_RELAY_EVENT = 9,
        UPS_PARA_RS232_STATIC = 10,
        UPS_PARA_POWER_OFF_UPS_SOC = 11,
        /// <summary>
        /// 12 counts ids 0 to 11; in UpsParametersID_R2 the same value is
        /// UPS_PARA_USB_PROTOCOL_MODE.
        /// </summary>
        UPS_PARA_SIZE_OF_LIST = 12,
    }
}
