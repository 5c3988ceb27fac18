/*
 * Produces the list of dataDeductionDescriptions entries describing the deductions shown on a
 * report.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataDeductionDescription
{
    public interface IDataDeductionsDescriptionSectionCreator
    {
        IList<dataDeductionDescriptions> CreateDataDeductionDescriptions();
    }
}
