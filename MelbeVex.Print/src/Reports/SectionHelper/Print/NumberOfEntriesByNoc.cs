/*
 * Handles the NumberOfEntriesByNoc code by returning one Print entry that names the
 * entries-per-NOC layout, in a list created per call. No constructor arguments or competition data
 * affect the chosen file.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.NumberOfEntriesByNoc)]
    public class NumberOfEntriesByNoc : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var numberOfEntriesByNoc = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\EL_No_Entries_NOC.fmt"
                }
            };
            return numberOfEntriesByNoc;
        }
    }
}
