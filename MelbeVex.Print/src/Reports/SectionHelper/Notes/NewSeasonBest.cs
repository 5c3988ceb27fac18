/*
 * Builds the two notes for the new-season-best statistics of a category. The segment names in the
 * first note depend on the category type: ice dance and solo ice dance use Rhythm Dance and Free
 * Dance, and every other type uses Short Program and Free Skating. The second note names an event
 * that is looked up from common codes for the competition type, using a result system code taken
 * from the category at the International level. CommonCodesFactory and ResultSystemCode must be
 * set before the notes are created.
 */
using System.Collections.Generic;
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
    [OrisCode(PrintTable.CompetitionStatisticNewSeasonBestScore)]
    public class NewSeasonBest : INotesSectionCreator
    {
        private readonly Category _category;

        public ICommonCodesFactory CommonCodesFactory { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }

        /// <summary>
        /// Only the segment's parent category is kept, so both constructors produce the same notes
        /// for the same category.
        /// </summary>
        public NewSeasonBest(Segment segment)
        {
            _category = segment.ParentCategory;
        }

        public NewSeasonBest(Category category)
        {
            _category = category;
        }

        public IList<notes> CreateNotesSection()
        {
            var result = new List<notes>();
            // The leading and trailing spaces let the names drop straight between the fixed
            // sentence fragments below.
            var segmentType = _category.Type == Category.Types.IceDance || _category.Type == Category.Types.SoloIceDance
                                  ? " Rhythm Dance, Free Dance "
                                  : " Short Program, Free Skating ";
            var competitionEvent = _category.ParentEvent;
            ICommonCodes commonCodes = CommonCodesFactory.CreateCommonCodes(competitionEvent.CompetitionSetting.CompetitionType);
            string eventName = commonCodes.GetEventName(competitionEvent, ResultSystemCode.GetFrom(_category, Level.International, true));
            // The common codes object goes back to the factory once the event name has been read.
            CommonCodesFactory.Dispose(commonCodes);
            var note = new notes
                           {
                               N_Title = "Note:",
                               N_Txt =
                                   "The season best scores from the" + segmentType +
                                   "and Total Score are not related as they may have occurred in different events.",
                               N_TitleAttr = "BOLD"
                           };
            var note2 = new notes
            {
                N_Txt =
                    "The new season best scores may have occurred in the Team Event or the " + eventName + "."
            };
            result.Add(note);
            result.Add(note2);

            return result;
        }
    }
}
