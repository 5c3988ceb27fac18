/*
 * Builds the live-score publisher messages for one competitor result in a segment: bonus,
 * deductions, judges' scores and per-element technical panel details. Each session-based Create
 * method opens its own session and transaction from SessionManager and loads the CompetitorResult
 * for the id given to the constructor. It maps the domain data through the injected factories and
 * calculators, then rolls the transaction back so nothing is written. Every calculator obtained
 * from a factory is handed back through that factory's Dispose right after use. All collaborators
 * are property-injected and must be set before any method that uses them is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation.Deductions;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using NHibernate;
using ServiceContracts.Publisher;
using ServiceContracts.Publisher.LiveScores;
using ServiceContracts.Publisher.LiveScores.Deductions;

namespace MelbeVex.RunSegment.DtoConverter;

public class CompetitorResultMessageCreator : ICompetitorResultMessageCreator, IElementDetailCreator
{
    /// <summary>
    /// Id of the CompetitorResult to load. A value of zero makes the bonus, deduction and technical
    /// panel methods return their empty messages without querying.
    /// </summary>
    private readonly int _competitorResultId;
    /// <summary>
    /// Read only by CreateJudgesInformation, as a fallback to build placeholder judge rows when no
    /// competitor result is found.
    /// </summary>
    private readonly int _segmentId;

    /// <summary>
    /// Leaves both ids at zero, so the bonus, deduction and technical panel methods return empty
    /// messages. The overloads that take an ExecutedProgram never read the ids.
    /// </summary>
    public CompetitorResultMessageCreator()
    {
    }

    public CompetitorResultMessageCreator(int segmentId, int competitorResultId)
    {
        _segmentId = segmentId;
        _competitorResultId = competitorResultId;
    }

    /// <summary>
    /// None of the injected properties are null-checked before use, so each must be assigned before
    /// the methods that call it.
    /// </summary>
    public IDeductionFactory DeductionFactory { get; set; }


    public IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; }

    public IJudgesScoreDataCreator JudgesScoreDataCreator { get; set; }

    public ILongNameFinder LongNameFinder { get; set; }

    public IMajorityDeductionCalcFactory MajorityDeductionCalcFactory { get; set; }

    public IMinorityDeductionCalcFactory MinorityDeductionCalcFactory { get; set; }

    public IRunSegmentCache RunSegmentCache { get; set; }

    public ISegmentRuleFactory SegmentRuleFactory { get; set; }

    public ISessionManager SessionManager { get; set; }
    public IUnitErrorInformation UnitErrorInformation { get; set; }

    /// <summary>
    /// Copies VarietyBonus and Bonus from the loaded executed program. When the id is zero or no
    /// result exists, it returns a BonusDetails with default values, leaving the using blocks
    /// before Rollback is reached.
    /// </summary>
    public BonusDetails CreateBonusInformation()
    {
        var information = new BonusDetails();
        using (var session = SessionManager.GetSession())
        using (var transaction = session.BeginTransaction())
        {
            if (_competitorResultId == 0)
            {
                return information;
            }

            var competitorResult = session.Get<CompetitorResult>(_competitorResultId);
            if (competitorResult == null)
            {
                return information;
            }

            var executedProgram = competitorResult.ExecutedProgram;
            information.VarietyBonus = executedProgram.VarietyBonus;
            information.Bonus = executedProgram.Bonus;
            // The session is only read, so the transaction is rolled back rather than committed.
            transaction.Rollback();
        }

        return information;
    }

    /// <summary>
    /// Produces one deduction list with majority deductions first and minority deductions after, in
    /// that AddRange order. It also builds GivenMajorityDeductions, mapping each majority
    /// deduction's display name to the number of judges who flagged it.
    /// </summary>
    public DeductionDetails CreateDeductionInformation()
    {
        var deductions = new List<Deduction>();
        var deductionDetails = new DeductionDetails
        {
            MajorityDeductionDetails = new List<MajorityDeduction>(),
            Deductions = new List<Deduction>(),
            GivenMajorityDeductions = new Dictionary<string, int>()
        };
        using (var session = SessionManager.GetSession())
        using (var transaction = session.BeginTransaction())
        {
            if (_competitorResultId == 0)
            {
                return deductionDetails;
            }

            var competitorResult = session.Get<CompetitorResult>(_competitorResultId);
            if (competitorResult == null)
            {
                return deductionDetails;
            }

            var deductionRule = DeductionFactory.FindDeductionsFor(competitorResult.ParentSegment);

            // GetMajorityDeductions returns a lazy Select, and AddRange enumerates it here, so its
            // name lookups run while deductionRule is still live.
            deductions.AddRange(GetMajorityDeductions(competitorResult, deductionRule));
            deductions.AddRange(GetDeductions(competitorResult, deductionRule));

            // add incompleted majority deduction.
            var notCompletedMajorityDeductions = GetIncompleteMajorityDeductions(competitorResult);
            foreach (var given in notCompletedMajorityDeductions)
            {
                // Dictionary.Add throws ArgumentException if two majority deduction types resolve
                // to the same name.
                deductionDetails.GivenMajorityDeductions.Add(deductionRule.GetMajorityDeductionName(given.Key),
                    given.Value);
            }

            // Disposed only after every name lookup above, because the majority list, the minority
            // list and this loop all use deductionRule.
            DeductionFactory.Dispose(deductionRule);

            // Replaces the empty list set in the initializer with the combined majority and
            // minority deductions.
            deductionDetails.Deductions = deductions;
            transaction.Rollback();
        }

        return deductionDetails;
    }

    /// <summary>
    /// Unlike the other Create methods, this one has no zero-id guard. When the result is missing,
    /// it falls back to the segment and emits placeholder rows. NumberOfJudges + 1 makes room for
    /// the referee at index 0; for example, 9 judges give 10 rows with indices 0 to 9.
    /// </summary>
    public GivenScore CreateJudgesInformation()
    {
        var goes = new GivenScore { Data = new List<JudgeScoreData>() };

        using (var session = SessionManager.GetSession())
        using (var transaction = session.BeginTransaction())
        {
            var competitorResult = session.Get<CompetitorResult>(_competitorResultId);

            if (competitorResult == null)
            {
                var segment = session.Get<Segment>(_segmentId);

                if (segment == null)
                {
                    return goes;
                }

                goes.NumberOfJudges = segment.NumberOfJudges;
                // These placeholder-path returns leave before Rollback, and the using blocks then
                // dispose the transaction.
                goes.Data = CreateDefaultJudgesScore(segment, goes.NumberOfJudges + 1);
                return goes;
            }

            goes.NumberOfJudges = competitorResult.ParentSegment.NumberOfJudges;
            goes.Data = CreateJudgesScore(competitorResult.ExecutedProgram, goes.NumberOfJudges + 1);

            transaction.Rollback();
        }

        return goes;
    }

    /// <summary>
    /// Wraps the per-element rows for the loaded program without judge GOE columns.
    /// </summary>
    public TechnicalPanelDetails CreateTechnicalPanel()
    {
        var technicalPanel = new TechnicalPanelDetails();

        using (var session = SessionManager.GetSession())
        using (var transaction = session.BeginTransaction())
        {
            if (_competitorResultId == 0)
            {
                return technicalPanel;
            }

            var competitorResult = session.Get<CompetitorResult>(_competitorResultId);
            if (competitorResult == null)
            {
                return technicalPanel;
            }

            technicalPanel.Units = new List<ElementDetail>();
            var units =
                CreateTechnicalPanel(competitorResult?.ExecutedProgram);
            foreach (var unit in units)
            {
                technicalPanel.Units.Add(unit);
            }

            // Confirmation comes from RunSegmentCache, not from the loaded data.
            technicalPanel.IsConfirmed = RunSegmentCache.AreElementsAuthorized();

            transaction.Rollback();
        }

        return technicalPanel;
    }

    /// <summary>
    /// The same rows as the technical panel, plus a per-judge GOE column, and possibly extra rows
    /// for GOEs entered beyond the recorded units.
    /// </summary>
    public IList<ServiceContracts.Publisher.ElementJudgeDetails.ElementJudgeDetail> CreateJudgesDetails(
        ExecutedProgram executedProgram)
    {
        return CreateTechnicalPanel(executedProgram, true);
    }

    /// <summary>
    /// Computes element values once through a calculator, then builds one row per index. Rows are
    /// matched to units and to calculated values by position, so both lists must follow the unit
    /// order.
    /// </summary>
    public IList<ServiceContracts.Publisher.ElementJudgeDetails.ElementJudgeDetail> CreateTechnicalPanel(
        ExecutedProgram executedProgram, bool getJudgesGoes = false)
    {
        var calculator = ExecutedProgramCalcFactory.Create(executedProgram);

        var executedProgramValues = calculator.GetExecutedProgramValue().Units;

        // The calculator is returned before the loop, and only the Units list read from it is used
        // afterwards.
        ExecutedProgramCalcFactory.Dispose(calculator);

        var units = new List<ServiceContracts.Publisher.ElementJudgeDetails.ElementJudgeDetail>();
        var numberOfUnits = executedProgram.Units.Count;

        // The row count grows to the longest judge GOE list. For example, 7 units and a judge with
        // 8 GOEs give 8 rows; the eighth has no unit and carries only its index, the judge GOEs,
        // the registration flags and the review status.
        if (getJudgesGoes)
        {
            foreach (var judgement in executedProgram.Judgements)
            {
                if (judgement.GradeOfExecution.Count > executedProgram.Units.Count)
                {
                    numberOfUnits = judgement.GradeOfExecution.Count;
                }
            }
        }

        for (var index = 0; index < numberOfUnits; index++)
        {
            // An index beyond either list yields null, so that row keeps the defaults of a new
            // ElementJudgeDetail.
            var unit = index >= 0 && index < executedProgram.Units.Count ? executedProgram.Units[index] : null;
            var unitValue = index >= 0 && index < executedProgramValues.Count ? executedProgramValues[index] : null;

            var unitDto = new ServiceContracts.Publisher.ElementJudgeDetails.ElementJudgeDetail();

            if (unit != null)
            {
                var segment = executedProgram.Result.ParentSegment;
                var category = segment.ParentCategory;
                // CreateElementDetail builds a new instance, replacing the blank one created
                // above.
                unitDto = CreateElementDetail(category, unit, unitValue?.UnitBaseValue);
                unitDto.Name = LongNameFinder.GetLongNameFrom(unit.ElementName, segment);
            }

            if (unitValue != null)
            {
                unitDto.Goe = unitValue.UnitAverageGoeValue;
                unitDto.ElementBonus = unitValue.UnitBonus;
                unitDto.ScoresOfPanel = unitValue.UnitTotalScore;
            }

            unitDto.ElementIndex = index;

            // BaseValueWithBonus is set only when a calculated value exists for this index.
            if (executedProgramValues.Count > index && unitValue != null)
            {
                unitDto.BaseValueWithBonus = unitValue.UnitBaseValueWithBonus;
            }

            if (getJudgesGoes)
            {
                var judgesDetails = CreateGoesForJudges(executedProgram, index);
                unitDto.JudgeDetailScores = judgesDetails;
            }

            // The registration map does not depend on the row index, so every row carries an
            // identical copy.
            unitDto.JudgeRegistered =
                CreateJudgesAreRegistered(executedProgram);
            // The review status is looked up in the cache by row index, including rows that have
            // no unit.
            unitDto.Review = RunSegmentCache.GetElementReviewStatus(index);

            units.Add(unitDto);
        }

        return units;
    }

    /// <summary>
    /// Emits a placeholder row for every judge position, filling in NOC and approval when an
    /// official is assigned to that position. A count below 1 is recomputed as the segment's
    /// NumberOfJudges plus one for the referee.
    /// </summary>
    private IList<JudgeScoreData> CreateDefaultJudgesScore(Segment segment, int numberOfJudgesWithReferee)
    {
        var scores = new List<JudgeScoreData>();

        if (numberOfJudgesWithReferee < 1)
        {
            numberOfJudgesWithReferee = segment.NumberOfJudges;
            // referee needs to be included
            numberOfJudgesWithReferee += 1;
        }

        for (var judgeNumber = 0; judgeNumber < numberOfJudgesWithReferee; judgeNumber++)
        {
            var score = GetDefaultJudgeScoreData(judgeNumber);
            scores.Add(score);

            var official = segment.GetJudge(judgeNumber);
            if (official != null)
            {
                score.JudgeNoc = official.GetNocCode();
                score.JudgeApproval = JudgesScoreDataCreator.GetApproval(official.JudgeId);
            }
        }

        // Index 0 is given the sort key n, which moves the referee to the end; with n = 4 the keys
        // are 4, 1, 2, 3, so the order becomes 1, 2, 3, Ref.
        return scores.OrderBy(data => data.JudgeIndex == 0 ? numberOfJudgesWithReferee : data.JudgeIndex).ToList();
    }

    /// <summary>
    /// Copies the unit's fields onto a new detail. A missing ExecutionTime, StartRecording or
    /// StopRecording becomes an empty string; otherwise the time is formatted as minutes:seconds,
    /// with hundredths added for the recording marks. BaseValue keeps its default when no
    /// calculated value is passed.
    /// </summary>
    private ServiceContracts.Publisher.ElementJudgeDetails.ElementJudgeDetail CreateElementDetail(Category category,
        Unit unit,
        decimal? baseValue)
    {
        var unitDetail = new ServiceContracts.Publisher.ElementJudgeDetails.ElementJudgeDetail
        {
            Abbreviation = unit.ElementName,
            IsSecondHalf = unit.IsSecondHalf,
            Time = unit.ExecutionTime != null ? $"{unit.ExecutionTime:mm\\:ss}" : string.Empty,
            Info = unit.Info,
            Info1 = unit.Info1,
            Info2 = UnitErrorInformation.GetUnitInfo2(unit.ElementName, unit.Info, category),
            FallIn = unit.FallIn,
            StartRecording = unit.StartRecording != null ? $"{unit.StartRecording:mm\\:ss\\.ff}" : string.Empty,
            StopRecording = unit.StopRecording != null ? $"{unit.StopRecording:mm\\:ss\\.ff}" : string.Empty
        };
        if (baseValue.HasValue)
        {
            unitDetail.BaseValue = baseValue.Value;
        }

        return unitDetail;
    }

    /// <summary>
    /// Builds one entry per judge index from 0 up to GetMaxNumberOfJudges, finding the judgement
    /// whose JudgeId equals that index. The entry is empty when no such judgement exists, when its
    /// GOE list is shorter than the element index, or when the GOE is null; otherwise it is the GOE
    /// cast to int and written as text.
    /// </summary>
    private static Dictionary<int, string> CreateGoesForJudges(ExecutedProgram executedProgram, int index)
    {
        var goes = new Dictionary<int, string>();

        var numberOfJudges = GetMaxNumberOfJudges(executedProgram);

        for (var judgeIndex = 0; judgeIndex < numberOfJudges; judgeIndex++)
        {
            var judgement =
                executedProgram.Judgements.FirstOrDefault(judgement1 => judgement1.JudgeId == judgeIndex);
            if (judgement != null)
            {
                if (judgement.GradeOfExecution.Count <= index)
                {
                    goes.Add(judgeIndex, string.Empty);
                }
                else
                {
                    var goe = judgement.GradeOfExecution[index];
                    // JudgeId equals judgeIndex here because of the FirstOrDefault predicate, so
                    // the keys stay 0 to n-1 without duplicates.
                    goes.Add(judgement.JudgeId, !goe.HasValue ? string.Empty : ((int)goe.Value).ToString());
                }
            }
            else
            {
                goes.Add(judgeIndex, string.Empty);
            }
        }

        return goes;
    }

    /// <summary>
    /// Maps each judge index, within the same bound as the GOE columns, to whether the segment has
    /// a judge assigned there.
    /// </summary>
    private static Dictionary<int, bool> CreateJudgesAreRegistered(ExecutedProgram executedProgram)
    {
        var judgesOnNoc = new Dictionary<int, bool>();

        var numberOfJudges = GetMaxNumberOfJudges(executedProgram);
        for (var judgeIndex = 0; judgeIndex < numberOfJudges; judgeIndex++)
        {
            var isAssigned = executedProgram.Result.ParentSegment.IsJudgeAssigned(judgeIndex);

            judgesOnNoc.Add(judgeIndex, isAssigned);
        }

        return judgesOnNoc;
    }

    /// <summary>
    /// Starts from the rows created for actual judgements, then adds a placeholder for each index 0
    /// to n-1 that has none. For example, with n = 10 and judgements for 1 to 7, placeholders are
    /// added for 0, 8 and 9 before the referee-last sort.
    /// </summary>
    private IList<JudgeScoreData> CreateJudgesScore(ExecutedProgram executedProgram, int numberOfJudgesWithReferee)
    {
        var scores = executedProgram.Judgements
            .Select(judgement => JudgesScoreDataCreator.CreateJudgeScoreDataFor(judgement)).ToList();

        for (var judgeNumber = 0; judgeNumber < numberOfJudgesWithReferee; judgeNumber++)
        {
            if (scores.FirstOrDefault(r => r.JudgeIndex.Equals(judgeNumber)) == null)
            {
                var score = GetDefaultJudgeScoreData(judgeNumber);
                scores.Add(score);
                var official = executedProgram.Result.ParentSegment.GetJudge(judgeNumber);
                if (official != null)
                {
                    score.JudgeNoc = official.GetNocCode();
                    score.JudgeApproval = JudgesScoreDataCreator.GetApproval(official.JudgeId);
                    // A judge locked for this start number shows Locked, overriding whatever
                    // GetApproval returned.
                    score.JudgeApproval =
                        official.IsJudgeLocked(executedProgram.Result.StartNumber, true)
                            ? Approval.Locked
                            : score.JudgeApproval;
                }
            }
        }

        return scores.OrderBy(data => data.JudgeIndex == 0 ? numberOfJudgesWithReferee : data.JudgeIndex).ToList();
    }

    /// <summary>
    /// Produces minority deductions in DeductionType key order, with values computed by the
    /// minority calculator. Count, FallsOut and FallsIn are filled only for the Falls entry and are
    /// zero for every other type. FallsIn is computed once for the whole program.
    /// </summary>
    private IEnumerable<Deduction> GetDeductions(CompetitorResult competitorResult, IDeduction deductionRule)
    {
        var executedProgram = competitorResult.ExecutedProgram;

        var orderedDeductions = executedProgram.Deductions.OrderBy(pair => pair.Key);

        var minorityDeductionCalc = MinorityDeductionCalcFactory.Create(executedProgram);
        var fallIn = minorityDeductionCalc.CalculateFallsInDeduction();

        // ToList materialises the query here, because each row calls the calculator, which is
        // disposed right after.
        var deductions = (from deduction in orderedDeductions
            let deductionValue = minorityDeductionCalc.CalculateDeduction(deduction.Value, deduction.Key)
            let count = minorityDeductionCalc.CalculateCount(deductionValue, deduction.Key)
            let fallOut = minorityDeductionCalc.CalculateFallsOutDeduction(deductionValue, deduction.Key)
            let isFall = deduction.Key == DeductionType.Falls
            select new Deduction
            {
                Value = deductionValue,
                Name = deductionRule.GetDeductionName(deduction.Key),
                DeductionIndex = (int)deduction.Key,
                Count = isFall ? count : 0,
                FallsOut = isFall ? fallOut : 0,
                FallsIn = isFall ? fallIn : 0,
                IsFall = isFall
            }).ToList();

        MinorityDeductionCalcFactory.Dispose(minorityDeductionCalc);

        return deductions;
    }

    /// <summary>
    /// The label is "Ref" for index 0 and the number itself for every other index. The NOC comes
    /// from the creator's not-available code, and approval starts at None.
    /// </summary>
    private JudgeScoreData GetDefaultJudgeScoreData(int judgeIndex)
    {
        return new JudgeScoreData
        {
            JudgeIndex = judgeIndex,
            JudgeLabel = judgeIndex == 0 ? "Ref" : judgeIndex.ToString(),
            JudgeNoc = JudgesScoreDataCreator.GetNotAvailableNocCode(),
            JudgeApproval = Approval.None
        };
    }

    /// <summary>
    /// Checks every MajorityDeductionType and counts the judges whose per-judge flag is true. For
    /// example, three true flags and two false flags give 3. A null per-judge result counts as
    /// zero, and only positive counts are kept.
    /// </summary>
    private Dictionary<MajorityDeductionType, int> GetIncompleteMajorityDeductions(
        CompetitorResult competitorResult)
    {
        var majorityDeductionCalculator = MajorityDeductionCalcFactory.Create(competitorResult.ExecutedProgram);
        var notCompletedJudgesPerMajorityDeduction = new Dictionary<MajorityDeductionType, int>();
        foreach (MajorityDeductionType majorityDeductionType in Enum.GetValues(typeof(MajorityDeductionType)))
        {
            var deductions = majorityDeductionCalculator.GetDeductionPerJudge(
                competitorResult.ExecutedProgram.Judgements,
                majorityDeductionType);
            var numberOfJudgesWithDeductions = deductions?.Count(t => t.Value) ?? 0;
            if (numberOfJudgesWithDeductions > 0)
            {
                notCompletedJudgesPerMajorityDeduction.Add(majorityDeductionType,
                    numberOfJudgesWithDeductions);
            }
        }

        MajorityDeductionCalcFactory.Dispose(majorityDeductionCalculator);

        return notCompletedJudgesPerMajorityDeduction;
    }

    /// <summary>
    /// The calculator is disposed before the Select is enumerated. Names are looked up only when
    /// the caller enumerates the sequence, so deductionRule must still be live at that point.
    /// </summary>
    private IEnumerable<Deduction> GetMajorityDeductions(CompetitorResult competitorResult, IDeduction deductionRule)
    {
        var calculator = MajorityDeductionCalcFactory.Create(competitorResult.ExecutedProgram);

        var majorityDeductions = calculator.GetDeductions();
        MajorityDeductionCalcFactory.Dispose(calculator);
        return majorityDeductions.Select(majorityDeduction => new Deduction
        {
            Value = majorityDeduction.Value,
            Name = deductionRule.GetMajorityDeductionName(majorityDeduction.Type),
            DeductionIndex = (int)majorityDeduction.Type,
            IsMajority = true,
            Count = majorityDeduction.NumberOfCalls
        });
    }

    /// <summary>
    /// Passes the segment's configured judge count to the program's own GetMaxNumberOfJudges. Both
    /// the GOE columns and the registration flags use this bound, so their keys line up.
    /// </summary>
    private static int GetMaxNumberOfJudges(ExecutedProgram executedProgram)
    {
        var numberOfJudges = executedProgram.Result.ParentSegment.NumberOfJudges;
        return executedProgram.GetMaxNumberOfJudges(numberOfJudges);
    }
}
