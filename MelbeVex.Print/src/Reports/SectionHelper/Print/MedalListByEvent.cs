/*
 * Serves the MedalListByEvent code with a newly built one-element list whose Print entry names the
 * by-event medallists layout; the class keeps no state, so repeated calls return equal but
 * separate lists.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.MedalListByEvent)]
    public class MedalListByEvent : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var medalListByEvent = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\ME_MedallistsByEvent.fmt"
                }
            };
            return medalListByEvent;
        }
    }
}
