/*
 * Produces the list of dataRhythms entries for a report's rhythm section.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataRhythm
{
    public interface IDataRhythmSectionCreator
    {
        IList<dataRhythms> CreateRhythms();
    }
}
