/*
 * Produces the list of notes entries for a report document.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Notes
{
    public interface INotesSectionCreator
    {
        IList<notes> CreateNotesSection();
    }
}
