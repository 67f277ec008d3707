/*
 * Numbers UPS parameters as single bytes, adding ids 12 to 17 to those of UpsParametersId.
 */
namespace UpsGen2Lib.Upsi_2406_1208.DataObjects.UpsParameter {
    public enum UpsParametersID_R2 : byte {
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
        /// UpsParametersId uses 12 as its count marker instead.
        /// </summary>
        UPS_PARA_USB_PROTOCOL_MODE = 12,
        UPS_PARA_RS232_PROTOCOL_MODE = 13,
        UPS_PARA_USART_BAUDRATE = 14,
        UPS_PARA_MODBUS_ADDRESS = 15,
        UPS_PARA_MODBUS_TERMINATION = 16,
        UPS_PARA_MODBUS_BYTE_ORDER = 17,
        /// <summary>
        /// 18 counts members 0 to 17, so it can size a table indexed by id.
        /// </summary>
        UPS_PARA_SIZE_OF_LIST = 18,
    }
}
