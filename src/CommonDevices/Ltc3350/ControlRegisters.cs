using System;

namespace UpsGen2Lib.CommonDevices.Ltc3350
{
    /// <summary>
    /// Bits of the control register.
    /// </summary>
    [Flags]
    public enum ControlRegisters : ushort
    {
        STRT_CAPESR = 1 << 0,
        GPI_BUFFER_EN = 1 << 1,
        STOP_CAPESR = 1 << 2,
        CAP_SCALE = 1 << 3,
    }
}
