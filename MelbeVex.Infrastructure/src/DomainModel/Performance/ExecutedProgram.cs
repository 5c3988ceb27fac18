using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

/// <summary>
/// What a competitor did in one segment: times, elements (units), the judges' marks and the
/// deductions. It is stored as a component of its competitor result.
/// </summary>
public class ExecutedProgram
{
    #region Bonus
    public virtual decimal Bonus { get; set; }
    #endregion

    #region Deductions
    /// <summary>
    /// Minority deductions, one value per deduction type.
    /// </summary>
    public virtual IDictionary<DeductionType, decimal> Deductions { get; set; } = new Dictionary<DeductionType, decimal>();
    #endregion

    #region Duration
    public virtual TimeSpan Duration { get; set; }
    #endregion

    #region Judgements
    /// <summary>
    /// One judgement per judge; judge id 0 is the referee.
    /// </summary>
    public virtual ISet<Judgement> Judgements { get; set; } = new HashSet<Judgement>();
    #endregion

    #region Result
    public virtual CompetitorResult Result { get; set; }
    #endregion

    #region ScoringDone
    public virtual bool ScoringDone { get; set; }
    #endregion

    #region SkaterFinished
    public virtual DateTime? SkaterFinished { get; set; }
    #endregion

    #region SkaterOnIce
    public virtual DateTime? SkaterOnIce { get; set; }
    #endregion

    #region StartRecording
    public virtual DateTime? StartRecording { get; set; }
    #endregion

    #region StartTime
    public virtual DateTime? StartTime { get; set; }
    #endregion

    #region Units
    public virtual IList<Unit> Units { get; set; } = new List<Unit>();
    #endregion

    #region VarietyBonus
    public virtual decimal VarietyBonus { get; set; }
    #endregion

    #region WarmupTime
    public virtual TimeSpan WarmupTime { get; set; }
    #endregion

    /// <summary>
    /// Creates an empty judgement for this program's result and adds it to the judgements.
    /// </summary>
    public virtual Judgement AddJudgement()
    {
        var judgement = new Judgement { ParentResult = Result };
        Judgements.Add(judgement);
        return judgement;
    }

    /// <summary>
    /// Grades of execution of one unit, indexed by judge id (index 0 is the referee). With a
    /// judge id of 0 or more only that judge's grade is taken; -1 takes every judge. Judges not
    /// assigned to the segment and judges without a grade for the unit leave a null.
    /// </summary>
    public virtual IList<GradeOfExecution?> GetGradeOfExecutionsForUnit(int unitIndex, int judgeId)
    {
        var grades = new List<GradeOfExecution?>();

        foreach (var judgement in GetCountedJudgements(judgeId))
        {
            while (grades.Count <= judgement.JudgeId)
            {
                grades.Add(null);
            }

            var judgeGrades = judgement.GradeOfExecution;
            grades[judgement.JudgeId] = judgeGrades != null && unitIndex < judgeGrades.Count ? judgeGrades[unitIndex] : null;
        }

        return grades;
    }

    /// <summary>
    /// One entry per unit, in unit order, each with the grades of all judges indexed by judge id.
    /// </summary>
    public virtual IList<GradeOfExecutionUnit> GetGradeOfExecutionsOrderedByJudgeIdForUnits()
    {
        var list = new List<GradeOfExecutionUnit>();

        for (var index = 0; index < (Units?.Count ?? 0); index++)
        {
            list.Add(new GradeOfExecutionUnit(Units[index], GetGradeOfExecutionsForUnit(index, -1)));
        }

        return list;
    }

    /// <summary>
    /// The number of judge slots to show, referee included: the segment's judges plus the referee,
    /// or more when a judgement carries a higher judge id.
    /// </summary>
    public virtual int GetMaxNumberOfJudges(int numberOfJudges)
    {
        var slots = numberOfJudges + 1;

        if (Judgements != null && Judgements.Count > 0)
        {
            slots = Math.Max(slots, Judgements.Max(judgement => judgement.JudgeId) + 1);
        }

        return slots;
    }

    /// <summary>
    /// The officials that vote on majority deductions: the judges and the referee assigned to the
    /// segment.
    /// </summary>
    public virtual int GetNumberOfJudgesForMajorityDeductions() => Result.ParentSegment.GetNumberOfJudges(true);

    /// <summary>
    /// Component marks per component, each list indexed by judge id (index 0 is the referee); a
    /// judge without a mark is listed with a null value.
    /// </summary>
    public virtual IDictionary<SkatingComponent, SkatingComponentValues> GetSkatingComponentOrderedByJudgeId()
    {
        var values = new Dictionary<SkatingComponent, SkatingComponentValues>();
        var judgements = GetCountedJudgements(-1).ToList();
        var slots = judgements.Count > 0 ? judgements.Max(judgement => judgement.JudgeId) + 1 : 0;

        foreach (var component in GetSortedSkatingComponents())
        {
            var componentValues = new SkatingComponentValues();

            for (var judgeId = 0; judgeId < slots; judgeId++)
            {
                var judgement = judgements.FirstOrDefault(j => j.JudgeId == judgeId);
                decimal? value = judgement != null && judgement.SkatingComponents.TryGetValue(component, out var score) ? score : null;
                componentValues.SkatingValues.Add(new SkatingComponentValue(judgeId, value));
            }

            values.Add(component, componentValues);
        }

        return values;
    }

    /// <summary>
    /// The components marked by any judge, each once, in component order.
    /// </summary>
    public virtual IList<SkatingComponent> GetSortedSkatingComponents()
    {
        return (Judgements ?? Enumerable.Empty<Judgement>())
            .Where(judgement => judgement.SkatingComponents != null)
            .SelectMany(judgement => judgement.SkatingComponents.Keys)
            .Distinct()
            .OrderBy(component => component)
            .ToList();
    }

    private IEnumerable<Judgement> GetCountedJudgements(int judgeId)
    {
        return (Judgements ?? Enumerable.Empty<Judgement>())
            .Where(judgement => judgeId < 0 || judgement.JudgeId == judgeId)
            .Where(judgement => judgement.IsJudgeAssigned())
            .OrderBy(judgement => judgement.JudgeId);
    }
}
