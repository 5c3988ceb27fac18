using System;
using AutoMapper;
using MelbeVex.Odf.Schema;
using ScheduleStatus = MelbeVex.Infrastructure.DomainModel.Competition.Segment.ScheduleStatus;

namespace MelbeVex.Odf.Installer;

public class
    OdfScheduleStatusConverter : ITypeConverter<ScheduleStatus, scheduleStatusType>
{
    public scheduleStatusType Convert (ScheduleStatus sourceInput, scheduleStatusType destination, ResolutionContext context)
    {
        // Round-tripping through the name turns undefined numeric values into CANCELLED instead of
        // letting them reach Enum.Parse.
        if (!Enum.TryParse(sourceInput.ToString(), out ScheduleStatus source))
        {
            return scheduleStatusType.CANCELLED;
        }

        switch (source)
        {
            // Interesting because of ODF-standard discussion.
            // GettingReady should be used instead of "Scheduled".
            // Hopefully passing some time on decision the mis-group is using "Scheduled" instead of "GettingReady"
            // Static wrapping is the first try, quite ugly.
            case ScheduleStatus.Scheduled:
            case ScheduleStatus.GettingReady:
                return scheduleStatusType.GETTING_READY;
            case ScheduleStatus.ScheduledBreak:
                return scheduleStatusType.SCHEDULED_BREAK;
            // MelbeVex.RunSegment marks a running segment with these from the first warm-up until Finished.
            case ScheduleStatus.MixedSkater:
            case ScheduleStatus.MixedSkaterChanged:
            case ScheduleStatus.Official:
                return scheduleStatusType.RUNNING;
            default:
                // Every other status name, uppercased, must match a scheduleStatusType member
                // exactly, or Enum.Parse throws.
                string type = source.ToString().ToUpper();
                return (scheduleStatusType)Enum.Parse(typeof(scheduleStatusType), type);
        }
    }
}
