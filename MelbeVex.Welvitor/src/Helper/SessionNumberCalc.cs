/*
 * Numbers a segment's session by the calendar day it starts on. Every dated segment of the
 * competition contributes its start date, the distinct dates are sorted, and the segment's day
 * gets its 1-based position in that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Welvitor.Helper;

public class SessionNumberCalc : ISessionNumberCalc
{
    public int GetSessionNumber(Segment segment)
    {
        var dates = GetStartDate(segment.ParentCategory.ParentEvent.CompetitionSetting.GetAllSegments())
            .OrderBy(x => x.Date);

        // A stored positive number wins. With segments on days 3, 3 and 5, a segment on day 5 gets
        // 2, and one without a start time gets 0.
        if (segment.SessionNumber > 0)
        {
            return segment.SessionNumber;
        }

        var index = 1;
        foreach (var dateTime in dates)
        {
            if (segment.StartTime.HasValue && dateTime.Date == segment.StartTime.Value.Date)
            {
                return index;
            }

            index++;
        }

        return 0;
    }

    private static IEnumerable<DateTime> GetStartDate(IEnumerable<Segment> segments)
    {
        return segments
            .Where(segment => segment.StartTime.HasValue)
            .GroupBy(segment => segment.StartTime.Value.Date)
            .Select(grouping => grouping.Key).ToList();
    }
}
