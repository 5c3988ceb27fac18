/*
 * Returns the SL_ShortPro.fmt template in a new one-element list; unlike the coded creators it
 * carries no OrisCode attribute and needs no input.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    public class DefaultPrintSectionCreator : IPrintSectionCreator
    {
        public IList<Print> CreatePrintSection()
        {
            return new List<Print>
            {
                new Print
                {
                    Print1 = @"FMT_FSK\SL_ShortPro.fmt"
                }
            };
        }
    }
}
