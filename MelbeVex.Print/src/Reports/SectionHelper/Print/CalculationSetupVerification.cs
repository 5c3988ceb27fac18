/*
 * Supplies the print section for the CalculationSetupVerification print table code: each call
 * returns a new one-element list whose Print1 is the fixed ISU_Calc_Setup.fmt path under FMT_FSK.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    [OrisCode(PrintTable.CalculationSetupVerification)]
    public class CalculationSetupVerification : IPrintSectionCreator
    {
        public IList<Print> CreatePrintSection()
        {
            return new List<Print>()
            {
                new Print()
                {
                    Print1 = @"FMT_FSK\ISU_Calc_Setup.fmt"
                }
            };
        }
    }
}
