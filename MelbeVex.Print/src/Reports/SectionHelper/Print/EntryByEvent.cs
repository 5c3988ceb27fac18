/*
 * Three print table codes, EntryByEvent, EntryByEventFigures and EntryByEventDance, share this
 * creator; CreatePrintSection ignores which one applies and always returns a new list holding the
 * EL_EntryByEvent.fmt path.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    [OrisCode(PrintTable.EntryByEvent, PrintTable.EntryByEventFigures, PrintTable.EntryByEventDance)]
    public class EntryByEvent : IPrintSectionCreator
    {
        public IList<Print> CreatePrintSection()
        {
            return new List<Print>
            {
                new Print
                {
                    Print1 = @"FMT_FSK\EL_EntryByEvent.fmt"
                }
            };
        }
    }
}
