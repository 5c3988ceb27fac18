/*
 * Supplies one fixed note for the setup verification report saying where its parameters are
 * published; the title is empty but still carries the bold attribute.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.Notes.Base;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Notes
{
    [OrisCode(PrintTable.SetupVerification)]
    public class SetupVerification : INotesSectionCreator
    {
        public IList<notes> CreateNotesSection()
        {
            var result = new List<notes>();

            var note = new notes
            {
                N_Title = "",
                N_Txt = "Parameter available at: www.isuresults.com/setupverification.pdf",
                N_TitleAttr = "BOLD"
            };
            result.Add(note);
            return result;
        }
    }
}
