/*
 * Groups the data objects for one UPS device: device information, the LTC3350 register copy,
 * battery A, ADC readings, service states, parameters and EEPROM battery data.
 */
using UpsGen2Lib.BatteryDataStructure.ViewModels;
using UpsGen2Lib.CommonDevices.Batteries;
using UpsGen2Lib.CommonDevices.Ltc3350;
using UpsGen2Lib.Upsi_2406_1208.DataObjects.LpcAdcs;
using UpsGen2Lib.Upsi_2406_1208.DataObjects.UpsParameter;
using UpsGen2Lib.Upsi_2406_1208.DataObjects.UpsServices;

namespace UpsGen2Lib.Upsi_2406_1208.DataObjects
{
    public class Upsi_DataObjects
    {
        public DeviceInformations DeviceInformation { set; get; }
        public LTC3350 LTC3350 { set; get; }
        public StdSBS Battery_A { get; set; }
        public LpcAdc Adc { get; set; }
        public UpsService UpsService { get; set; }
        public UpsParameters UpsParamter { get; set; }
        public BatteryAllData EEPromBatteryData { set; get; }



        /// <summary>
        /// Creates every member up front, so code holding this container can read each property
        /// without a null check unless a caller replaces it through its public setter.
        /// </summary>
        public Upsi_DataObjects()
        {
            DeviceInformation = new DeviceInformations();
            LTC3350 = new LTC3350();
            Battery_A = new StdSBS();
            Adc = new LpcAdc();
            UpsService = new UpsService();
            UpsParamter = new UpsParameters();
            EEPromBatteryData = new BatteryAllData();
        }
    }
}
