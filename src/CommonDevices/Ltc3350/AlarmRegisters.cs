using System;

namespace UpsGen2Lib.CommonDevices.Ltc3350
{
    /// <summary>
    /// Bits of the alarm registers (clear, mask and active alarms), one per alarm level.
    /// </summary>
    [Flags]
    public enum AlarmRegisters : ushort
    {
        CAP_UV = 1 << 0,
        CAP_OV = 1 << 1,
        GPI_UV = 1 << 2,
        GPI_OV = 1 << 3,
        VIN_UV = 1 << 4,
        VIN_OV = 1 << 5,
        VCAP_UV = 1 << 6,
        VCAP_OV = 1 << 7,
        VOUT_UV = 1 << 8,
        VOUT_OV = 1 << 9,
        IIN_OC = 1 << 10,
        ICHG_UC = 1 << 11,
        DTEMP_COLD = 1 << 12,
        DTEMP_HOT = 1 << 13,
        ESR_HI = 1 << 14,
        CAP_LO = 1 << 15,
    }
}
