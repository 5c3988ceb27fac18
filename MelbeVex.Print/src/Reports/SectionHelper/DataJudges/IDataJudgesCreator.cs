/*
 * Produces the list of dataJudges entries for a report document.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataJudges
{
    public interface IDataJudgesCreator
    {
        IList<dataJudges> CreateDataJudges();
    }
}
