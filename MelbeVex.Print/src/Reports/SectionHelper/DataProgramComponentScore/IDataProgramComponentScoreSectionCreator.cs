/*
 * Produces the list of dataPCS entries for a report's program component score section.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataProgramComponentScore
{
    public interface IDataProgramComponentScoreSectionCreator
    {
        IList<dataPCS> CreateProgramComponentScoreSection();
    }
}
