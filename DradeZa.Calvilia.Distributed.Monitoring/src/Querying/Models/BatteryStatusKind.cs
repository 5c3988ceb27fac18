using System;

namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
    /// <summary>
    /// Battery charge state flags, as the hardware exporter reports them ("Charging, High").
    /// </summary>
    [Flags]
    public enum BatteryStatusKind
    {
        None = 0,
        High = 1,
        Low = 2,
        Critical = 4,
        Charging = 8,
        NoSystemBattery = 128,
        Unknown = 255
    }
}
