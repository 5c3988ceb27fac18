/*
 * Chooses between two draw list templates by looking at the entries of the parent category of the
 * constructor's segment, read afresh on every CreatePrintSection call.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    [OrisCode(PrintTable.DrawList)]
    public class DrawList : IPrintSectionCreator
    {
        private readonly Segment _segment;

        public DrawList(Segment segment)
        {
            _segment = segment;
        }

        public IList<Print> CreatePrintSection()
        {
            // True when at least one entry is in DrawGroup.New; an empty entry list gives false
            // and so the _hist template.
            var areNew = _segment.ParentCategory.Entries.Any(entry => entry.DrawGroup == DrawGroup.New);

            return new List<Print>
            {
                new Print
                {
                    Print1 = areNew ? @"FMT_FSK\DrawList.fmt" : @"FMT_FSK\DrawList_hist.fmt"
                }
            };
        }
    }
}
