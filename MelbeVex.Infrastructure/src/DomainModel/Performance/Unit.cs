/*
 * Stored scoring unit for one element: its name, deduction, fall count, flags for change, validity
 * and second half, recording times, and a link to its UnitScoreLegacy, whose Unit points back.
 */
using System;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

public class Unit : DomainObject<int>
{
    #region Deduction
    public virtual decimal Deduction { get; set; }
    #endregion

    #region ElementDeduction
    /// <summary>
    /// Defaults to true on creation, unlike the other flags, which start false.
    /// </summary>
    public virtual bool ElementDeduction { get; set; } = true;
    #endregion

    #region ElementName
    /// <summary>
    /// Text fields start as empty strings, so a new unit holds no null there until one is assigned.
    /// </summary>
    public virtual string ElementName { get; set; } = string.Empty;
    #endregion
    #region ExecutionTime
    /// <summary>
    /// Nullable, so an unset time stays null rather than zero.
    /// </summary>
    public virtual TimeSpan? ExecutionTime { get; set; }
    #endregion
    #region FallIn
    public virtual int FallIn { get; set; }
    #endregion
    #region HasChanged
    public virtual bool HasChanged { get; set; }
    #endregion
    #region HasChangedJudgeIceDance
    public virtual bool HasChangedJudgeIceDance { get; set; }
    #endregion
    #region Info
    public virtual string Info { get; set; } = string.Empty;
    #endregion
    #region Info1
    public virtual string Info1 { get; set; } = string.Empty;
    #endregion
    #region IsInvalid
    public virtual bool IsInvalid { get; set; }
    #endregion
    #region IsSecondHalf
    public virtual bool IsSecondHalf { get; set; }
    #endregion

    #region StartRecording
    public virtual TimeSpan? StartRecording { get; set; }
    #endregion
    #region StopRecording
    public virtual TimeSpan? StopRecording { get; set; }
    #endregion

    #region UnitScoreLegacy
    public virtual UnitScoreLegacy UnitScoreLegacy { get; set; }
    #endregion
}
