/*
 * Maps the EntryByEventMusic print table code to the fixed EL_EntryByEvent_Mus.fmt path, returned
 * in a new one-element list each time CreatePrintSection runs, with only Print1 set.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    [OrisCode(PrintTable.EntryByEventMusic)]
    public class EntryByEventMusic : IPrintSectionCreator
    {
        public IList<Print> CreatePrintSection()
        {
            return new List<Print>
            {
                new Print
                {
                    Print1 = @"FMT_FSK\EL_EntryByEvent_Mus.fmt"
                }
            };
        }
    }
}
