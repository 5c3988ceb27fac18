using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataPts
{
    /// <summary>
    /// Produces the points section.
    /// </summary>
    public interface IDataPtsSectionCreator
    {
        IList<dataPts> CreateDataPts();
    }
}
