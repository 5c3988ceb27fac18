/*
 * Computes the score breakdown of one executed program: a value per element unit from unit
 * calculators, the total deduction, element and component totals, and the segment total. The
 * calculation can be limited to element or component scores, or to one judge's marks. The main
 * overload fills the single ExecutedProgramValue held by the instance step by step, and later
 * steps read totals written by earlier ones, so the order of its calls matters. Unit, segment-rule
 * and component calculators are created through factories and handed back to them after use, and
 * full calculations are read from and stored in CalculationCache by result id.
 */
using MelbeVex.Calculation.Calculator.ExecutedPrograms;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Calculation.Deductions;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Calculator;

public class ExecutedProgramCalc : IExecutedProgramCalcBase
{
    /// <summary>
    /// May be null; every overload then returns the empty value object without calculating.
    /// </summary>
    private readonly ExecutedProgram _executedProgram;

    /// <summary>
    /// One value object per instance: each call refills and returns this same object, so a value
    /// returned earlier changes when the method runs again.
    /// </summary>
    private readonly ExecutedProgramValue _executedProgramValue;
    private readonly IUnitCalcFactory _unitCalcFactory;
    /// <summary>
    /// These injected services must be set before GetExecutedProgramValue runs; LoggingWrapper is
    /// used only when a component has no rule.
    /// </summary>
    public ICalculationCache CalculationCache { get; set; }
    public ILoggingWrapper LoggingWrapper { get; set; }
    public IProgramComponentsCalcFactory ProgramComponentsCalcFactory { get; set; }
    public IRunSegmentCache RunSegmentCache { get; set; }
    public ISegmentRuleFactory SegmentRuleFactory { get; set; }

    public ITotalDeductionCalc TotalDeductionCalc { get; set; }

    public ExecutedProgramCalc(ExecutedProgram executedProgram, IUnitCalcFactory unitCalcFactory)
    {
        _unitCalcFactory = unitCalcFactory;
        _executedProgram = executedProgram;
        _executedProgramValue = new ExecutedProgramValue();
    }

    public ExecutedProgramValue GetExecutedProgramValue(string reason)
    {
        // Delegates with a new JudgeOnly, whose settings decide whether the run counts as the
        // cacheable full calculation.
        return GetExecutedProgramValue(new JudgeOnly(), reason);
    }

    public ExecutedProgramValue GetExecutedProgramValue()
    {
        return GetExecutedProgramValue("Unknown");
    }

    public ExecutedProgramValue GetExecutedProgramValue(JudgeOnly judgeOnly, string reason)
    {
        if (_executedProgram == null)
            return _executedProgramValue;
        var competitorResult = _executedProgram.Result;
        var segment = competitorResult.ParentSegment;
        var mainResultId = competitorResult.Id;
        // A cached value is returned before anything else, but only for the full calculation; the
        // cache is keyed only on the result id.
        var fullCalculation = judgeOnly.Type == JudgeOnlyType.None && judgeOnly.JudgeIdElements == -1 &&
                              judgeOnly.JudgeIdComponents == -1;
        // Only a calculation that began with caching on may store its value: one begun before
        // the cache was cleared and turned on may have read older marks.
        var cacheScores = CalculationCache.CacheScores;
        var cache = fullCalculation ? CalculationCache.GetValue(mainResultId) : null;
        if (cache != null)
            return cache;
        // Fresh collections on every run keep units from a previous call on this instance from
        // piling up.
        _executedProgramValue.Units = new List<UnitValues>();
        _executedProgramValue.ComponentAverageValues = new Dictionary<SkatingComponent, decimal>();
        var segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
        var unitCalcs = FindUnitsForCalculation();
        foreach (var judgement in _executedProgram.Judgements)
        {
            // The values read here are discarded, so only what these getters do on access takes
            // effect before the scoring below.
            _ = judgement.GradeOfExecution;
            _ = judgement.SkatingComponents;
            _ = judgement.Deductions;
        }

        foreach (var unitCalc in unitCalcs)
        {
            // i is the unit's position in the list; it serves both as UnitValues.Index and to pick
            // that unit's grades.
            var i = unitCalcs.IndexOf(unitCalc);
            // Null grades are dropped before the unit calculator trims and scores them.
            var goeWithoutReferees = GetGradeOfExecutionWithoutRefereeForUnit(i, judgeOnly.JudgeIdElements).Where(
                execution => execution != null).ToArray();
            var unitValue = new UnitValues
            {
                Index = i,
                UnitBaseValue = unitCalc.GetBaseValueWithoutBonus(),
                UnitBaseValueWithBonus = unitCalc.GetBaseValue(),
                UnitTotalScore = unitCalc.GetScoreFor(goeWithoutReferees),
                UnitAverageGoeValue = unitCalc.GetTrimmedAverageFor(goeWithoutReferees),
                UnitBonus = unitCalc.GetBonus()
            };
            _executedProgramValue.Units.Add(unitValue);
        }

        // Unit calculators go back to the factory only after every unit value has been read from
        // them.
        _unitCalcFactory.Dispose(unitCalcs);
        // The element total sums the units filled above, and CalculateTotal reads the element,
        // component and deduction totals, so these steps must run in this order.
        _executedProgramValue.TotalDeduction = CalculateTotalDeduction();
        _executedProgramValue.TotalElementScoreTrimmed = CalculateTotalElementScoreTrimmed();
        _executedProgramValue.TotalProgramComponentScoreTrimmed =
            CalculateTotalProgramComponentScoreTrimmed(segmentRule, judgeOnly.JudgeIdComponents);
        _executedProgramValue.TotalScore = CalculateTotal(segmentRule);
        _executedProgramValue.ComponentAverageValues = ComponentAverageValues(judgeOnly.JudgeIdComponents);
        _executedProgramValue.ComponentAverageFactoredValues =
            ComponentAverageFactoredValues(segmentRule, judgeOnly.JudgeIdComponents);
        SegmentRuleFactory.Dispose(segmentRule);
        // Judge-only results are first computed in full, then the parts outside the request are
        // zeroed; TotalScore becomes the plain element or component total, without the segment
        // factor.
        switch (judgeOnly.Type)
        {
            case JudgeOnlyType.OnlyElementScore:
                _executedProgramValue.TotalDeduction = 0;
                _executedProgramValue.TotalProgramComponentScoreTrimmed = 0;
                _executedProgramValue.TotalScore = _executedProgramValue.TotalElementScoreTrimmed;
                _executedProgramValue.ComponentAverageValues = new Dictionary<SkatingComponent, decimal>();
                _executedProgramValue.ComponentAverageFactoredValues = new Dictionary<SkatingComponent, decimal>();
                break;
            case JudgeOnlyType.OnlyProgramComponentScore:
                _executedProgramValue.TotalDeduction = 0;
                _executedProgramValue.TotalElementScoreTrimmed = 0;
                // Component averages are kept here, unlike in the element-only case.
                _executedProgramValue.TotalScore = _executedProgramValue.TotalProgramComponentScoreTrimmed;
                break;
            case JudgeOnlyType.None:
            default:
                break;
        }

        // Full results are cached only when the cache was enabled throughout; otherwise every call
        // recomputes.
        if (!cacheScores || !CalculationCache.CacheScores || !fullCalculation)
            return _executedProgramValue;
        CalculationCache.AddOrUpdate(mainResultId, _executedProgramValue);
        return _executedProgramValue;
    }

    public ExecutedProgramValue GetExecutedProgramValue(JudgeOnly judgeOnly)
    {
        return GetExecutedProgramValue(judgeOnly, "Unknown");
    }

    private decimal CalculateTotal(ISegmentRule segmentRule)
    {
        // Example: elements 40.50, components 33.20, deduction 1.00 and a segment factor of 1 give
        // 72.70.
        var result = _executedProgramValue.TotalElementScoreTrimmed +
                     _executedProgramValue.TotalProgramComponentScoreTrimmed
                     - _executedProgramValue.TotalDeduction;
        return _executedProgram != null ? Round(result, segmentRule.GeneralSegmentFactor) : 0M;
    }

    private decimal CalculateTotalDeduction()
    {
        // The null-forgiving operator relies on the caller having returned early when there is no
        // executed program.
        return TotalDeductionCalc.CalculateTotalDeduction(_executedProgram!);
    }

    private decimal CalculateTotalElementScoreTrimmed()
    {
        // The plain sum of unit scores plus both bonuses, with no rounding at this step.
        return _executedProgram != null
            ? _executedProgramValue.Units.Select(x => x.UnitTotalScore).Sum() + _executedProgram.Bonus +
              _executedProgram.VarietyBonus
            : 0M;
    }

    private decimal CalculateTotalProgramComponentScoreTrimmed(ISegmentRule segmentRule, int judgeId)
    {
        if (_executedProgram == null)
            return 0M;
        var skatingComponentRules = segmentRule.GetSkatingComponentRules();
        var factor = segmentRule.GeneralComponentFactor;
        var skatingComponentAverage = ComponentAverageValues(judgeId);
        var totalValue = 0m;
        foreach (var keyValuePair in skatingComponentAverage)
        {
            var score = keyValuePair.Value;
            // Each average is first rounded with its own component factor, then with the general
            // factor, before summing: an average of 8.25 with factor 1.6 gives 13.20, and a
            // general factor of 1 keeps 13.20.
            if (skatingComponentRules.TryGetValue(keyValuePair.Key, out var skatingComponentRule))
            {
                score = Round(score, skatingComponentRule.Factor);
            }
            else
            {
                // A component without a rule is multiplied by 0, so it is logged but adds nothing.
                LoggingWrapper.Warn("No factor for component" + keyValuePair.Key + "found. Factor 0 used.");
                score = Round(score, 0M);
            }

            score = Round(score, factor);
            totalValue = totalValue + score;
        }

        return totalValue;
    }

    private Dictionary<SkatingComponent, decimal> ComponentAverageFactoredValues(ISegmentRule segmentRule, int judgeId)
    {
        if (_executedProgram == null)
            return new Dictionary<SkatingComponent, decimal>();
        var skatingComponentRules = segmentRule.GetSkatingComponentRules();
        var calc = ProgramComponentsCalcFactory.Create();
        // Unlike the component total, these values get only each component's own factor, not the
        // general component factor.
        var calculated = calc.CalculatedTrimmedScorePerComponent(_executedProgram, judgeId);
        var dictionary = new Dictionary<SkatingComponent, decimal>();
        foreach (var keyValuePair in calculated)
        {
            if (skatingComponentRules.TryGetValue(keyValuePair.Key, out var skatingComponentRule))
            {
                var newScore = Round(keyValuePair.Value, skatingComponentRule.Factor);
                dictionary.Add(keyValuePair.Key, newScore);
            }
            else
            {
                LoggingWrapper.Warn("No factor for component" + keyValuePair.Key + "found. Factor 0 used.");
                var newScore = Round(keyValuePair.Value, 0M);
                dictionary.Add(keyValuePair.Key, newScore);
            }
        }

        ProgramComponentsCalcFactory.Dispose(calc);
        return dictionary;
    }

    private Dictionary<SkatingComponent, decimal> ComponentAverageValues(int judgeId)
    {
        if (_executedProgram == null)
            return new Dictionary<SkatingComponent, decimal>();
        // Each call makes and disposes its own components calculator, so the averages are computed
        // afresh every time this runs.
        var programComponentsCalc = ProgramComponentsCalcFactory.Create();
        var result = programComponentsCalc.CalculatedTrimmedScorePerComponent(_executedProgram, judgeId);
        ProgramComponentsCalcFactory.Dispose(programComponentsCalc);
        return result;
    }

    private IList<IUnitCalc> FindUnitsForCalculation()
    {
        if (_executedProgram != null)
            return _unitCalcFactory.GetUnitCalculatorsFor(_executedProgram.Units);
        return new List<IUnitCalc>();
    }

    private IEnumerable<GradeOfExecution?> GetGradeOfExecutionWithoutRefereeForUnit(int unitIndex, int judgeId)
    {
        if (_executedProgram == null)
            return new List<GradeOfExecution?>();
        var gradeOfExecutionsForUnit = _executedProgram.GetGradeOfExecutionsForUnit(unitIndex, judgeId);
        return RemoveReferee(gradeOfExecutionsForUnit, judgeId).ToArray();
    }

    private static List<GradeOfExecution?> RemoveReferee(IEnumerable<GradeOfExecution?> gradeOfExecutionTypes, int judgeId)
    {
        var gradeOfExecutions = new List<GradeOfExecution?>(gradeOfExecutionTypes);
        if (gradeOfExecutions.Count <= 0)
            return gradeOfExecutions;
        // judgeId 0 keeps every grade; any other id, including the -1 of the full calculation,
        // drops the first grade in the unit's list.
        if (judgeId != 0)
            gradeOfExecutions.RemoveAt(0);
        return gradeOfExecutions;
    }

    private static decimal Round(decimal value, decimal factor)
    {
        // Multiplies first, then rounds to two decimals with halves away from zero: 8.333 × 1.6 =
        // 13.3328 gives 13.33, and 2.125 × 1 gives 2.13.
        return Math.Round(value * factor, 2, MidpointRounding.AwayFromZero);
    }
}
