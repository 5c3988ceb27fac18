/*
 * Supplies exactly one titled note for a category's athlete-entries table. Youth competitions get
 * a note that all changes are available online, and every other competition gets the note that
 * entry data may be updated until competition starts.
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
    [OrisCode(PrintTable.AthleteEntries)]
    public class EntryByEventTeam : INotesSectionCreator
    {
        private readonly Category _category;

        public EntryByEventTeam(Category category)
        {
            _category = category;
        }

        public IList<notes> CreateNotesSection()
        {
            var result = new List<notes>();

            GetNoteForEntryListByEvent(result);

            return result;
        }

        private void GetNoteForEntryListByEvent(ICollection<notes> resultList)
        {
            if (_category.ParentEvent.CompetitionSetting.IsYouthCompetition())
            {
                var note1 = new notes
                {
                    N_Title = "Note:",
                    N_Txt = "All changes are available online.",
                    N_TitleAttr = "Bold"
                };
                resultList.Add(note1);
                // Returning here keeps youth competitions from also getting the general note
                // below.
                return;
            }

            var note = new notes
            {
                N_Title = "Note:",
                N_Txt = "Entry data may be updated until the start of competition.",
                N_TitleAttr = "Bold"
            };
            resultList.Add(note);
        }
    }
}
