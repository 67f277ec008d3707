/*
 * Names the codes of UPS service commands; the byte base type lets each member cast straight to
 * one command byte.
 */
namespace UpsGen2Lib.Upsi_2406_1208.CommandHandler {

    public enum UpsServiceCommands : byte {
        CMD_UPS_SET_USB_STRINGS = 16,
        CMD_UPS_SET_BATTERY_A_PRESENT = 17,
        CMD_UPS_SET_BATTERY_B_PRESENT = 18,
        CMD_UPS_SET_OUTPUT = 19,
        CMD_UPS_SET_CHARGER = 20,
        CMD_UPS_SVC_RESET_ADC_OFFSET = 23,
        CMD_UPS_GET_LOADED_BATT = 36,
        CMD_UPS_SET_BATT_EEPROM = 37,
        CMD_UPS_GET_BATT_FROM_EEPROM = 38,
        CMD_UPS_GET_COM_MODUL = 39,
        CMD_SET_UPS_TO_FIRMWARE_FLASH_MODE = 40,
        /// <summary>
        /// 0xFE is 254, set apart from the 16 to 40 range.
        /// </summary>
        CMD_UPS_SVC_RESET_SYSTEM = (byte)0xFE,
    }
}
