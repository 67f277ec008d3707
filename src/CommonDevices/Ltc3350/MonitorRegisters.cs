using System;

namespace UpsGen2Lib.CommonDevices.Ltc3350
{
    /// <summary>
    /// Bits of the monitor status register and its mask: the capacitance and ESR measurement and
    /// the power state.
    /// </summary>
    [Flags]
    public enum MonitorRegisters : ushort
    {
        CAPESR_ACTIVE = 1 << 0,
        CAPESR_SCHEDULED = 1 << 1,
        CAPESR_PENDING = 1 << 2,
        CAP_DONE = 1 << 3,
        ESR_DONE = 1 << 4,
        CAP_FAILED = 1 << 5,
        ESR_FAILED = 1 << 6,
        POWER_FAILED = 1 << 8,
        POWER_RETURNED = 1 << 9,
    }
}
