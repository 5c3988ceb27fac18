/*
 * Produces the list of header entries for a report document.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Header
{
    public interface IHeaderSectionCreator
    {
        IList<header> CreateHeaderSection();
    }
}
