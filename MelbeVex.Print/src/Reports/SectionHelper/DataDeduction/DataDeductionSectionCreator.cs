/*
 * Builds the deduction rows of a judges' or results report for one segment. For every competitor
 * result it emits majority-deduction rows with per-judge cells, then the individual deduction rows
 * and, when nonzero, a total row. One deduction rule is looked up per segment and supplies the row
 * names, and it is released once all competitors are done. The print-table code given at
 * construction decides the number format and whether competitors with an IRM get only a
 * placeholder pair of rows. The four factory properties must be assigned before
 * CreateDataDeductions runs, since they are dereferenced without checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation.Deductions;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;
using ExecutedProgram = MelbeVex.Infrastructure.DomainModel.Performance.ExecutedProgram;

namespace MelbeVex.Print.Reports.SectionHelper.DataDeduction
{
    public class DataDeductionSectionCreator : IDataDeductionSectionCreator
    {
        /// <summary>
        /// Table code of the report being printed; IsJudgesDetailsReport and the judge-cell
        /// condition in CreateMajorityDeductions both branch on it.
        /// </summary>
        private readonly PrintTable _orisCode;
        private readonly MelbeVex.Infrastructure.DomainModel.Competition.Segment _segment;
        /// <summary>
        /// Holds whichever competitor result CreateMajorityDeductions last processed;
        /// GetJudgesCount and GetJudgesDetail read it instead of taking a parameter, so they are
        /// only meaningful during that call.
        /// </summary>
        private CompetitorResult _competitorResult;
        /// <summary>
        /// Factories are injected through properties and stay null until set; each Create or Find
        /// call is paired with a Dispose on the same factory.
        /// </summary>
        public IDeductionFactory DeductionFactory { get; set; }
        public virtual IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; }
        public IMajorityDeductionCalcFactory MajorityDeductionCalcFactory { get; set; }
        public IMinorityDeductionCalcFactory MinorityDeductionCalcFactory { get; set; }

        public DataDeductionSectionCreator(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment,
                                           PrintTable orisCode)
        {
            _segment = segment;
            _orisCode = orisCode;
        }

        public IList<dataDeductions> CreateDataDeductions()
        {
            var list = new List<dataDeductions>();

            // Fetched once and reused for every competitor, because the rule depends only on the
            // segment.
            var deductionRule = DeductionFactory.FindDeductionsFor(_segment);
            foreach (var competitorResult in _segment.CompetitorResults)
            {
                var hasIndividualIrm = competitorResult.Entry.HasIndividualIrm();
                var tm = competitorResult.Entry.Competitor as MelbeVex.Infrastructure.DomainModel.Athletes.Team;
                // The null-conditional chain yields null when the competitor is not a team or no
                // participating member is found, and comparing with true turns that into false.
                var hasTeamMemberIrm = tm?.GetParticipatingTeamMember(competitorResult.ParentSegment,
                                                                      competitorResult.Competitor)?.
                                          HasTeamMemberIrm() == true;
                if (hasIndividualIrm || hasTeamMemberIrm)
                {
                    // Only judges-details reports swap in the placeholder rows; other reports
                    // still list the normal rows for a competitor with an IRM.
                    if (IsJudgesDetailsReport())
                    {
                        list.AddRange(CreateBlankDeduction(competitorResult));
                        continue;
                    }
                }

                // Majority rows come first, then individual deduction rows, then the total row
                // appended by CreateDeductions.
                list.AddRange(CreateMajorityDeductions(competitorResult, deductionRule));
                list.AddRange(CreateDeductions(competitorResult, deductionRule));
            }

            DeductionFactory.Dispose(deductionRule);
            return list;
        }

        /// <summary>
        /// Returns exactly two rows for the competitor: an empty-named row with a single space as
        /// points, and a total row named "t" with "-" as points, both with Ded_Detail "n".
        /// </summary>
        private IEnumerable<dataDeductions> CreateBlankDeduction(CompetitorResult competitorResult)
        {
            var list = new List<dataDeductions>();
            var competitorId = competitorResult.Entry.Competitor.GetParticipatingCompetitor(_segment,
                                                                                            competitorResult.Competitor)
                                               ?.Id;
            var blankDeductions = new dataDeductions
            {
                DedName = string.Empty,
                DedPoints = " ",
                ID = competitorId.ToString(),
                Ded_Detail = "n"
            };
            list.Add(blankDeductions);
            var totalDeduction = new dataDeductions
            {
                DedName = "t",
                DedPoints = "-",
                ID = competitorId.ToString(),
                Ded_Detail = "n"
            };
            list.Add(totalDeduction);
            return list;
        }

        /// <summary>
        /// Emits one row per entry of the executed program's deduction collection. The key is the
        /// deduction type and the value is the raw entered amount, which the minority calculator
        /// turns into the printed deduction value.
        /// </summary>
        private IEnumerable<dataDeductions> CreateDeductions(CompetitorResult competitorResult, IDeduction deductionRule)
        {
            var list = new List<dataDeductions>();
            var deductions = competitorResult.ExecutedProgram.Deductions;
            var minorityDeductionCalc = MinorityDeductionCalcFactory.Create(competitorResult.ExecutedProgram);
            foreach (var item in deductions)
            {
                var value = minorityDeductionCalc.CalculateDeduction(item.Value, item.Key);
                var deduction = new dataDeductions
                {
                    DedName = deductionRule.GetDeductionName(item.Key)
                };
                // when we enter Deductions we can use negative values as well (see #101930), so just show them all
                // normal deductions are just shown with a trailing zero.
                deduction.DedPoints = IsJudgesDetailsReport()
                                          ? value.ToPrintDeductionNegative()
                                          : value.ToPrintDeduction();
                deduction.ID = competitorResult.Entry.Competitor.GetParticipatingCompetitor(_segment,
                                                                                            competitorResult.Competitor)
                                               ?.Id.ToString();
                deduction.Ded_Detail = "n";

                // Falls with a positive entered amount also get fall-in and fall-out counts and
                // the raw amount in parentheses; a zero or negative falls entry prints only name
                // and points.
                if (item.Key == DeductionType.Falls && item.Value > 0)
                {
                    var fFallsIn = minorityDeductionCalc.CalculateFallsInDeduction();
                    var fFallsOut = minorityDeductionCalc.CalculateFallsOutDeduction(value, item.Key);
                    deduction.FallInCount = fFallsIn.ToPrintRank();
                    deduction.FallOutCount = fFallsOut.ToPrintRank();
                    deduction.DedNum = "(" + item.Value.ToPrintRankPoints() + ")";
                }

                list.Add(deduction);
            }

            // The minority calculator is released before the total is computed, because the total
            // uses a separate executed-program calculator.
            MinorityDeductionCalcFactory.Dispose(minorityDeductionCalc);
            var totalDeduction = GetTotalDeduction(competitorResult);
            if (totalDeduction != null)
            {
                list.Add(totalDeduction);
            }

            return list;
        }

        /// <summary>
        /// Stores the competitor result in the shared field first, since the judge helpers called
        /// below depend on it. Rows are ordered with given deductions before ungiven ones, and by
        /// type within each group.
        /// </summary>
        private IEnumerable<dataDeductions> CreateMajorityDeductions(CompetitorResult competitorResult,
                                                                     IDeduction deductionRule)
        {
            _competitorResult = competitorResult;

            var calc = MajorityDeductionCalcFactory.Create(_competitorResult.ExecutedProgram);
            var deductionValues =
                calc.GetDeductions(false)
                    .OrderByDescending(x => x.DeductionWasGiven)
                    .ThenBy(x => x.Type);

            MajorityDeductionCalcFactory.Dispose(calc);
            var deductions = new List<dataDeductions>();
            foreach (var majorityDeductionValue in deductionValues)
            {
                // An ungiven deduction still gets a row with its name and judge count, only with
                // empty points.
                var deductionPoints = string.Empty;
                if (majorityDeductionValue.DeductionWasGiven)
                {
                    // when we enter Deductions we can use negative values as well (see #101930), so just show them all
                    // normal deductions are just shown with a trailing zero.
                    deductionPoints = IsJudgesDetailsReport()
                                          ? majorityDeductionValue.Value.ToPrintDeductionNegative()
                                          : majorityDeductionValue.Value.ToPrintDeduction();
                }

                var deductionDetails = new dataDeductions
                {
                    DedName = deductionRule.GetMajorityDeductionName(majorityDeductionValue.Type),
                    DedPoints = deductionPoints,
                    Ded_Detail = "y",
                    DedCount = GetJudgesCount(majorityDeductionValue),
                    ID = competitorResult.Entry.Competitor.GetParticipatingCompetitor(_segment,
                                                                                      competitorResult.Competitor)
                                         ?.Id.ToString()
                };
                // Judge cells are filled for given deductions. The two Tlbsuedd tables fill them
                // for every deduction, so an ungiven one shows which judges did call it.
                if (majorityDeductionValue.DeductionWasGiven ||
                    _orisCode == PrintTable.Tlbsuedd1 || _orisCode == PrintTable.Tlbsuedd2)
                {
                    deductionDetails.J1 = GetJudgesDetail(1, majorityDeductionValue);
                    deductionDetails.J2 = GetJudgesDetail(2, majorityDeductionValue);
                    deductionDetails.J3 = GetJudgesDetail(3, majorityDeductionValue);
                    deductionDetails.J4 = GetJudgesDetail(4, majorityDeductionValue);
                    deductionDetails.J5 = GetJudgesDetail(5, majorityDeductionValue);
                    deductionDetails.J6 = GetJudgesDetail(6, majorityDeductionValue);
                    deductionDetails.J7 = GetJudgesDetail(7, majorityDeductionValue);
                    deductionDetails.J8 = GetJudgesDetail(8, majorityDeductionValue);
                    deductionDetails.J9 = GetJudgesDetail(9, majorityDeductionValue);
                    // J12 is filled from judge id 0; J10 and J11 are never set here.
                    deductionDetails.J12 = GetJudgesDetail(0, majorityDeductionValue);
                }

                deductions.Add(deductionDetails);
            }

            return deductions;
        }

        /// <summary>
        /// Formats the calls against the judge panel; for example, 3 calls with 5 judges counted
        /// for majority deductions gives "(3 of 5)".
        /// </summary>
        private string GetJudgesCount(MajorityDeductionValue majorityDeductionValue)
        {
            var countOfJudges = _competitorResult.ExecutedProgram.GetNumberOfJudgesForMajorityDeductions();
            var count = majorityDeductionValue.NumberOfCalls;
            return $"({count} of {countOfJudges})";
        }

        /// <summary>
        /// Returns one of three values: null when the judge id is not assigned to the segment, an
        /// empty string when the judge is assigned but has no matching judgement or deduction, and
        /// "D" when that judge gave this deduction type.
        /// </summary>
        private string GetJudgesDetail(int id, MajorityDeductionValue majorityDeductionValue)
        {
            if (!_competitorResult.ParentSegment.IsJudgeAssigned(id))
            {
                return null;
            }

            var judgement = _competitorResult.ExecutedProgram.Judgements.FirstOrDefault(x => x.JudgeId == id);
            if ((judgement == null) || (judgement.Deductions.Contains(majorityDeductionValue.Type) == false))
            {
                // if the judge his not available for this competitor result, we'll show an empty cell 
                // or judge did not gave this kind of deduction - means we show an empty cell as well
                return string.Empty;
            }

            return "D";
        }

        /// <summary>
        /// Returns null when the computed total is exactly zero, so CreateDeductions adds no total
        /// row; a negative total is still printed.
        /// </summary>
        private dataDeductions GetTotalDeduction(CompetitorResult competitorResult)
        {
            var epc = ExecutedProgramCalcFactory.Create(competitorResult.ExecutedProgram);
            var value = epc.GetExecutedProgramValue();
            ExecutedProgramCalcFactory.Dispose(epc);
            if (value.TotalDeduction == 0)
            {
                return null;
            }

            var deductionDetails = new dataDeductions
            {
                DedName = "t"
            };
            // Uses the same format choice as the individual rows, so total and detail rows match.
            deductionDetails.DedPoints = IsJudgesDetailsReport()
                                             ? value.TotalDeduction.ToPrintDeductionNegative()
                                             : value.TotalDeduction.ToPrintDeduction();
            deductionDetails.ID = competitorResult.Entry.Competitor.GetParticipatingCompetitor(_segment,
                                                                                               competitorResult.
                                                                                                   Competitor)?.Id.
                                                  ToString();
            deductionDetails.Ded_Detail = "n";

            return deductionDetails;
        }

        /// <summary>
        /// True for the six judges-detail table codes listed; every other code, including unknown
        /// ones, uses the plain deduction format.
        /// </summary>
        private bool IsJudgesDetailsReport()
        {
            switch (_orisCode)
            {
                case PrintTable.Rtlrjdg1:
                case PrintTable.Rtlrjdg2:
                case PrintTable.Tlbsujdg1:
                case PrintTable.Tlbsujdg2:
                case PrintTable.Tlbsuedd1:
                case PrintTable.Tlbsuedd2:
                    return true;
                default:
                    return false;
            }
        }
    }
}
