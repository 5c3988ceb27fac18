/*
 * Holds a start and an end time as DateTime values.
 */
using System;

namespace ServiceContracts.Lanrotro
{
    public class LanrotroWarmupGroupsDto
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }
}
