using System.Collections.Generic;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.DataUnits
{
    /// <summary>
    /// Null here means the report has no data unit section, as opposed to an empty one.
    /// </summary>
    public class DefaultDataUnitsSectionCreator : IDataUnitsSectionCreator
    {
        public IList<dataUnits> CreateDataUnits()
        {
            //for reports without a data unit section
            return null;
        }
    }
}
