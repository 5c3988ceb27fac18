/*
 * Holds a unit's base value, base value with bonus, GOE and score, with a reference back to its
 * Unit.
 */
namespace MelbeVex.Infrastructure.DomainModel.Performance;

public class UnitScoreLegacy : DomainObject<int>
{
    #region BaseValue
    public virtual decimal BaseValue { get; set; }
    #endregion
    #region BaseValueWithBonus
    public virtual decimal BaseValueWithBonus { get; set; }
    #endregion
    #region Goe
    public virtual decimal Goe { get; set; }
    #endregion
    #region Score
    public virtual decimal Score { get; set; }
    #endregion
    #region Unit
    public virtual Unit Unit { get; set; }
    #endregion
}
