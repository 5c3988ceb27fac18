/*
 * Two Prism events, one for a changed result and one for a finished result, share the
 * ResultInformation payload. The payload identifies a competitor result within a segment and
 * warm-up group, and carries a scored flag, an ice resurfacing count, an optional stopped time and
 * an optional time-entry type.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Results
{
    public class ResultChanged : PubSubEvent<ResultInformation>
    {
    }

    public class ResultFinished : PubSubEvent<ResultInformation>
    {
    }

    public class ResultInformation
    {
        public int CompetitorResultId { get; set; }
        public bool HasScored { get; set; }
        public int IceResurfacing { get; set; }
        public bool RefreshAnnouncerOnly { get; set; }
        public ResultType Result { get; set; }
        public int SegmentId { get; set; }
        public TimeSpan? StoppedTime { get; set; }
        public TimeEntry.Types? Type { get; set; }
        public int WarmupGroup { get; set; }
    }
}
