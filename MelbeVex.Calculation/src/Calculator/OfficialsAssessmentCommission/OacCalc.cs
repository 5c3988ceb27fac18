/*
 * Computes officials-assessment statistics for one executed program: GOE averages per unit, PCS
 * averages per component, and per-judge deviation figures against those averages and against
 * neighbouring competitors in the segment ranking. Unit, program and deduction calculators are
 * created from the factories on demand and disposed right after each use, so no calculator
 * outlives a call. Per-judge totals come from re-running the program calculation with only one
 * judge's marks. The bias figures compare a judge's percentage deviation on this competitor with
 * the same judge's deviation on up to four neighbours. The GOE and PCS error flags follow rule
 * tables keyed on season, category level and unit error codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Calculation.Calculator.ExecutedPrograms;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Calculation.Deductions;
using MelbeVex.Infrastructure.Common.Calculation.OfficialsAssessmentCommission;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Calculator.OfficialsAssessmentCommission
{
    /// <summary>
    /// Every public method evaluates the single program given to the constructor. The
    /// setter-injected factories and helpers must be assigned before the methods that use them are
    /// called, or those calls throw NullReferenceException.
    /// </summary>
    public class OacCalc : IOacCalc
    {
        /// <summary>
        /// The program that every public method evaluates. Neighbouring programs are reached only
        /// through the segment ranks.
        /// </summary>
        private readonly ExecutedProgram _executedProgram;

        /// <summary>
        /// Supplies unit calculators for GOE averages and GOE score lookups. Every list it hands
        /// out is given back through Dispose in the same method.
        /// </summary>
        private readonly IUnitCalcFactory _unitCalcFactory;

        /// <summary>
        /// Used by GetTotalScoresPerJudgesAndReferee, which the bias calculation calls once for
        /// this program and again for every neighbour visited.
        /// </summary>
        public virtual IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; }

        /// <summary>
        /// Needed by the falls lookups, and so by the PCS error flags and the GOE error rules that
        /// check falls.
        /// </summary>
        public IMinorityDeductionCalcFactory MinorityDeductionCalcFactory { get; set; }

        public IProgramComponentsCalcFactory ProgramComponentsCalcFactory { get; set; }

        public ISegmentRuleFactory SegmentRuleFactory { get; set; }

        /// <summary>
        /// Used only to spot no-value parts of jump combinations and sequences in free segments.
        /// </summary>
        public ITypeFinder TypeFinder { get; set; }

        /// <summary>
        /// Provides the error codes of a unit (such as "&lt;", "&lt;&lt;", "e", "q", "!", "*") that
        /// the GOE error rules test.
        /// </summary>
        public IUnitErrorInformation UnitErrorInformation { get; set; }

        public OacCalc(ExecutedProgram executedProgram, IUnitCalcFactory unitCalcFactory)
        {
            _unitCalcFactory = unitCalcFactory;
            _executedProgram = executedProgram;
        }

        /// <summary>
        /// Returns only the Average of each unit's GOE values, in unit order. Base values and
        /// min/max are dropped.
        /// </summary>
        public IList<decimal> GetAverageGoePerUnit()
        {
            return
                GetGoeAveragesPerUnit(_executedProgram)
                    .Select(oacGoeUnit => oacGoeUnit.Average)
                    .ToList();
        }

        public IDictionary<SkatingComponent, decimal> GetAveragePerComponent()
        {
            // Creates a fresh calculator and disposes it before returning, so nothing is kept
            // between calls.
            var programComponentsCalculator = ProgramComponentsCalcFactory.Create();
            var calculatedUntrimmedScorePerComponent =
                programComponentsCalculator.CalculatedUntrimmedScorePerComponent(_executedProgram.Judgements);
            ProgramComponentsCalcFactory.Dispose(programComponentsCalculator);
            return calculatedUntrimmedScorePerComponent;
        }

        /// <summary>
        /// Returns one entry per judge, ordered by JudgeId with id 0 last. Placeholder entries
        /// (flag true) are added for ids missing below the highest id. The result is empty when
        /// this program has no Active rank.
        /// </summary>
        public IList<OacBiasDeviationPoints> GetBiasDeviationPointsPerJudgesAndReferee(
            IList<SegmentRank> segmentRanks)
        {
            // Neighbours are looked up by SortOrder among Active ranks only, so a non-active
            // competitor's slot is passed over and does not count as a neighbour.
            var oacDeviationPoints = new List<OacBiasDeviationPoints>();
            // Only OK performances take part. Sort orders are looked up within this filtered list,
            // and its highest sort order bounds the lower-ranked search.
            var activeSegmentRanks =
                segmentRanks.Where(rank => rank.Status == PerformanceStatus.Active).ToList();
            var segmentRank =
                activeSegmentRanks.FirstOrDefault(rank => rank.CompetitorResult.Id == _executedProgram.Result.Id);
            // If this program's result is not among the Active ranks, no entries are produced, not
            // even placeholders.
            if (segmentRank == null)
            {
                return oacDeviationPoints;
            }

            var totalRank = segmentRank.SortOrder;
            // Upper bound for the upward neighbour scan. Sort orders above it cannot hold an
            // active rank.
            var lastSortOrder = activeSegmentRanks.Max(rank => rank.SortOrder);
            var oacTotalScoresList = GetTotalScoresPerJudgesAndReferee();
            // Gives JudgeId 0 a key one above the highest id, so that judgement is processed after
            // all others. Example: ids 0, 1, 2 sort as 1, 2, 0 because 0 maps to 3.
            var max = _executedProgram.Judgements.Count > 0 ? _executedProgram.Judgements.Max(judgement => judgement.JudgeId) + 1 : 0;
            var judgements =
                _executedProgram.Judgements.OrderBy(judgement => judgement.JudgeId == 0 ? max : judgement.JudgeId);
            // count is the next JudgeId expected. Gaps between it and the current id are filled
            // with placeholders.
            var count = 1;
            foreach (var judgement in judgements)
            {
                // Example: ids 1, 2, 4, 0. At id 4 count is 3, so a placeholder for 3 is added,
                // and count becomes 4 and then 5. Id 0 never triggers gap filling, and no
                // placeholders are added after the highest id.
                if (judgement.JudgeId != count && judgement.JudgeId > 0)
                {
                    for (var i = count; i < judgement.JudgeId; i++)
                    {
                        var deviationPoints = new OacBiasDeviationPoints(i, true);
                        oacDeviationPoints.Add(deviationPoints);
                    }

                    count = judgement.JudgeId;
                }

                count++;
                var judgeDeviationPoints = new OacBiasDeviationPoints(judgement.JudgeId, false);
                // Up to two neighbours are sought below this sort order and two above. Any
                // shortfall on one side is moved to the other.
                var numberToFill = 2;
                var numberSame = 2;
                // Scans start next to this competitor: indexDown moves toward sort order 1 and
                // indexUp toward lastSortOrder.
                var indexDown = totalRank - 1;
                var indexUp = totalRank + 1;
                // The judge's percentage deviations use this program's per-judge totals, computed
                // once before the loop.
                var totalScoresJudge = oacTotalScoresList.FirstOrDefault(scores => scores.JudgeId == judgement.JudgeId);
                if (totalScoresJudge != null)
                {
                    // Example: a judge total of 105.00 against an official total of 100.00 gives
                    // 5.00. A judge total of 95.00 gives -5.00.
                    judgeDeviationPoints.TotalSegmentDeviationPoints = GetPercentageDeviation(totalScoresJudge.TotalSegmentScore,
                        segmentRank.TotalScore);
                    judgeDeviationPoints.TotalElementDeviationPoints = GetPercentageDeviation(totalScoresJudge.TotalElementScore,
                        segmentRank.TotalElementScore);
                    judgeDeviationPoints.TotalProgramComponentDeviationPoints = GetPercentageDeviation(
                        totalScoresJudge.TotalProgramComponentScoreFactorized, segmentRank.TotalComponentScore);
                }

                // First pass: take up to two neighbours with smaller sort orders.
                while (indexDown > 0 && numberToFill > 0)
                {
                    var neighbourRank = activeSegmentRanks.FirstOrDefault(rank => rank.SortOrder == indexDown);
                    OacTotalScores neighbourTotalScores;
                    if (neighbourRank != null)
                    {
                        // The neighbour's per-judge totals are recomputed for every judge and
                        // every neighbour visited.
                        var neighbourTotalScoresList = GetTotalScoresPerJudgesAndReferee(neighbourRank.CompetitorResult.ExecutedProgram);
                        neighbourTotalScores = neighbourTotalScoresList.FirstOrDefault(scores => scores.JudgeId == judgement.JudgeId);
                        // A neighbour is skipped, and does not use up a slot, only when its NOC
                        // code equals both this competitor's and the judge's. A judge that cannot
                        // be found gives null here, so the neighbour is then counted unless its
                        // own code is null.
                        if (!string.Equals(neighbourRank.Competitor.GetNocCode(), segmentRank.Competitor.GetNocCode())
                            || !string.Equals(neighbourRank.Competitor.GetNocCode(),
                                _executedProgram.Result.ParentSegment.GetJudge(judgement.JudgeId)?.GetNocCode()))
                        {
                            // A counted neighbour uses up a slot even when it has no scores for
                            // this judge. It then adds nothing to the sum.
                            if (neighbourTotalScores != null)
                            {
                                // Adds the judge's deviation on this competitor minus the judge's
                                // deviation on the neighbour. A judge who is equally generous to
                                // both adds 0.
                                judgeDeviationPoints.TotalSegmentComparisonDeviationPoints +=
                                    judgeDeviationPoints.TotalSegmentDeviationPoints -
                                    GetPercentageDeviation(neighbourTotalScores.TotalSegmentScore, neighbourRank.TotalScore);
                            }

                            numberToFill--;
                        }
                    }

                    indexDown--;
                }

                // Slots not filled below move to the upward scan. Example: at sort order 1 nothing
                // lies below, so four neighbours above are sought.
                if (numberToFill > 0)
                {
                    numberSame += numberToFill;
                }

                // Second pass: take neighbours with larger sort orders, up to the combined quota.
                while (indexUp <= lastSortOrder && numberSame > 0)
                {
                    var neighbourRank = activeSegmentRanks.FirstOrDefault(rank => rank.SortOrder == indexUp);
                    if (neighbourRank != null)
                    {
                        var neighbourTotalScoresList = GetTotalScoresPerJudgesAndReferee(neighbourRank.CompetitorResult.ExecutedProgram);
                        var neighbourTotalScores = neighbourTotalScoresList.FirstOrDefault(scores => scores.JudgeId == judgement.JudgeId);
                        if (!string.Equals(neighbourRank.Competitor.GetNocCode(), segmentRank.Competitor.GetNocCode())
                            || !string.Equals(neighbourRank.Competitor.GetNocCode(),
                                _executedProgram.Result.ParentSegment.GetJudge(judgement.JudgeId)?.GetNocCode()))
                        {
                            if (neighbourTotalScores != null)
                            {
                                judgeDeviationPoints.TotalSegmentComparisonDeviationPoints +=
                                    judgeDeviationPoints.TotalSegmentDeviationPoints -
                                    GetPercentageDeviation(neighbourTotalScores.TotalSegmentScore, neighbourRank.TotalScore);
                            }

                            numberSame--;
                        }
                    }

                    indexUp++;
                }

                // Slots still unfilled above go back to the downward side. Example: the last of
                // ten active ranks takes 9 and 8 first, finds nothing above, then takes 7 and 6.
                if (numberSame > 0)
                {
                    numberToFill = numberSame;
                }

                // Third pass: continue downward from where the first pass stopped. It does nothing
                // if the first pass already reached sort order 0.
                while (indexDown > 0 && numberToFill > 0)
                {
                    var neighbourRank = activeSegmentRanks.FirstOrDefault(rank => rank.SortOrder == indexDown);
                    OacTotalScores neighbourTotalScores;
                    if (neighbourRank != null)
                    {
                        var neighbourTotalScoresList = GetTotalScoresPerJudgesAndReferee(neighbourRank.CompetitorResult.ExecutedProgram);
                        neighbourTotalScores = neighbourTotalScoresList.FirstOrDefault(scores => scores.JudgeId == judgement.JudgeId);
                        if (!string.Equals(neighbourRank.Competitor.GetNocCode(), segmentRank.Competitor.GetNocCode())
                            || !string.Equals(neighbourRank.Competitor.GetNocCode(),
                                _executedProgram.Result.ParentSegment.GetJudge(judgement.JudgeId)?.GetNocCode()))
                        {
                            if (neighbourTotalScores != null)
                            {
                                judgeDeviationPoints.TotalSegmentComparisonDeviationPoints +=
                                    judgeDeviationPoints.TotalSegmentDeviationPoints -
                                    GetPercentageDeviation(neighbourTotalScores.TotalSegmentScore, neighbourRank.TotalScore);
                            }

                            numberToFill--;
                        }
                    }

                    indexDown--;
                }

                oacDeviationPoints.Add(judgeDeviationPoints);
            }

            return oacDeviationPoints;
        }

        /// <summary>
        /// Component averages are computed once and shared by all judges' entries.
        /// </summary>
        public IList<PcsDeviationPoints> GetComponentDeviationPointsPerJudgesAndReferee()
        {
            var programComponentAverages = GetAveragePerComponent();
            return _executedProgram.Judgements
                .Select(judgement => GetComponentDeviationPointsPerJudgeAndReferee(judgement, programComponentAverages))
                .ToList();
        }

        /// <summary>
        /// GOE averages are computed once, and each judge's entry is measured against the same
        /// list.
        /// </summary>
        public IList<GoeDeviationPoints> GetGoeDeviationPointsPerJudgesAndReferee()
        {
            var goeAveragesPerUnit = GetGoeAveragesPerUnit(_executedProgram);
            return _executedProgram.Judgements
                .Select(judgement => GetGoeDeviationPointsPerJudgeAndReferee(judgement, goeAveragesPerUnit))
                .ToList();
        }

        /// <summary>
        /// Builds a throwaway unit that carries only the element name and asks the first calculator
        /// returned for the GOE values of the given grades. The result is an empty list when no
        /// calculator is returned.
        /// </summary>
        public IList<decimal> GetGoeScores(string elementName, params GradeOfExecution?[] gradeOfExecutions)
        {
            var units = new List<Unit>
            {
                new Unit
                {
                    ElementName = elementName
                }
            };
            var executedProgramCalcBases = _unitCalcFactory.GetUnitCalculatorsFor(units);
            var goeScoresFalling = executedProgramCalcBases.FirstOrDefault()
            ?.GetGoeScores(gradeOfExecutions);
            if (goeScoresFalling == null)
            {
                goeScoresFalling = new List<decimal>();
            }

            // The calculators are disposed after the values are read, so the returned list must
            // not depend on them.
            _unitCalcFactory.Dispose(executedProgramCalcBases);
            return goeScoresFalling;
        }

        public IList<OacTotalScores> GetTotalScoresPerJudgesAndReferee()
        {
            return GetTotalScoresPerJudgesAndReferee(_executedProgram);
        }

        /// <summary>
        /// Returns the rounded quotient, or 0 when count is zero, so empty groups never divide by
        /// zero.
        /// </summary>
        private static decimal Average(decimal points, decimal count)
        {
            if (!(count == decimal.Zero))
            {
                return Round(points / count);
            }

            return decimal.Zero;
        }

        /// <summary>
        /// True only when a fall deduction applies and the judge's mark for the component exceeds a
        /// cap. The cap is 9.50 for a fall deduction of exactly 1 and 8.75 above that. With no fall
        /// deduction the result is false.
        /// </summary>
        private bool ComponentHasPcsError(Judgement judgement, SkatingComponent skatingComponent)
        {
            var fallsDeduction = GetFallsDeduction(_executedProgram);
            if (fallsDeduction == decimal.One)
            {
                return IsPcsHigherThan(judgement, skatingComponent, 9.50m);
            }

            return fallsDeduction > decimal.One && IsPcsHigherThan(judgement, skatingComponent, 8.75m);
        }

        /// <summary>
        /// A null program yields an empty list, which the callers still pass to Dispose.
        /// </summary>
        private IList<IUnitCalc> FindUnitsForCalculation(ExecutedProgram executedProgram)
        {
            if (executedProgram != null)
            {
                return _unitCalcFactory.GetUnitCalculatorsFor(executedProgram.Units);
            }

            return new List<IUnitCalc>();
        }

        /// <summary>
        /// Deviation here is average minus judge mark, so a positive value means the judge marked
        /// below the average.
        /// </summary>
        private PcsDeviationPoints GetComponentDeviationPointsPerJudgeAndReferee(Judgement judgement,
            IDictionary<SkatingComponent, decimal> programComponentAverages)
        {
            var sortedSkatingComponents =
                judgement.ParentResult.ExecutedProgram.GetSortedSkatingComponents();
            var deviationPoints = new PcsDeviationPoints(judgement.JudgeId);
            var season = _executedProgram.Result.ParentSegment.ParentCategory.ParentEvent.CompetitionSetting.Season;
            var total = 0.0m;
            var noOfComponents = 0;
            foreach (var skatingComponent in sortedSkatingComponents)
            {
                decimal result;
                
                // A component the judge did not mark counts as 0 and is then skipped below. Its
                // PCS error flag is still recorded.
                var judgementScore = judgement.SkatingComponents.TryGetValue(skatingComponent, out result) ? result : decimal.Zero;
                if (season >= Season.Season1920)
                {
                    var hasPcsError = ComponentHasPcsError(judgement, skatingComponent);
                    deviationPoints.CaseOfPcsErrorPerComponent.Add(skatingComponent, hasPcsError);
                }

                // Components without an average or with a non-positive mark are left out of the
                // deviation dictionaries and do not count toward the total.
                if (!programComponentAverages.ContainsKey(skatingComponent) || judgementScore <= decimal.Zero)
                {
                    continue;
                }

                var componentScore = programComponentAverages[skatingComponent] - judgementScore;
                var componentScoreAbs = Math.Abs(componentScore);
                deviationPoints.DeviationPoints.Add(skatingComponent, componentScore);
                // From 2014/15 the flag needs a deviation strictly above 1.5, and from 2017/18 it
                // is always false. Before 2014/15 a deviation of 1.5 or more is enough.
                var caseOfEvaluation = season >= Season.FourteenFifteen
                    ? season < Season.Season1718 && componentScoreAbs > 1.5m
                    : componentScoreAbs >= 1.5m;

                deviationPoints.CaseOfEvaluationPerComponent.Add(skatingComponent, caseOfEvaluation);
                // Set true when the deviation exceeds 1.5, and only before 2017/18.
                deviationPoints.AcceptableScoreRangePerComponent.Add(skatingComponent,
                    season < Season.Season1718 && componentScoreAbs > 1.5m);
                total += componentScore;
                noOfComponents++;
            }

            // Before 2017/18 the total is the mean deviation, flagged above 1.5. From then on it
            // is the plain sum, flagged above 4.5. Example: deviations 1.50 and 1.00 give 1.25
            // under the first rule and 2.50 under the second.
            if (season < Season.Season1718)
            {
                deviationPoints.Total = Average(total, noOfComponents);
                if (Math.Abs(deviationPoints.Total) > 1.5m)
                {
                    deviationPoints.AcceptableScoreRangeTotal = true;
                }
            }
            else
            {
                deviationPoints.Total = total;
                if (Math.Abs(deviationPoints.Total) > 4.5m)
                {
                    deviationPoints.AcceptableScoreRangeTotal = true;
                }
            }

            return deviationPoints;
        }

        private decimal GetFallsDeduction(ExecutedProgram executedProgram)
        {
            // Without a Falls entry the deduction is 0, and no deduction calculator is created.
            if (!executedProgram.Deductions.TryGetValue(DeductionType.Falls, out decimal deduction))
            {
                return decimal.Zero;
            }

            var deductionCalc = MinorityDeductionCalcFactory.Create(executedProgram);
            var result = deductionCalc.CalculateDeduction(deduction, DeductionType.Falls);
            MinorityDeductionCalcFactory.Dispose(deductionCalc);
            return result;
        }

        /// <summary>
        /// Unlike GetFallsDeduction, this always creates a calculator, whatever deductions are
        /// present.
        /// </summary>
        private decimal GetFallsInDeduction(ExecutedProgram executedProgram)
        {
            var deductionCalc = MinorityDeductionCalcFactory.Create(executedProgram);
            var result = deductionCalc.CalculateFallsInDeduction();
            MinorityDeductionCalcFactory.Dispose(deductionCalc);
            return result;
        }

        /// <summary>
        /// Returns one entry per unit calculator, in the same order. Min and max cover every GOE
        /// entry for the unit, while the average leaves out the first.
        /// </summary>
        private IList<OacUnitValues> GetGoeAveragesPerUnit(ExecutedProgram executedProgram)
        {
            var list = new List<OacUnitValues>();
            var unitsForCalculation = FindUnitsForCalculation(executedProgram);
            foreach (var unit in unitsForCalculation)
            {
                // IndexOf gives the position used to fetch the matching GOE column from the
                // program.
                var index = unitsForCalculation.IndexOf(unit);
                var gradeOfExecutions = executedProgram.GetGradeOfExecutionsForUnit(index, -1);
                var baseValue = unit.GetBaseValue();
                // LINQ Min and Max over nullable values ignore nulls and give null only when every
                // entry is null.
                var goeMin = gradeOfExecutions.Min(GetGradeOfExecution);
                var goeMax = gradeOfExecutions.Max(GetGradeOfExecution);
                list.Add(new OacUnitValues
                {
                    BaseValue = baseValue,
                    Average   = GetGradeOfExecutionAverage(gradeOfExecutions),
                    MinMaxGoe = new Tuple<decimal?, decimal?>(goeMin, goeMax)
                });
            }

            // The calculators are disposed only after base values and grades have been read from
            // them.
            _unitCalcFactory.Dispose(unitsForCalculation);
            return list;
        }

        /// <summary>
        /// Computes the judge's absolute GOE deviations from each unit average, split into positive
        /// and negative sums, plus per-unit flags. Every flag list gets one entry per unit, so list
        /// index i always matches unit i.
        /// </summary>
        private GoeDeviationPoints GetGoeDeviationPointsPerJudgeAndReferee(Judgement judgement,
            IList<OacUnitValues> goeAveragesPerUnit)
        {
            var goeDeviationPoints = new GoeDeviationPoints(judgement.JudgeId);
            var positiveTotal = 0.0m;
            var noPositive = 0m;
            var negativeTotal = 0.0m;
            var noNegative = 0m;
            var deviationFinal = 0.0m;
            var noTotal = 0m;
            var segment = _executedProgram.Result.ParentSegment;
            var season = segment.ParentCategory.ParentEvent.CompetitionSetting.Season;
            for (var i = 0; i < goeAveragesPerUnit.Count; i++)
            {
                var oacGoeUnit = goeAveragesPerUnit[i];
                // Null when the judge has no GOE list, the list is too short, or the grade is
                // missing.
                var goeForUnit = judgement.GradeOfExecution?.Count > i ? GetGradeOfExecution(judgement.GradeOfExecution[i]) : null;
                // The default false entries are added before any skip, which keeps all three lists
                // the same length as the unit list.
                goeDeviationPoints.CaseOfEvaluationPerUnit.Add(false);
                goeDeviationPoints.CaseOfEvaluationPerUnit2526.Add(false);
                goeDeviationPoints.CaseOfGoeErrorPerUnit.Add(false);
                if (season >= Season.Season1920)
                {
                    goeDeviationPoints.CaseOfGoeErrorPerUnit[i] = UnitHasGoeError(segment, judgement, i);
                }

                // Units without a judge grade or with a non-positive base value keep their flags.
                // They add nothing to the sums or counts.
                if (!goeForUnit.HasValue || !(oacGoeUnit.BaseValue > 0))
                {
                    continue;
                }

                // The evaluation threshold is 1.5 before 2013/14, 2.5 in 2013/14, and 2.0 from
                // 2014/15.
                var unit = 1.5m;
                if (season >= Season.ThirteenFourteen)
                {
                    unit = 2.5m;
                }

                if (season >= Season.FourteenFifteen)
                {
                    unit = 2.0m;
                }

                var deviation = goeForUnit.Value - oacGoeUnit.Average;
                var unitPoints = Math.Abs(deviation);
                // From 2014/15 the deviation must exceed the threshold strictly. Before that,
                // equalling it is enough.
                var caseOfEvaluation = season >= Season.FourteenFifteen ? unitPoints > unit : unitPoints >= unit;

                goeDeviationPoints.CaseOfEvaluationPerUnit[i] = caseOfEvaluation;
                if (season >= Season.Season1920)
                {
                    // From 2019/20 this flags units where the highest and lowest GOE given differ
                    // by 4 or more, whatever this judge gave. A missing min or max counts as 0.
                    goeDeviationPoints.CaseOfEvaluationPerUnit2526[i] = Math.Abs(oacGoeUnit.MinMaxGoe.Item1.GetValueOrDefault() - oacGoeUnit.MinMaxGoe.Item2.GetValueOrDefault()) >= 4;
                }

                // A deviation of exactly zero counts in neither signed group, but it still counts
                // in the total.
                if (deviation > decimal.Zero)
                {
                    positiveTotal +=  unitPoints;
                    noPositive++;
                }
                else if (deviation < decimal.Zero)
                {
                    negativeTotal +=  unitPoints;
                    noNegative++;
                }

                deviationFinal += unitPoints;
                noTotal++;
            }

            // From 2013/14 each count is weighted by 1.5, so each average is the summed deviation
            // divided by 1.5 times the count.
            if (season >= Season.ThirteenFourteen)
            {
                noPositive *= 1.5m;
                noNegative *= 1.5m;
                noTotal *= 1.5m;
            }

            // Example in 2015/16: deviations +2, -1, +1 give positive 3/3 = 1.00 (not flagged),
            // negative 1/1.5 = 0.67, and total 4/4.5 = 0.89.
            goeDeviationPoints.Positive = Average(positiveTotal, noPositive);
            if (goeDeviationPoints.Positive > 1.0m)
            {
                goeDeviationPoints.AcceptableScoreRangePositive = true;
            }

            goeDeviationPoints.Negative = Average(negativeTotal, noNegative);
            if (goeDeviationPoints.Negative > 1.0m)
            {
                goeDeviationPoints.AcceptableScoreRangeNegative = true;
            }

            goeDeviationPoints.Total = Average(deviationFinal, noTotal);
            if (goeDeviationPoints.Total > 1.0m)
            {
                goeDeviationPoints.AcceptableScoreRangeTotal = true;
            }

            return goeDeviationPoints;
        }

        /// <summary>
        /// Converts the enum grade to its numeric value as a decimal, keeping null for a missing
        /// grade.
        /// </summary>
        private static decimal? GetGradeOfExecution(GradeOfExecution? gradeOfExecution)
        {
            return gradeOfExecution.HasValue ? (decimal)gradeOfExecution.Value : null;
        }

        /// <summary>
        /// Leaves out the first entry, then divides the sum of the remaining grades by the number
        /// of non-null ones. Missing grades add 0 to the sum and are not counted.
        /// </summary>
        private static decimal GetGradeOfExecutionAverage(IEnumerable<GradeOfExecution?> gradeOfExecutions)
        {
            IList<GradeOfExecution?> gradeOfExecutions2 = RemoveReferee(gradeOfExecutions);
            return Average(gradeOfExecutions2.Sum(gradeOfExecution => GetGradeOfExecution(gradeOfExecution).GetValueOrDefault()),
                gradeOfExecutions2.Count(execution => execution.HasValue));
        }

        /// <summary>
        /// Returns the judge's total as a rounded percentage above or below the official total, or
        /// 0 when the official total is not positive.
        /// </summary>
        private static decimal GetPercentageDeviation(decimal totalScoreJudge, decimal totalScore)
        {
            if (totalScore > decimal.Zero)
            {
                return Round((totalScoreJudge * 100m / totalScore) - 100m);
            }
            
            return decimal.Zero;
        }

        /// <summary>
        /// The raw sum of the judge's component marks, with no factoring or trimming.
        /// </summary>
        private static decimal GetTotalProgramComponentScorePerJudgeAndReferee(Judgement judgement)
        {
            return judgement.SkatingComponents.Sum(skatingComponent => skatingComponent.Value);
        }

        /// <summary>
        /// Runs the program calculator once per judgement, restricted to that judge's marks for
        /// both elements and components. This gives the total the segment would have if only that
        /// judge had scored.
        /// </summary>
        private IList<OacTotalScores> GetTotalScoresPerJudgesAndReferee(
            ExecutedProgram executedProgram)
        {
            var totalScoresPerJudgeAndReferee = new List<OacTotalScores>();
            var executedProgramCalcBase = ExecutedProgramCalcFactory.Create(executedProgram);
            foreach (var judgement in executedProgram.Judgements)
            {
                var executedProgramValue = executedProgramCalcBase.GetExecutedProgramValue(new JudgeOnly
                {
                    JudgeIdElements   = judgement.JudgeId,
                    JudgeIdComponents = judgement.JudgeId
                });
                var scorePerJudgeAndReferee = new OacTotalScores(judgement.JudgeId)
                {
                    TotalElementScore = executedProgramValue.TotalElementScoreTrimmed,
                    TotalProgramComponentScoreFactorized = executedProgramValue.TotalProgramComponentScoreTrimmed,
                    TotalProgramComponentScore = GetTotalProgramComponentScorePerJudgeAndReferee(judgement),
                    TotalSegmentScore = executedProgramValue.TotalScore
                };
                totalScoresPerJudgeAndReferee.Add(scorePerJudgeAndReferee);
            }

            ExecutedProgramCalcFactory.Dispose(executedProgramCalcBase);
            return totalScoresPerJudgeAndReferee;
        }

        /// <summary>
        /// True only when a grade is present and strictly above value. A missing grade never counts
        /// as an error.
        /// </summary>
        private static bool IsGoeHigherThan(Judgement judgement, int unitIndex, int value)
        {
            decimal? goeForUnit = judgement.GradeOfExecution?.Count > unitIndex ? GetGradeOfExecution(judgement.GradeOfExecution[unitIndex]) : null;
            var limit = (decimal)value;
            return goeForUnit.GetValueOrDefault() > limit & goeForUnit.HasValue;
        }

        /// <summary>
        /// Same rule as IsGoeHigherThan: an absent component mark never exceeds the cap.
        /// </summary>
        private static bool IsPcsHigherThan(Judgement judgement, SkatingComponent skatingComponent, decimal value)
        {
            decimal? componentScore = judgement.SkatingComponents.TryGetValue(skatingComponent, out var judgementScore) ? judgementScore : null;
            return componentScore.GetValueOrDefault() > value & componentScore.HasValue;
        }

        /// <summary>
        /// Copies the sequence and drops its first entry. An empty sequence stays empty.
        /// </summary>
        private static IList<GradeOfExecution?> RemoveReferee(IEnumerable<GradeOfExecution?> gradeOfExecutionTypes)
        {
            var list = new List<GradeOfExecution?>(gradeOfExecutionTypes);
            if (list.Count > 0)
            {
                list.RemoveAt(0);
            }

            return list;
        }

        /// <summary>
        /// Rounds to two decimals with halves away from zero, so 1.125 becomes 1.13 and -1.125
        /// becomes -1.13.
        /// </summary>
        private static decimal Round(decimal points)
        {
            return Math.Round(points, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// True when the judge's GOE for the unit is above the cap set by the first matching rule.
        /// The rules are checked in order, so an earlier match hides all later ones. Units that
        /// match no rule are never flagged.
        /// </summary>
        private bool UnitHasGoeError(Segment segment, Judgement judgement, int unitIndex)
        {
            var category = segment.ParentCategory;
            var competitionSetting = category.ParentEvent.CompetitionSetting;
            // Open-level categories are exempt from all GOE caps.
            if (category.Level == Category.Levels.Open)
            {
                return false;
            }

            // This is computed for every non-Open unit, even when no fall rule ends up applying.
            var fallsInDeduction = GetFallsInDeduction(_executedProgram);
            var unit = _executedProgram.Units[unitIndex];
            var unitErrors = UnitErrorInformation.GetUnitErrors(unit);
            // A twist lift with the "<<" error is capped at 0.
            if (unit.ElementName.IsTwistLift() && unitErrors.Contains("<<"))
            {
                return IsGoeHigherThan(judgement, unitIndex, 0);
            }

            // The && binds tighter than ||, so "Fx" and "F3" match on their own, while "F2" counts
            // only when the falls-in deduction exceeds 1. The cap is -3, or -4 for advanced and
            // intermediate novice.
            if (unit.Info1.Contains("Fx") || unit.Info1.Contains("F3") ||
                unit.Info1.Contains("F2") && fallsInDeduction > decimal.One)
            {
                if (category.Level != Category.Levels.AdvancedNovice && category.Level != Category.Levels.IntermediateNovice)
                {
                    return IsGoeHigherThan(judgement, unitIndex, -3);
                }

                return IsGoeHigherThan(judgement, unitIndex, -4);
            }

            // Any other fall marker caps the GOE at -3, but only when a falls-in deduction
            // applies.
            if (unit.Info1.Contains('F') && fallsInDeduction > decimal.Zero)
            {
                return IsGoeHigherThan(judgement, unitIndex, -3);
            }

            if (category.IsNoviceCategory())
            {
                // For choreographic elements in novice categories, '!' caps the GOE at 3 and 'e'
                // caps it at 4. When both are present, '!' is checked first and wins.
                if (unit.ElementName.IsChoreographic() && (unit.Info.Contains('!') || unit.Info.Contains('e')))
                {
                    if (unit.Info.Contains('!'))
                    {
                        return IsGoeHigherThan(judgement, unitIndex, 3);
                    }

                    if (unit.Info.Contains('e'))
                    {
                        return IsGoeHigherThan(judgement, unitIndex, 4);
                    }
                }

                if (unit.Info1.Contains("Fx") && fallsInDeduction > decimal.One)
                {
                    return IsGoeHigherThan(judgement, unitIndex, -4);
                }
            }

            // Jumps and throws follow their own rule chain. Within it, the multi-entry info rule
            // comes first and the single error codes are then checked from the highest cap
            // downward.
            if (unit.ElementName.IsJumpElement() || unit.ElementName.IsThrow())
            {
                var unitInfoEntries = UnitErrorInformation.GetUnitInfo2(unit.ElementName, unit.Info, category).Split(',');
                // More than one info entry (a comma-separated list) caps the GOE at -1. Before
                // 2020/21 that is always the cap. From then on it is -2 when two or more entries
                // carry '<' or 'e', unless the category is advanced novice and an entry is 'e'.
                if (unitInfoEntries.Length > 1)
                {
                    if (competitionSetting.Season < Season.Season2021)
                    {
                        return IsGoeHigherThan(judgement, unitIndex, -1);
                    }

                    if (category.Level == Category.Levels.AdvancedNovice && unitInfoEntries.Contains('e'.ToString()))
                    {
                        return IsGoeHigherThan(judgement, unitIndex, -1);
                    }

                    if (unitInfoEntries.Count(s => s.Contains('<') || s.Contains('e')) <= 1)
                    {
                        return IsGoeHigherThan(judgement, unitIndex, -1);
                    }

                    return IsGoeHigherThan(judgement, unitIndex, -2);
                }

                // The codes are compared as whole list entries, so '!' matches only an entry that
                // is exactly "!".
                if (unitErrors.Contains('!'.ToString()))
                {
                    return IsGoeHigherThan(judgement, unitIndex, 2);
                }

                // "<<" is removed from a copy so the '<' test matches only a single "<" entry.
                // "<<" is handled with its own cap of -1 further down.
                var unitErrors2 = new List<string>(unitErrors);
                unitErrors2.RemoveAll(s => string.Equals(s, "<<"));
                if (unitErrors2.Contains('<'.ToString()) || unitErrors.Contains('q'.ToString()))
                {
                    return IsGoeHigherThan(judgement, unitIndex, 1);
                }

                // An "e" edge error alone caps the GOE at 0.
                if (unitErrors.Contains('e'.ToString()))
                {
                    return IsGoeHigherThan(judgement, unitIndex, 0);
                }

                if (unitErrors.Contains("<<"))
                {
                    return IsGoeHigherThan(judgement, unitIndex, -1);
                }

                // The remaining caps apply only to junior and senior categories.
                if (category.Level == Category.Levels.Junior ||
                    category.Level == Category.Levels.Senior)
                {
                    if (segment.IsFreeSegment())
                    {
                        if (unit.ElementName.IsJumpCombination() || unit.ElementName.IsJumpSequence())
                        {
                            foreach (var unitElement in unit.ElementName.RemoveExtraElementFlag()
                                         .RemoveJumpRepetitionFlag().RemoveJumpCombinationFlag()
                                         .RemoveJumpSequenceFlag().Split('+'))
                            {
                                // In free segments, a combination or sequence part that is a
                                // no-value element but not invalid caps the GOE at 0 from 2020/21,
                                // and at -1 before that.
                                if (TypeFinder.IsNoValueElement(unitElement, segment) && !unitElement.IsInvalid())
                                {
                                    if (competitionSetting.Season >= Season.Season2021)
                                    {
                                        return IsGoeHigherThan(judgement, unitIndex, 0);
                                    }

                                    return IsGoeHigherThan(judgement, unitIndex, -1);
                                }
                            }
                        }
                    }

                    // In short segments, a "*" error or a combination flag caps the GOE at -5, so
                    // only grades of -5 or lower pass.
                    if (segment.IsShortSegment() &&
                        (unitErrors.Contains('*'.ToString()) || unit.ElementName.HasCombinationFlag()))
                    {
                        return IsGoeHigherThan(judgement, unitIndex, -5);
                    }
                }
            }

            return false;
        }
    }
}
