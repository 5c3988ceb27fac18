/*
 * Produces the list of dataMedStand entries for a report's medal standings section.
 */
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.DataMedalStandings
{
    public interface IDataMedalStandingsSectionCreator
    {
        IList<dataMedStand> CreateDataMedalStandings();
    }
}
