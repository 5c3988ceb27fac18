/*
 * Produces the list of config entries for a report document.
 */
using System.Collections.Generic;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.Config
{
    public interface IConfigSectionCreator
    {
        IList<config> CreateConfigSection();
    }
}
