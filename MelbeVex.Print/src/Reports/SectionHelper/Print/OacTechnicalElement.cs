/*
 * Provides the OacTechnicalElements print section as a single Print entry referencing the
 * technical-elements layout, wrapped in a newly allocated list on each call; the layout never
 * depends on the competition.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.OacTechnicalElements)]
    public class OacTechnicalElement : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var oacTechnicalElement = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\OA_Technical_Elements.fmt"
                }
            };
            return oacTechnicalElement;
        }
    }
}
