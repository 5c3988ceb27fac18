/*
 * Produces the list of dataProto entries for a protocol head page.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataProto
{
    public interface IDataProtocolHeadPageSectionCreator
    {
        IList<dataProto> CreateDataProtocols();
    }
}
