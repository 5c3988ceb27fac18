/*
 * Serves six detailed result print table codes, plain and Short variants of ROandFP, SPandFS and
 * ROandFree, with one RL_RESULT_DET_PS.fmt template; CreatePrintSection has no input, so every
 * code gets the same new one-element list.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    [OrisCode(
        PrintTable.ResultsDetailedROandFP,
        PrintTable.ResultsDetailedSPandFS,
        PrintTable.ResultsDetailedROandFPShort,
        PrintTable.ResultsDetailedROandFree,
        PrintTable.ResultsDetailedSPandFSShort,
        PrintTable.ResultsDetailedROandFreeShort
        )]
    public class JudgesDetails : IPrintSectionCreator
    {
        public IList<Print> CreatePrintSection()
        {
            return new List<Print>
            {
                new Print
                {
                    Print1 = @"FMT_FSK\RL_RESULT_DET_PS.fmt"
                }
            };
        }
    }
}
