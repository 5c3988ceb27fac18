/*
 * Maps the MedalLists ORIS code to a print section: a new one-element list holding a Print entry
 * that points at the medallists layout file, built afresh on every call.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.MedalLists)]
    public class MedalList : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var medalLists = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\ME_Medallists.fmt"
                }
            };
            return medalLists;
        }
    }
}
