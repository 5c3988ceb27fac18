using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements;

public partial class ResultCumulative
{
    /// <summary>
    /// Cumulative standings exist only for a whole segment, so one performance gives the live
    /// standings of its segment; a null competitor gives an empty list.
    /// </summary>
    public IList<resultType> CreateResultsFor(CompetitorResult competitorResult, SegmentSchedule segmentSchedule)
    {
        if (competitorResult == null)
        {
            return new List<resultType>();
        }

        return CreateResultsFor(competitorResult.ParentSegment, segmentSchedule, resultStatusType.LIVE);
    }
}
