/*
 * Supplies the notes for a segment's team results, reading the competition setting through the
 * parent category and event. Youth competitions from Season2324 on get a bold note on the best
 * three team points, followed by an untitled ties line. Every other competition gets only the ties
 * text, as a titled bold note.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.Notes.Base;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Notes
{
    [OrisCode(PrintTable.ResultsTeam)]
    public class ResultsTeam : INotesSectionCreator
    {
        private readonly Segment _segment;

        public ResultsTeam(Segment segment)
        {
            _segment = segment;
        }

        public IList<notes> CreateNotesSection()
        {
            var result = new List<notes>();
            var competitionSetting = _segment.ParentCategory.ParentEvent.CompetitionSetting;
            // The season is compared in enum value order. Only youth competitions from Season2324
            // onward get the best-three note, followed by the ties line without a title.
            if (competitionSetting.IsYouthCompetition() && competitionSetting.Season >= Season.Season2324)
            {
                result.Add(new notes
                               {
                                   N_Title = "Note:",
                                   N_Txt = "The best three team points values will be used to calculate the total team points. Discarded points will be shown in square brackets.",
                                   N_TitleAttr = "BOLD"
                               });
                result.Add(new notes
                {
                    N_Txt = "Any ties have been resolved according to the ISU Rules."
                });
            }
            else
            {
                // The ties text is the same as the untitled line above, but here it is the only
                // note, so it carries the title.
                result.Add(new notes
                {
                    N_Title = "Note:",
                    N_Txt = "Any ties have been resolved according to the ISU Rules.",
                    N_TitleAttr = "BOLD"
                });
            }
            return result;
        }
    }
}
