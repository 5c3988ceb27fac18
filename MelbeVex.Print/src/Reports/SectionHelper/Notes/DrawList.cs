/*
 * Adds a tie notice to a segment's draw list when two or more entrants of its category share the
 * same positive world rank. Ranks are read for the category's own level, and entrants without a
 * statistic or with a rank of zero or less are left out. With no shared rank the section is empty.
 * At the International level a titled world-standings note comes before the underlined tie note;
 * at other levels the tie note carries the title itself.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.Notes.Base;
using ServiceContracts.Print;
using Category = MelbeVex.Infrastructure.DomainModel.Competition.Category;

namespace MelbeVex.Print.Reports.SectionHelper.Notes
{
    [OrisCode(PrintTable.DrawList)]
    public class DrawList : INotesSectionCreator
    {
        private readonly Segment _segment;

        public DrawList(Segment segment)
        {
            _segment = segment;
        }

        public IList<notes> CreateNotesSection()
        {
            var result = new List<notes>();

            var category = _segment.ParentCategory;
            // When Statistic is null the lifted comparison null > 0 is false, so the entry is
            // filtered out, and the Select that follows only reads statistics that exist.
            var entriesWithOutWorldRank = category.Entries
                .Where(entry => entry.Competitor.Statistic?.GetWorldRank(category.Level) > 0)
                .Select(entry => entry.Competitor.Statistic.GetWorldRank(category.Level)).ToList();

            // Equal counts mean no rank repeats. Example: ranks 3, 5, 7 give 3 and 3 and return no
            // notes; ranks 3, 5, 5 give 3 and 2, so the tie notes are added.
            if (entriesWithOutWorldRank.Count == entriesWithOutWorldRank.Distinct().Count())
            {
                return result;
            }

            if (category.Level == Category.Levels.International)
            {
                result.Add(new notes
                {
                    N_Title = "Note:",
                    N_Txt = "The World Rank is based on the ISU Junior World Standings.",
                    N_TitleAttr = "BOLD"
                });
                // The untitled tie line follows the standings note, and N_Txt_U marks the
                // underline wording.
                result.Add(new notes
                {
                    
                    N_Txt = "Underlined skaters indicate tied in World Rank.",
                    N_Txt_U =  "Underlined"
                });
            }
            else
            {
                result.Add(new notes
                {
                    N_Title = "Note:",
                    N_Txt = "Underlined skaters indicate tied in World Rank.",
                    N_Txt_U = "Underlined",
                    N_TitleAttr = "BOLD"
                });
            }
            return result;
        }
    }
}
