/*
 * Names the command byte of a frame, which follows start 0x01, the size byte and the device index.
 * A request without data is five bytes, like the reset frame 01 03 01 7A 04 the tests expect, so
 * CMD_UPS_GET_STATUS_FLAGS on index 1 would go out as 01 03 01 40 04.
 */
namespace UpsGen2Lib.Upsi_2406_1208.CommandHandler {

    /// <summary>
    /// Commands on Cmd_UpsIndex (CMD_UPS_SET_HW_AND_SN is sent on Cmd_UpsService). Every value is
    /// distinct, since CommandHandler switches on them; 0x7A is the reset to standard values.
    /// </summary>
    public enum UpsCommands : byte {
        CMD_UPS_GET_SET_INPUT = 0x20,
        CMD_UPS_GET_SET_OUTPUT = 0x21,
        CMD_UPS_SET_POWER_OFF = 0x22,
        /// <summary>
        /// The tests send this with HW1 and SN12, zero-padded to 9 and 13 bytes, so the size byte
        /// is 0x19, that is 22 data bytes plus 3.
        /// </summary>
        CMD_UPS_SET_HW_AND_SN = 0x23,
        CMD_UPS_GET_SET_SHUTDOWN_FLAG_OS = 0x2F,
        CMD_UPS_GET_STATUS_FLAGS = 0x40,
        CMD_UPS_GET_INPUT_VOLTAGE = 0x41,
        CMD_UPS_GET_INPUT_CURRENT = 0x42,
        CMD_UPS_GET_OUTPUT_VOLTAGE = 0x43,
        CMD_UPS_GET_OUTPUT_CURRENT = 0x44,
        CMD_UPS_GET_BATTERY_VOLTAGE = 0x45,
        CMD_UPS_GET_BATTERY_CURRENT = 0x46,
        CMD_UPS_GET_BATTERY_SOC = 0x47,
        CMD_UPS_GET_BATTERY_SOH = 0x48,
        CMD_UPS_GET_BATTERY_CYCLES = 0x49,
        CMD_UPS_GET_BATTERY_TEMPERATURE = 0x4A,
        CMD_UPS_GET_ERROR_CODE = 0x4B,
        CMD_UPS_GET_BATTERY_TIME2FULL = 0x4C,
        CMD_UPS_GET_BATTERY_TIME2EMPTY = 0x4D,
        CMD_UPS_GET_MANUFACTURER = 0x60,
        CMD_UPS_GET_SERIALNUMBER = 0x61,
        CMD_UPS_GET_DEVICENAME = 0x62,
        CMD_UPS_GET_FIRMWARE = 0x63,
        CMD_UPS_GET_BATTERY_NAME = 0x64,
        CMD_UPS_GET_CORE_VERSION = 0x65,
        CMD_UPS_GET_CPU_CORE_TEMPERATURE = 0x66,
        CMD_UPS_GET_HW_VERSION = 0x67,
        CMD_UPS_GET_SW_NODE_TEMP = 0x68,
    }
}
