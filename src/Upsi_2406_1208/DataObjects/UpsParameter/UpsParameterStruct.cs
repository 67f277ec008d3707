/*
 * Packed UPS parameter records: one with limits and a standard value, and one that carries only
 * id, enable flag and value.
 */
using System.Runtime.InteropServices;

namespace UpsGen2Lib.Upsi_2406_1208.DataObjects.UpsParameter {

    /// <summary>
    /// Pack = 1 drops padding, so this record spans 1+2+2+2+1+2 = 10 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UpsParameterStruct {
        public UpsParametersID_R2 Id;
        public ushort Min;
        public ushort Max;
        public ushort stdValue;
        public byte isEnabled;
        public ushort Value;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UpsParameterTransferStruct {
        public UpsParametersID_R2 Id;
        public bool isEnabled;
        public ushort Value;
    }

}
