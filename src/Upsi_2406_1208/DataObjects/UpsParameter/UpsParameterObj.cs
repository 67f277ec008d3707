/*
 * Describes one UPS parameter: its ID, its allowed range, a standard value, an enable flag and the
 * current value, each a property routed through SetField.
 */
using System;

namespace UpsGen2Lib.Upsi_2406_1208.DataObjects.UpsParameter
{
    public class UpsParameterObj : AbstractNotifyPropertyChanged
    {
        private UpsParametersID_R2 id;
        private ushort min;
        /// <summary>
        /// Defaults to 65535, the largest ushort, so with Min at 0 a new object covers the whole
        /// 16-bit range. Value is not checked against Min or Max here.
        /// </summary>
        private ushort max = 65535;
        private ushort stdValue;
        private bool isEnabled;
        private ushort value;

        public UpsParametersID_R2 Id
        {
             get { return id; }
             set { SetField(ref id, value); }
        }

        public UInt16 Min
        {
             get { return min; }
             set { SetField(ref min, value); }
        }

        public UInt16 Max
        {
             get { return max; }
             set { SetField(ref max, value); }
        }

        public UInt16 StdValue
        {
             get { return stdValue; }
             set { SetField(ref stdValue, value); }
        }

        public bool IsEnabled
        {
             get { return isEnabled; }
             set { SetField(ref isEnabled, value); }
        }

        public UInt16 Value
        {
             get { return value; }
             set { SetField(ref this.value, value); }
        }
    }
}
