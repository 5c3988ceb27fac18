/*
 * Supplies one fixed bold note for the medalist tables, saying that the rank by total counts gold,
 * silver and bronze medals together; no competition data is read.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.Notes.Base;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Notes
{
    [OrisCode(PrintTable.CompetitionMedalist, PrintTable.CompetitionMedalistNoc)]
    public class MedalStandings : INotesSectionCreator
    {
        public IList<notes> CreateNotesSection()
        {
            return new List<notes>
            {
                new notes
                {
                    N_Title = "Note:",
                    N_Txt = "Rank by Total is calculated by the total number of gold, silver and bronze medals.",
                    N_TitleAttr = "BOLD"
                }
            };
        }
    }
}
