/*
 * Pairs a group number with a resurfacing duration given as TimeSpan.
 */
using System;


namespace ServiceContracts.TimeSchedule
{
    public class IceResurfacingDto
    {
        public int GroupNumber { get; set; }
        public TimeSpan Duration { get; set; }
    }
}
