/*
 * Maps the OacProgramComponents code to a print section consisting of one Print entry with the
 * program-components layout file. The list is new on each call and does not depend on any segment
 * or setting.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.OacProgramComponents)]
    public class OacProgramComponent : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var oacProgramComponent = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\OA_Program_Components.fmt"
                }
            };
            return oacProgramComponent;
        }
    }
}
