/*
 * Supplies the notes for a category's athlete-entries-by-event table. Only multi-sport
 * competitions get notes: a titled note that entry data may change until the competition starts,
 * and, when the competition type is Isu, a further line pointing to the complete world standings
 * online. All other competitions get an empty list.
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
    [OrisCode(PrintTable.AthleteEntriesByEvent)]
    public class EntryByEvent : INotesSectionCreator
    {
        /// <summary>
        /// Its ParentEvent's CompetitionSetting decides both the multi-sport check and the
        /// competition-type check.
        /// </summary>
        private readonly Category _category;
        public EntryByEvent(Category category)
        {
            _category = category;
        }

        public IList<notes> CreateNotesSection()
        {
            var result = new List<notes>();
            if (_category.ParentEvent.CompetitionSetting.IsMultiSportCompetition())
            {
                GetNoteForEntryListByEvent(result);
            }
            return result;
        }

        private void GetNoteForEntryListByEvent(ICollection<notes> resultList)
        {
            var note1 = new notes
            {
                N_Title = "Note:",
                N_Txt = "Entry data may be updated until the start of competition.",
                N_TitleAttr = "Bold"
            };
            resultList.Add(note1);
            // This check runs only inside the multi-sport branch, so an Isu competition that is
            // not multi-sport gets no notes at all.
            if (_category.ParentEvent.CompetitionSetting.CompetitionType == CompetitionType.Isu)
            {
                note1 = new notes
                {
                    N_Txt = "For the complete list of the ISU World Standings please refer to www.isu-skating.com."
                };
                resultList.Add(note1);
            }
        }
    }
}
