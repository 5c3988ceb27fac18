/*
 * Produces the list of dataTeam entries for a report's team section.
 */
using System.Collections.Generic;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.DataTeams
{
    public interface IDataTeamSectionCreator
    {
        IList<dataTeam> CreateDataTeams();
    }
}
