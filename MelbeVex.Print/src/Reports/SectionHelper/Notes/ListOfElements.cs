/*
 * Builds the single bold note under the technical element tables, naming element season versions
 * read from the injected ElementCache. By default the note names both the regular and the
 * synchronized version. Only for the summary table with a known category is it narrowed to the one
 * version that matches the category type. ElementCache must be set before CreateNotesSection is
 * called.
 */
using System.Collections.Generic;
using CPDocument;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.Notes.Base;
using ServiceContracts.Print;
using Category = MelbeVex.Infrastructure.DomainModel.Competition.Category;

namespace MelbeVex.Print.Reports.SectionHelper.Notes
{
    [OrisCode(PrintTable.TechnicalElementsDetailsAndScores, PrintTable.TechnicalElementsSummaryDetailsAndScores)]
    public class ListOfElements : INotesSectionCreator
    {
        private readonly Category _category;
        private readonly PrintTable _orisCode;

        public IElementCache ElementCache { get; set; }

        public ListOfElements(PrintTable orisCode, Category category)
        {
            _orisCode = orisCode;
            _category = category;
        }

        /// <summary>
        /// Without a category the narrowing below is skipped, so the note always names both
        /// versions.
        /// </summary>
        public ListOfElements(PrintTable orisCode)
        {
            _orisCode = orisCode;
        }

        public IList<notes> CreateNotesSection()
        {
            var seasonNote = $"Season {ElementCache.GetElementVersion()}. SYS season {ElementCache.GetSynchronizedElementVersion()}.";

            if (_category != null)
            {
                // Example: the summary table with a synchronized skating category prints only the
                // SYS season, and with any other category only the regular season; the details
                // table keeps both.
                if (_orisCode == PrintTable.TechnicalElementsSummaryDetailsAndScores)
                {
                    seasonNote = _category.Type == Category.Types.SynchronizedSkating
                                     ? $"SYS season {ElementCache.GetSynchronizedElementVersion()}."
                                     : $"Season {ElementCache.GetElementVersion()}.";
                }
            }

            return new List<notes>
                       {
                           new notes
                               {
                                   // The chosen season text follows a fixed heading inside the
                                   // same note.
                                   N_Txt = $"List of elements and grade of execution. {seasonNote}",
                                   N_TitleAttr = "BOLD"
                               }
                       };
        }
    }
}
