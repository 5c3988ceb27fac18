using System.Collections.Generic;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

/// <summary>
/// The marks of one judge (judge id 0 is the referee) for one competitor result: a grade of
/// execution per unit, a score per skating component and the majority deductions called.
/// </summary>
public class Judgement : DomainObject<int>
{
    #region Deductions
    public virtual IList<MajorityDeductionType> Deductions { get; set; } = new List<MajorityDeductionType>();
    #endregion

    #region GradeOfExecution
    /// <summary>
    /// Indexed like the program's units; a unit without a grade holds null.
    /// </summary>
    public virtual IList<GradeOfExecution?> GradeOfExecution { get; set; } = new List<GradeOfExecution?>();
    #endregion

    #region JudgeId
    public virtual int JudgeId { get; set; }
    #endregion

    #region ParentResult
    public virtual CompetitorResult ParentResult { get; set; }
    #endregion

    #region SkatingComponents
    public virtual IDictionary<SkatingComponent, decimal> SkatingComponents { get; set; } = new Dictionary<SkatingComponent, decimal>();
    #endregion

    /// <summary>
    /// True when this judge (or referee) is on the panel of the result's segment.
    /// </summary>
    public virtual bool IsJudgeAssigned() => ParentResult.ParentSegment.IsJudgeAssigned(JudgeId);

    /// <summary>
    /// True when this judge is locked from the result's start number on.
    /// </summary>
    public virtual bool IsJudgeLocked() => ParentResult.ParentSegment.IsJudgeLocked(JudgeId, ParentResult.StartNumber);
}
