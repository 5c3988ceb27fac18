/*
 * Flag values, so states combine, as in HEALTHY | DISTURBED, 260.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces.HealthState
{
    [Flags]
    public enum Healthiness
    {
        UNDEFINED = 1,
        UNKNOWN = 2,
        HEALTHY = 4,
        UNHEALTHY = 8,
        DISCONNECTED = 16,
        DISTURBED = 256
    }
}
