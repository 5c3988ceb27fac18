/*
 * Builds a plain-text start list for a segment. A schedule calculator is taken from the factory,
 * used to compute the segment's time schedule, and handed back. Each competitor entry in the
 * schedule then becomes one line holding its start number, short name and NOC code, while
 * non-competitor entries are skipped.
 */
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.Extensions;
using System.Text;

namespace MelbeVex.TextOutput;

public interface IStartListTextFileGenerator
{
    StringBuilder GenerateStartListTextFile(Segment segment);
}

public class StartListTextFileGenerator : IStartListTextFileGenerator
{
    public ITelevisionNamesGenerator NamesGenerator { get; set; }
    public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

    public StringBuilder GenerateStartListTextFile(Segment segment)
    {
        var startListText = new StringBuilder();
        var timeScheduleCalc = SegmentScheduleCalcFactory.Create();
        var timeSchedule = timeScheduleCalc.CreateTimeSchedule(segment);
        // The calculator goes back to the factory as soon as the schedule exists, and it is not
        // touched afterwards.
        SegmentScheduleCalcFactory.Dispose(timeScheduleCalc);
        startListText.Clear();
        // Start numbers are zero-padded to two digits, or to three once there are 100 or more
        // competitor entries. For example, start number 7 prints as 07 among 40 competitors and as
        // 007 among 120.
        var useThreeDigits =
            timeSchedule.Times.Count(x => x.Type == TimeEntry.Types.Competitor) >= 100;
        foreach (var timeEntry in timeSchedule.Times)
        {
            if (timeEntry.Type == TimeEntry.Types.Competitor)
            {
                // Slashes in the short name are turned into hyphens. If the result, entry or
                // competitor is null, the NOC part comes out empty after the trailing space.
                var text = (useThreeDigits ? $"{timeEntry.StartNumber:000} " : $"{timeEntry.StartNumber:00} ") +
                           NamesGenerator.GetNameShortFrom(timeEntry.CompetitorResult?.Entry?.Competitor).Replace("/", "-") +
                           " " + timeEntry.CompetitorResult?.Entry?.Competitor?.GetNocCode();
                startListText.AppendLine(text);
            }
        }

        return startListText;
    }
}
