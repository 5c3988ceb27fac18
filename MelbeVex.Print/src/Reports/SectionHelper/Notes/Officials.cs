/*
 * Supplies one bold note for the competition officials list, saying under which body all officials
 * serve; this happens only for multi-sport competitions, and all others get an empty list.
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
    [OrisCode(PrintTable.CompetitionOfficialList)]
    public class Officials : INotesSectionCreator
    {
        private readonly CompetitionEvent _competitionEvent;

        public Officials(CompetitionEvent competitionEvent)
        {
            _competitionEvent = competitionEvent;
        }

        public IList<notes> CreateNotesSection()
        {
            var result = new List<notes>();

            if (_competitionEvent.CompetitionSetting.IsMultiSportCompetition())
            {
                var note = new notes
                {
                    N_Title = "Note:",
                    N_Txt = "All competition officials are serving under the ISU.",
                    N_TitleAttr = "BOLD"
                };
                result.Add(note);
            }
            return result;
        }
    }
}
