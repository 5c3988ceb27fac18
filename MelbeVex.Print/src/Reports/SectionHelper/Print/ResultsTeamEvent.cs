/*
 * Builds the team-event results print section. It chooses between the YOG team layout and the
 * standard team layout using the competition settings reached through the segment given to the
 * constructor.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.CategoryResultsTeamEvent)]
    public class ResultsTeamEvent : IPrintSectionCreator
    {
        private readonly Segment _segment;

        public ResultsTeamEvent(Segment segment)
        {
            _segment = segment;
        }

        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var resultsTeamEvent = new List<MelbeVex.Print.ReportDocument.Print>
            {
                new MelbeVex.Print.ReportDocument.Print
                {
                    Print1 = IsYog() ? @"FMT_FSK\RL_ResultsTeam_YOG.fmt" : @"FMT_FSK\RL_ResultsTeam.fmt"
                }
            };
            return resultsTeamEvent;
        }

        /// <summary>
        /// Walks segment, parent category and parent event to the competition setting, so each of
        /// those links must be non-null. For example, a youth competition in Season2324 or later
        /// gets the standard team layout, and a non-youth competition gets it in any season.
        /// </summary>
        private bool IsYog()
        {
            CompetitionSetting competitionSetting = _segment.ParentCategory.ParentEvent.CompetitionSetting;
            // Youth competition alone is not enough; the season must also be below Season2324 in
            // enum value order.
            return competitionSetting.IsYouthCompetition() && competitionSetting.Season < Season.Season2324;
        }        
    }
}
