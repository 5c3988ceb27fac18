/*
 * Supplies an empty notes section for reports that print no notes.
 */
using System.Collections.Generic;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.Notes.Base;

namespace MelbeVex.Print.Reports.SectionHelper.Notes
{
    public class Default : INotesSectionCreator
    {
        /// <summary>
        /// Returns a new empty list on every call, never null.
        /// </summary>
        public IList<notes> CreateNotesSection()
        {
            var result = new List<notes>();

            return result;
        }
    }
}
