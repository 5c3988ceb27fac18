/*
 * Chooses the team entry data checklist template from the competition settings of the event passed
 * to the constructor; the settings are read when CreatePrintSection runs, not at construction.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    [OrisCode(PrintTable.EntryDataChecklistTeams)]
    public class EntryDataCheckListTeam : IPrintSectionCreator
    {
        private readonly CompetitionEvent _competitionEvent;

        public EntryDataCheckListTeam(CompetitionEvent competitionEvent)
        {
            _competitionEvent = competitionEvent;
        }

        public IList<Print> CreatePrintSection()
        {
            // Standard team template, kept unless the competition is a youth one, in which case
            // the _YOG variant replaces it.
            var path = @"FMT_FSK\EL_EntryDataCheck_Team.fmt";

            if(_competitionEvent.CompetitionSetting.IsYouthCompetition())
                path = @"FMT_FSK\EL_EntryDataCheck_Team_YOG.fmt";

            return new List<Print>
            {
                new Print
                {
                    Print1 = path
                }
            };
        }
    }
}
