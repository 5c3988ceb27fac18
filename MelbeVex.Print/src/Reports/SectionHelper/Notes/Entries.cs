/*
 * Supplies fixed notes for the athlete-entries-by-nation table. It returns a bold titled note on
 * when the list is updated, followed by two untitled lines that explain the ENT and CNF statuses.
 * No competition data is read, so every call returns the same three notes in the same order.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.Notes.Base;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Notes
{
    [OrisCode(PrintTable.AthleteEntriesNoc)]
    public class Entries : INotesSectionCreator
    {
        public IList<notes> CreateNotesSection()
        {
            var result = new List<notes>();
            GetNoteForC31A(result);
            return result;
        }

        /// <summary>
        /// Adds to the caller's collection instead of returning a list. note1 is pointed at a new
        /// object each time, and each object is added before it is replaced.
        /// </summary>
        private static void GetNoteForC31A(ICollection<notes> resultList)
        {
            var note1 = new notes
            {
                N_Title = "Note:",
                N_Txt = "This list is updated after each Delegation Registration Meeting (DRM).",
                N_TitleAttr = "BOLD"
            };
            resultList.Add(note1);
            note1 = new notes
            {
                N_Txt = "Athletes with status 'ENT' are potential participants at the Games, but have not yet been confirmed by their National Olympic Committee."
            };
            resultList.Add(note1);

            note1 = new notes
            {
                N_Txt = "Athletes with status 'CNF' are confirmed by their National Olympic Committee as participants at the Games."
            };
            resultList.Add(note1);
        }
    }
}
