/*
 * Serves the listed print tables that need no athlete section, and its CreateAthletes returns null
 * instead of a list.
 */
using System.Collections.Generic;
using MelbeVex.Print;
using MelbeVex.Print.Installer;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete;

[OrisCode(PrintTable.STARTING_STANDINGS, PrintTable.MULTI_RESULT_LIST, PrintTable.STARTING_ORDER, PrintTable.FINAL_RESULT_OVERVIEW)]
public class EmptyDataAthlete : IDataAthleteSectionCreator
{
    public IList<ReportDocument.dataAthlete> CreateAthletes()
    {
        return null!;
    }
}
