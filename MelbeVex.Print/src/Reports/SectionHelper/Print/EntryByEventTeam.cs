/*
 * Maps the EntryByEventTeam print table code to the fixed EL_EntryByEvent_Team.fmt path; every
 * call returns a new list with one Print and only Print1 set.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    [OrisCode(PrintTable.EntryByEventTeam)]
    public class EntryByEventTeam : IPrintSectionCreator
    {
        public IList<Print> CreatePrintSection()
        {
            return new List<Print>
            {
                new Print
                {
                    Print1 = @"FMT_FSK\EL_EntryByEvent_Team.fmt"
                }
            };
        }
    }
}
