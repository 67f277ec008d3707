/*
 * Flag values of the 16-bit charger status word, one bit each; bit 10 and bits above 11 have no
 * member.
 */
using System;

namespace UpsGen2Lib.CommonDevices.Ltc3350
{
    /// <summary>
    /// Bits of the charger status register.
    /// </summary>
    [Flags]
    public enum ChargeStatusRegisters : ushort
    {
        STEPDOWN = 1 << 0,
        STEPUP = 1 << 1,
        CV = 1 << 2,
        UVLO = 1 << 3,
        INPUT_ILIM = 1 << 4,
        CAPPG = 1 << 5,
        SHNT = 1 << 6,
        BAL = 1 << 7,
        DIS = 1 << 8,
        CI = 1 << 9,
        PFO = 1 << 11,
    }
}
