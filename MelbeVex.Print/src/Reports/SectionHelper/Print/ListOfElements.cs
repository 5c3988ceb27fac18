/*
 * Supplies the print section for both ISU list-of-elements codes, men and women alike: a fresh
 * one-element list whose single Print entry names the same layout file, with no input or state
 * involved.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.ProtokollISUListofElementsMen, PrintTable.ProtokollISUListofElementsWomen)]
    public class ListOfElements : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var listOfElements = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\ISU_List_of_Elements_Skate.fmt"
                }
            };
            return listOfElements;
        }
    }
}
