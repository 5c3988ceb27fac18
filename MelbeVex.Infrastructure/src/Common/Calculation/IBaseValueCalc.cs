/*
 * Contract for computing a named element's base value, excluding any bonus.
 */
namespace MelbeVex.Infrastructure.Common.Calculation
{
    public interface IBaseValueCalc
    {
        decimal CalculateBaseValueWithoutBonus(string elementName);
    }
}
