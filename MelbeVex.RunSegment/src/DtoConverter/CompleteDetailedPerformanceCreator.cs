/*
 * Builds the detailed score response for one competitor result. Element rows come from
 * ElementDetailCreator. Component rows are built one per skating component, with one score slot
 * per judge index. Deductions are split into non-majority deductions, which carry fall counts, and
 * majority deductions, which carry per-judge flags, a value and a count. The injected factory and
 * creator properties must be set before GetDetailedPerformanceResponse is called. Every rule,
 * deduction set and calculator taken from a factory is passed back to that factory's Dispose once
 * the method using it is done.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation.Deductions;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Publisher.ElementJudgeDetails;
using ServiceContracts.Publisher.LiveScores.Deductions;
using ServiceContracts.TechnicalPanel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.RunSegment.DtoConverter
{
    public class CompleteDetailedPerformanceCreator : ICompleteDetailedPerformanceCreator
    {
        public IDeductionFactory DeductionFactory { get; set; }

        public IElementDetailCreator ElementDetailCreator { get; set; }

        public IMajorityDeductionCalcFactory MajorityDeductionCalcFactory { get; set; }

        public IMinorityDeductionCalcFactory MinorityDeductionCalcFactory { get; set; }

        public ISegmentRuleFactory SegmentRuleFactory { get; set; }

        /// <summary>
        /// ComponentDetails starts as an empty list and is replaced by the filled dictionary's
        /// values. NumberOfJudges uses the same GetMaxNumberOfJudges call as the per-judge loops,
        /// so the judge count matches the number of slots in each row.
        /// </summary>
        public ServiceContracts.Publisher.ElementJudgeDetails.GetDetailedPerformanceResponse GetDetailedPerformanceResponse(CompetitorResult competitorResult)
        {
            var executedProgram = competitorResult.ExecutedProgram;
            var response = new ServiceContracts.Publisher.ElementJudgeDetails.GetDetailedPerformanceResponse
            {
                ElementDetails = ElementDetailCreator.CreateJudgesDetails(executedProgram),
                ComponentDetails = new List<ComponentJudgeDetail>(),
                Bonus = executedProgram.Bonus,
                VarietyBonus = executedProgram.VarietyBonus
            };

            // Keyed by component so that each component maps to a single row.
            var helperDictionary = new Dictionary<SkatingComponent, ComponentJudgeDetail>();
            CreateComponentJudgementDetail(executedProgram, helperDictionary);

            var segment = executedProgram.Result.ParentSegment;
            response.ComponentDetails = helperDictionary.Values.ToList();
            response.NumberOfJudges = executedProgram.GetMaxNumberOfJudges(segment.NumberOfJudges);

            response.DeductionDetails = new ServiceContracts.Publisher.LiveScores.DeductionDetails
            {
                Deductions = GetDeductions(competitorResult).ToList(),
                MajorityDeductionDetails = GetMajorityDeductionDetails(competitorResult)
            };

            return response;
        }

        /// <summary>
        /// Each row gets one entry per judge index from 0 up to numberOfJudges minus 1. A judge
        /// index is matched against Judgement.JudgeId. A missing judgement or a missing component
        /// score both give null. For example, with three judges where only judges 0 and 2 scored
        /// the component, the row is {0: v0, 1: null, 2: v2}.
        /// </summary>
        private void CreateComponentJudgementDetail(ExecutedProgram executedProgram, IDictionary<SkatingComponent, ComponentJudgeDetail> helperDictionary)
        {
            var segment = executedProgram.Result.ParentSegment;
            int numberOfJudges = executedProgram.GetMaxNumberOfJudges(segment.NumberOfJudges);
            // The rule is used here only to look up component display names, and it is disposed
            // after the loop.
            var rule = SegmentRuleFactory.FindRuleFrom(segment);

            foreach (var component in executedProgram.GetSortedSkatingComponents())
            {
                if (!helperDictionary.TryGetValue(component, out ComponentJudgeDetail row))
                {
                    row = new ComponentJudgeDetail()
                    {
                        Name = rule.GetSkatingComponentNameFor(component),
                        ComponentDetailScores = new Dictionary<int, decimal?>(),
                        ComponentIndex = (int)component
                    };
                    helperDictionary.Add(component, row);
                }
                for (int judgeIndex = 0; judgeIndex < numberOfJudges; judgeIndex++)
                {
                    // This is a linear search over all judgements for every component and judge
                    // pair.
                    var judgement = executedProgram.Judgements.FirstOrDefault(j => j.JudgeId.Equals(judgeIndex));
                    if (judgement != null && judgement.SkatingComponents.TryGetValue(component, out decimal value))
                    {
                        row.ComponentDetailScores.Add(judgeIndex, value);
                    }
                    else
                    {
                        row.ComponentDetailScores.Add(judgeIndex, null);
                    }
                }
            }

            SegmentRuleFactory.Dispose(rule);
        }

        /// <summary>
        /// Creates one majority deduction row whose per-judge flags are true only for judges whose
        /// own Deductions contain this rule's MajorityDeductionType.
        /// </summary>
        private MajorityDeduction CreateMajorityDeduction(SegmentDeductionRule segmentDeductionRule, ExecutedProgram executedProgram)
        {
            var segment = executedProgram.Result.ParentSegment;
            var numberOfJudges = executedProgram.GetMaxNumberOfJudges(segment.NumberOfJudges);
            var rule = SegmentRuleFactory.FindRuleFrom(segment);
            var deduction = new MajorityDeduction
            {
                Name = segmentDeductionRule.Name,
                DeductionIndex = segmentDeductionRule.Type,
                DeductionDetails = Enumerable.Range(0, numberOfJudges).ToDictionary(k => k, _ => false)
            };

            for (int judgeIndex = 0; judgeIndex < numberOfJudges; judgeIndex++)
            {
                var judgement = executedProgram.Judgements.FirstOrDefault(j => j.JudgeId.Equals(judgeIndex));
                if (judgement != null)
                {
                    // judgeId equals judgeIndex here, because the judgement was found by comparing
                    // the two.
                    int judgeId = judgement.JudgeId;
                    if (judgement.Deductions.Contains(segmentDeductionRule.MajorityDeductionType))
                    {
                        deduction.DeductionDetails[judgeId] = true;
                    }
                }
            }
            SegmentRuleFactory.Dispose(rule);
            return deduction;
        }

        /// <summary>
        /// Walks the segment's non-majority deductions in DeductionType order. It looks up the
        /// recorded raw value, using 0 when the program has none, and converts it with the minority
        /// calculator. A row is emitted for every type, including types with no recorded value. If
        /// no deduction set is found for the segment, the result is an empty list.
        /// </summary>
        private IEnumerable<Deduction> GetDeductions(CompetitorResult competitorResult)
        {
            var deductions = new List<Deduction>();

            var executedProgram = competitorResult.ExecutedProgram;
            var executedProgramDeductions = executedProgram.Deductions;
            var segment = competitorResult.ParentSegment;

            var skatingSystemDeduction = DeductionFactory.FindDeductionsFor(segment);
            var calc = MinorityDeductionCalcFactory.Create(executedProgram);

            if (skatingSystemDeduction != null)
            {
                foreach (var deduction in skatingSystemDeduction.Deductions
                                                                 .Where(d => !d.IsMajorityDeduction)
                                                                 .OrderBy(dto => dto.DeductionType))
                {
                    decimal value = 0;
                    if (executedProgramDeductions.TryGetValue(deduction.DeductionType, out decimal v))
                    {
                        value = v;
                    }

                    decimal deductionValue = calc.CalculateDeduction(value, deduction.DeductionType);
                    int fallsInDeductionCount = calc.CalculateCount(deductionValue, deduction.DeductionType);
                    int fallsInDeductionDeductionCount = calc.CalculateFallsInDeduction();
                    int fallsOutDeductionDeductionCount = calc.CalculateFallsOutDeduction(deductionValue, deduction.DeductionType);
                    // Count, FallsIn and FallsOut are filled only for the Falls type. For every
                    // other type they are 0, even though the calculator is still called for them.
                    bool isFall = deduction.DeductionType == DeductionType.Falls;

                    deductions.Add(new Deduction
                    {
                        Value = deductionValue,
                        DeductionIndex = (int)deduction.DeductionType,
                        Name = deduction.Name,
                        Count = isFall ? fallsInDeductionCount : 0,
                        FallsOut = isFall ? fallsOutDeductionDeductionCount : 0,
                        FallsIn = isFall ? fallsInDeductionDeductionCount : 0,
                        IsFall = isFall
                    });
                }
            }

            // Both disposals run even when no deduction set was found.
            DeductionFactory.Dispose(skatingSystemDeduction);
            MinorityDeductionCalcFactory.Dispose(calc);

            return deductions;
        }

        /// <summary>
        /// For each majority deduction in the segment's deduction set, the per-judge flags come
        /// from CreateMajorityDeduction. The Value comes from the calculator's aggregate result
        /// with the matching type, and is left unset when there is none. The Count is the number of
        /// judges the calculator's GetDeductionPerJudge marks true, not a count of the
        /// DeductionDetails flags.
        /// </summary>
        private IList<MajorityDeduction> GetMajorityDeductionDetails(CompetitorResult competitorResult)
        {
            var deductions = new List<MajorityDeduction>();

            var calc = MajorityDeductionCalcFactory.Create(competitorResult.ExecutedProgram);
            // The list is built once so that the per-deduction lookup below does not re-run
            // GetDeductions.
            var calculations = calc.GetDeductions().ToList();

            var skatingSystemDeduction = DeductionFactory.FindDeductionsFor(competitorResult.ParentSegment);
            if (skatingSystemDeduction != null)
            {
                foreach (var deduction in skatingSystemDeduction.Deductions
                            .Where(d => d.IsMajorityDeduction))
                {
                    MajorityDeduction majorityDeduction = CreateMajorityDeduction(deduction, competitorResult.ExecutedProgram);

                    var deductionCalcs = calculations.FirstOrDefault(calculation => calculation.Type == deduction.MajorityDeductionType);
                    if (deductionCalcs != null)
                    {
                        majorityDeduction.Value = deductionCalcs.Value;
                    }

                    var deductionDetails = calc.GetDeductionPerJudge(competitorResult.ExecutedProgram.Judgements, deduction.MajorityDeductionType);
                    // For example, a per-judge result of {0: true, 1: false, 2: true} adds 2 to
                    // Count.
                    foreach (var detail in deductionDetails)
                    {
                        if (detail.Value)
                        {
                            majorityDeduction.Count++;
                        }
                    }

                    deductions.Add(majorityDeduction);
                }
            }

            DeductionFactory.Dispose(skatingSystemDeduction);
            MajorityDeductionCalcFactory.Dispose(calc);
            return deductions;
        }
    }
}
