/*
 * Builds three report sections from the same segment, linked row by row through ID, the
 * participating competitor's id, and ElementNo, the element's 1-based position. Every section
 * walks only those competitor results whose executed program exists and has at least one unit.
 * CreateDataElementsFrom reads the grades straight from the executed program. CreateDataGoe and
 * CreateDataPts instead go through a calculator from ExecutedProgramCalcFactory, which must be
 * assigned before either of them is called.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.DataGoe;
using MelbeVex.Print.Reports.SectionHelper.DataPts;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataElements
{
    /// <summary>
    /// The executed elements of every competitor of a segment who has skated, for the judges'
    /// details: per element its number, name and info with the judges' grades of execution
    /// (J1 to J12, the referee in Ref), the panel's GOE (dataGOE) and its base value and panel
    /// score (dataPts). The values come from the executed program calculator, as on the run
    /// segment screens.
    /// </summary>
    [OrisCode(
        PrintTable.JUDGES_DETAILS_SP,
        PrintTable.JUDGES_DETAILS_SP_ARABIC,
        PrintTable.JUDGES_DETAILS_FS,
        PrintTable.JUDGES_DETAILS_FS_ARABIC,
        PrintTable.JUDGES_DETAILS_PD,
        PrintTable.JUDGES_DETAILS_PD_ARABIC,
        PrintTable.JUDGES_DETAILS_RD,
        PrintTable.JUDGES_DETAILS_RD_ARABIC)]
    public class JudgesDetailsElementsData : IDataElementsSectionCreator, IDataGoeSectionCreator, IDataPtsSectionCreator
    {
        private readonly Segment _segment;

        public IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; }

        public JudgesDetailsElementsData(Segment segment)
        {
            _segment = segment;
        }

        public IList<dataElements> CreateDataElementsFrom()
        {
            var rows = new List<dataElements>();
            foreach (var competitorResult in GetSkated())
            {
                var executedProgram = competitorResult.ExecutedProgram;
                for (var index = 0; index < executedProgram.Units.Count; index++)
                {
                    var unit = executedProgram.Units[index];
                    // ID is null when no participating competitor is found for this segment;
                    // ElementNo is the loop index plus one, so the first unit is "1".
                    var row = new dataElements { ID = GetId(competitorResult), ElementNo = (index + 1).ToString(), ElementName = unit.ElementName, Info = unit.Info };
                    // Indexed by judge id; 0 is the referee.
                    var grades = executedProgram.GetGradeOfExecutionsForUnit(index, -1);
                    // The bound of 12 matches the J1 to J12 columns: with 14 grades (ids 0 to 13),
                    // id 13 is dropped, and with fewer grades the higher J columns stay null.
                    for (var judgeId = 0; judgeId < grades.Count && judgeId <= 12; judgeId++)
                    {
                        // The column is found by name, so a name with no matching property makes
                        // GetProperty return null and SetValue throw.
                        typeof(dataElements).GetProperty(judgeId == 0 ? "Ref" : "J" + judgeId)!.SetValue(row, grades[judgeId].ToGradeOfExecutions());
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        public IList<dataGOE> CreateDataGoe()
        {
            // The addition runs before the concatenation, so a unit Index of 2 becomes "3",
            // matching the ElementNo of dataElements.
            return GetUnitValues().Select(value => new dataGOE { ID = value.Id, ElementNo = value.Unit.Index + 1 + string.Empty, GOE = value.Unit.UnitAverageGoeValue.ToPrintScoreWithZero() }).ToList();
        }

        public IList<dataPts> CreateDataPts()
        {
            return GetUnitValues().Select(value => new dataPts { ID = value.Id, ElementNo = value.Unit.Index + 1 + string.Empty, BaseValue = value.Unit.UnitBaseValueWithBonus.ToPrintScoreWithZero(), Pts = value.Unit.UnitTotalScore.ToPrintScoreWithZero() }).ToList();
        }

        private IEnumerable<CompetitorResult> GetSkated()
        {
            // The null-conditional makes a missing executed program compare as false, so
            // competitors without one, or with zero units, produce no rows in any section.
            return _segment.CompetitorResults.Where(competitorResult => competitorResult.ExecutedProgram?.Units.Count > 0);
        }

        private string GetId(CompetitorResult competitorResult)
        {
            return competitorResult.Entry.Competitor.GetParticipatingCompetitor(_segment, competitorResult.Competitor)?.Id.ToString();
        }

        private IEnumerable<(string Id, UnitValues Unit)> GetUnitValues()
        {
            foreach (var competitorResult in GetSkated())
            {
                // One calculator is created per competitor and handed back to the factory once its
                // unit values are read, and the units are yielded only after that. The iterator is
                // lazy, so calculators are created only as the caller enumerates.
                var calculator = ExecutedProgramCalcFactory.Create(competitorResult.ExecutedProgram);
                var units = calculator.GetExecutedProgramValue().Units;
                ExecutedProgramCalcFactory.Dispose(calculator);
                foreach (var unit in units)
                {
                    yield return (GetId(competitorResult), unit);
                }
            }
        }
    }
}
