/*
 * Produces the print section for the team-event medal list: one Print entry naming the team
 * medallists layout, wrapped in a new list each time CreatePrintSection runs, independent of any
 * segment or setting.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.MedalListTeamEvent)]
    public class MedalListTeamEvent : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var medalListTeamEvent = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\ME_Medallists_Team.fmt"
                }
            };
            return medalListTeamEvent;
        }
    }
}
