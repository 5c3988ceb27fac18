/*
 * Produces the list of dataDeductions entries for a report's deduction section.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataDeduction
{
    public interface IDataDeductionSectionCreator
    {
        IList<dataDeductions> CreateDataDeductions();
    }
}
