/*
 * Produces the list of dataRecords entries for a report document.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataRecords
{
    public interface IDataRecordsCreator
    {
        IList<dataRecords> CreateDataRecords();
    }
}
