/*
 * Builds the season-best statistic notes for a category, but only for multi-sport competitions;
 * all others get an empty list. It returns three notes in order: a bold titled note on where
 * season bests come from and why segment and total scores are unrelated, a line saying that
 * participants without a season best are listed in NOC order, and a pointer to the complete list
 * online. The segment names are chosen by category type.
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
    [OrisCode(PrintTable.CompetitionStatisticSeasonBestScore, PrintTable.CompetitionStatisticSeasonBestScoreNoc)]
    public class SeasonBest : INotesSectionCreator
    {
        private readonly Category _category;

        public SeasonBest(Category category)
        {
            _category = category;
        }

        public IList<notes> CreateNotesSection()
        {
            var result = new List<notes>();
            if (_category.ParentEvent.CompetitionSetting.IsMultiSportCompetition())
            {
                // The surrounding spaces fit the fragments. Example: ice dance gives "The Rhythm
                // Dance, Free Dance and Total Score", and other types give the Short Program and
                // Free Skating wording.
                var segmentType = _category.Type == Category.Types.IceDance || _category.Type == Category.Types.SoloIceDance
                                      ? " Rhythm Dance, Free Dance "
                                      : " Short Program, Free Skating ";
                var note = new notes
                               {
                                   N_Title = "Note:",
                                   N_Txt =
                                       "The season best scores are only achieved in ISU Events and Olympic Winter Games. The" + segmentType + "and Total Score are not related as they may have occurred in different events. Only participants competing in the Games are listed in this output.",
                                   N_TitleAttr = "BOLD"
                               };
                result.Add(note);
                // The note variable is reused; each object is added to the result before the
                // variable is pointed at the next one.
                note = new notes
                           {
                               N_Txt =
                                   "Participants without Season Best" + segmentType +
                                   "or Total Score are listed in NOC order."
                           };
                result.Add(note);
                note = new notes
                           {
                               N_Txt =
                                   "For the complete list of the Season Best performances please refer to www.isu-skating.com."
                           };
                result.Add(note);
            }

            return result;
        }
    }
}
