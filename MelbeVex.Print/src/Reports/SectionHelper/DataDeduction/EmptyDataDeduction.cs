/*
 * Supplies an always-empty deduction section for the team-leader starting-order print tables named
 * in its OrisCode attribute, so those reports print no deduction rows.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataDeduction
{
    [OrisCode(PrintTable.TeamLeaderStartingOrderMJWPF,
              PrintTable.TeamLeaderStartingOrderMJWPF2,
              PrintTable.TeamLeaderStartingOrderMJWPF3,
              PrintTable.TeamLeaderStartingOrderMJWPF4,
              PrintTable.TeamLeaderStartingOrderMJWPFA,
              PrintTable.TeamLeaderStartingOrderMJWPFJ4,
              PrintTable.TeamLeaderStartingOrderMJWPFA2)]
    public class EmptyDataDeduction : IDataDeductionSectionCreator
    {
        public IList<dataDeductions> CreateDataDeductions()
        {
            return new List<dataDeductions>();
        }
    }
}
