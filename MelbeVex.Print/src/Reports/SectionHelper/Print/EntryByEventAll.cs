/*
 * Both EntryByEventAll and EntryByEventAllBySegments map here, and both get the same
 * EL_EntryByEvent_all.fmt path, since CreatePrintSection takes no input and returns a new
 * one-element list each call.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    [OrisCode(PrintTable.EntryByEventAll, PrintTable.EntryByEventAllBySegments)]
    public class EntryByEventAll : IPrintSectionCreator
    {
        public IList<Print> CreatePrintSection()
        {
            return new List<Print>
            {
                new Print
                {
                    Print1 = @"FMT_FSK\EL_EntryByEvent_all.fmt"
                }
            };
        }
    }
}
