using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataGoe
{
    /// <summary>
    /// Produces the GOE section.
    /// </summary>
    public interface IDataGoeSectionCreator
    {
        IList<dataGOE> CreateDataGoe();
    }
}
