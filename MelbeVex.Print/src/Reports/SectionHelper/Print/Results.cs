/*
 * Supplies the CategoryResults print section as a freshly built one-element list whose Print entry
 * names the RL_Results layout. The layout file is fixed, so every call chooses the same one.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.CategoryResults)]
    public class Results : IPrintSectionCreator
    {
        private readonly Segment _segment;

        public Results(Segment segment)
        {
            _segment = segment;
        }

        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var results = new List<MelbeVex.Print.ReportDocument.Print>
            {
                new MelbeVex.Print.ReportDocument.Print
                {
                    Print1 = @"FMT_FSK\RL_Results.fmt"
                }
            };
            return results;
        }
    }
}
