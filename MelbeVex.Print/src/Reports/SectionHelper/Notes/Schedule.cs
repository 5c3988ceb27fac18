/*
 * Supplies the time-schedule note: multi-sport competitions get one bold note directing readers
 * online for details and updates, and all others get an empty list through the early return.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.Notes.Base;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Notes
{
    [OrisCode(PrintTable.TimeSchedule)]
    public class Schedule : INotesSectionCreator
    {
        private readonly CompetitionEvent _competitionEvent;

        public Schedule(CompetitionEvent competitionEvent)
        {
            _competitionEvent = competitionEvent;
        }

        public IList<notes> CreateNotesSection()
        {
            var result = new List<notes>();
            if (!_competitionEvent.CompetitionSetting.IsMultiSportCompetition())
            {
                return result;
            }

            var note1 = new notes
            {
                N_Title = "Note:",
                N_Txt = "Please check online for more details and the latest updates.",
                N_TitleAttr = "BOLD"
            };
            result.Add(note1);
            return result;
        }
    }
}
