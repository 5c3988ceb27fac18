/*
 * Extends a per-result time flag with display data: name, country code, start number, start and
 * end times, entry type, warmup group number, position in that group and an enable flag.
 */
using System;

namespace ServiceContracts.TimeSchedule
{
    public class TimeEntryDto : SaveTimeEntryDto
    {
        public string DisplayName { get; set; }
        public string NocCode { get; set; }
        public int StartNumber { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public TimeEntryType Type { get; set; }
        public int WarmupGroup { get; set; }
        public PositionInWarmupGroup PositionInWarmupGroup { get; set; }
        public bool EnableNoTimesCalculated { get; set; }
    }
}
