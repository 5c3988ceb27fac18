/*
 * Produces the list of dataMed entries for a report's medal section.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataMedal
{
    public interface IDataMedalSectionCreator
    {
        IList<dataMed> CreateDataMedal();
    }
}
