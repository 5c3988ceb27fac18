/*
 * Produces the list of dataLength entries for a report document.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataLength
{
    public interface IDataLengthCreator
    {
        IList<dataLength> CreateDataLength();
    }
}
