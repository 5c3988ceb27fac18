/*
 * TechnicalPanel1 and TechnicalPanel2 both resolve to this class, which returns one Print entry
 * naming the tech panel judges layout in a new list, so the two panel codes print with the same
 * layout.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.TechnicalPanel1, PrintTable.TechnicalPanel2)]
    public class TechPanelJudges : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var techPanelJudges = new List<MelbeVex.Print.ReportDocument.Print>
            {
                new MelbeVex.Print.ReportDocument.Print
                {
                    Print1 = @"FMT_FSK\SL_Tech_Panel_Judges.fmt"
                }
            };
            return techPanelJudges;
        }
    }
}
