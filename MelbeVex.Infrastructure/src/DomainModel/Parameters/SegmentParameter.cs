/*
 * Per-segment scoring parameters: component, segment, sequence and repetition factors, a highlight
 * credit, the judge count, additional time, priority and a variety bonus flag, plus the segment's
 * deduction and skating component lists.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Parameters;

public class SegmentParameter : DomainObject<int>
{
    #region AdditionalTime
    public virtual AdditionalTime AdditionalTime { get; set; }
    #endregion

    #region CreditForHighlight
    public virtual decimal CreditForHighlight { get; set; }
    #endregion

    #region GeneralComponentFactor
    public virtual decimal GeneralComponentFactor { get; set; }
    #endregion

    #region GeneralSegmentFactor
    public virtual decimal GeneralSegmentFactor { get; set; }
    #endregion

    #region Priority
    public virtual Priority Priority { get; set; }
    #endregion

    #region NumberOfJudges
    public virtual int NumberOfJudges { get; set; }
    #endregion

    #region RepetitionFactor
    public virtual decimal RepetitionFactor { get; set; }
    #endregion

    #region Segment
    /// <summary>
    /// Reference to the segment these values apply to; no constructor sets it, so it is null until
    /// assigned.
    /// </summary>
    public virtual Segment Segment { get; set; }
    #endregion

    #region SegmentDeductions
    /// <summary>
    /// Both lists start empty, so a new parameter set can be filled with Add without a null check;
    /// assigning null through the setter removes that guarantee.
    /// </summary>
    public virtual IList<SegmentDeduction> SegmentDeductions { get; set; } = new List<SegmentDeduction>();
    #endregion

    public virtual IList<SegmentSkatingComponent> SegmentSkatingComponents { get; set; } = new List<SegmentSkatingComponent>();

    #region SequenceFactor
    public virtual decimal SequenceFactor { get; set; }
    #endregion

    #region VarietyBonus
    public virtual bool VarietyBonus { get; set; }
    #endregion
}
