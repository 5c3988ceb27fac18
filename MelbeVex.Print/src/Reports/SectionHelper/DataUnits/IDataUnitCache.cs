/*
 * Collects dataUnits added one at a time, returns them as a list, and can be cleared.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataUnits
{
    public interface IDataUnitCache
    {
        void AddUnit(dataUnits dataUnit);

        void Clear();

        IList<dataUnits> GetUnits();
    }
}
