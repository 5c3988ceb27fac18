/*
 * Covers the couple, other, single and team variants of the tech specials list with one output: a
 * fresh one-element list whose Print entry names the JLE_TSS layout, so the competitor type does
 * not change the layout here.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.TechSpecialsListCouple, PrintTable.TechSpecialsListOther, PrintTable.TechSpecialsListSingle, PrintTable.TechSpecialsListTeam)]
    public class TechnicalSpecialsListSheet : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var technicalSpecialsListSheet = new List<MelbeVex.Print.ReportDocument.Print>
            {
                new MelbeVex.Print.ReportDocument.Print
                {
                    Print1 = @"FMT_FSK\JLE_TSS.fmt"
                }
            };
            return technicalSpecialsListSheet;
        }
    }
}
