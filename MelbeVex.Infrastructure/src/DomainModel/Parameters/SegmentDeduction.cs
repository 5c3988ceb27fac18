/*
 * Stored deduction entry of a segment's parameters, listed in SegmentParameter.SegmentDeductions.
 * It has the fields SegmentDeductionRule also has (Factor, IsMajorityDeduction, MapIndex, Name,
 * Responsible, Type and Value), plus a ShortName.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.DomainModel.Parameters;

public class SegmentDeduction : DomainObject<int>
{
    #region Factor
    public virtual decimal Factor { get; set; }
    #endregion

    #region IsMajorityDeduction
    public virtual bool IsMajorityDeduction { get; set; }
    #endregion

    #region MapIndex
    public virtual int MapIndex { get; set; }
    #endregion

    #region Name
    public virtual string Name { get; set; }
    #endregion

    #region Responsible
    public virtual Responsible Responsible { get; set; }
    #endregion

    #region ShortName
    public virtual string ShortName { get; set; }
    #endregion

    #region Type
    public virtual int Type { get; set; }
    #endregion

    #region Value
    /// <summary>
    /// Stored as text, so any amount in it must be parsed before use.
    /// </summary>
    public virtual string Value { get; set; }
    #endregion
}
