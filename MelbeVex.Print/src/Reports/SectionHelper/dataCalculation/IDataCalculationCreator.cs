/*
 * Produces the list of dataCalculationSetupDatas entries describing a report's calculation setup.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.dataCalculation
{
    public interface IDataCalculationCreator
    {
        IList<dataCalculationSetupDatas> CreateCalculationSetupData();
    }
}
