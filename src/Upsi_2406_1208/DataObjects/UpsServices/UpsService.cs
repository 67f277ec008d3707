/*
 * Keeps four on/off UPS service states and a counter that cycles through the service command codes
 * from FirstCommand to LastCommand, one code per GetNextCommand call. The states are properties
 * routed through SetField. Clone copies the states together with the counter, so a copy continues
 * the cycle from the same position.
 */
using System;
using UpsGen2Lib.Upsi_2406_1208.CommandHandler;

namespace UpsGen2Lib.Upsi_2406_1208.DataObjects.UpsServices
{
    [Serializable]
    public class UpsService : AbstractNotifyPropertyChanged , ICloneable
    {
        #region class Member

        public readonly Byte FirstCommand = (Byte)UpsServiceCommands.CMD_UPS_SET_BATTERY_A_PRESENT;                 //0x11
        public readonly Byte LastCommand = (Byte)UpsServiceCommands.CMD_UPS_SET_CHARGER;                            //0x14

        /// <summary>
        /// Holds the last command code handed out; the constructor sets it to FirstCommand.
        /// </summary>
        Byte RoundRobinRegisterCounter = 0;


        bool batteryA_SystemPresent;
        bool batteryB_SystemPresent;
        bool upsOutputEnable;
        bool upsLoaderEnable;
        #endregion

        #region Class Properties
        public bool BatteryA_SystemPresent
        {
            get { return batteryA_SystemPresent; }
            set { SetField(ref batteryA_SystemPresent, value); }
        }

        public bool BatteryB_SystemPresent
        {
            get { return batteryB_SystemPresent; }
            set { SetField(ref batteryB_SystemPresent, value); }
        }

        public bool UpsOutputEnable
        {
            get { return upsOutputEnable; }
            set { SetField(ref upsOutputEnable, value); }
        }

        public bool UpsLoaderEnable
        {
            get { return upsLoaderEnable; }
            set { SetField(ref upsLoaderEnable, value); }
        }
        #endregion

        public UpsService()
        {
            RoundRobinRegisterCounter = FirstCommand;

            BatteryA_SystemPresent = false;
            BatteryB_SystemPresent = false;
            UpsOutputEnable = false;
            UpsLoaderEnable = false;
        }

        /// <summary>
        /// Increments before comparing, so the first call after construction returns FirstCommand +
        /// 1, and FirstCommand itself comes only after a wrap. With the values noted beside the two
        /// fields, successive calls return 0x12, 0x13, 0x14, 0x11, 0x12 and so on.
        /// </summary>
        public byte GetNextCommand()
        {
            RoundRobinRegisterCounter++;
            if (RoundRobinRegisterCounter > LastCommand)
                RoundRobinRegisterCounter = FirstCommand;

            return RoundRobinRegisterCounter;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
