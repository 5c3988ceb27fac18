/*
 * Returns the figure skating medal standings print section, a single Print entry naming one format
 * file; the OrisCode attribute tags the class with that table's code.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    /// <summary>
    /// Layout template for the figure skating medal standings report.
    /// </summary>
    [OrisCode(PrintTable.FigureSkatingMedalStandings)]
    public class FigureSkatingMedalStanding : IPrintSectionCreator
    {
        /// <summary>
        /// Builds a new list on each call, so callers never share one instance.
        /// </summary>
        public IList<Print> CreatePrintSection()
        {
            return new List<Print>
            {
                new Print
                {
                    // The verbatim string keeps the backslash literal instead of treating it as an
                    // escape.
                    Print1 = @"FMT_FSK\ME_FSK_MedalStand.fmt"
                }
            };
        }
    }
}
