using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Title
{
    [OrisCode(PrintTable.SegmentResultLong, PrintTable.OverAllRankingEvent, PrintTable.OverAllRanking,
        PrintTable.OverAllRankingFinal)]
    public class TitleResults : TitleBaseSectionCreator
    {
        /// <summary>
        /// No Segment is set, so date, time and segment name come only from the Category's last
        /// segment. No "after X of Y" is printed.
        /// </summary>
        public TitleResults(Segment segment)
        {
            // set title category and event from the segment
            // Title will be generated from other information in the creater like start time etc.

            Category = segment.ParentCategory;
            EventTitle = false;
            // Set explicitly so the title's event line does not depend on Segment.
            CompetitionEvent = segment.ParentCategory.ParentEvent;
        }
    }
}
