/*
 * Grade of execution from minus five to plus five, stored as signed integers with BaseValue 0 in
 * the middle.
 */
namespace MelbeVex.Infrastructure.DomainModel.Performance;

public enum GradeOfExecution
{
    BaseValue = 0,
    OnePlus = 1,
    TwoPlus = 2,
    ThreePlus = 3,
    FourPlus = 4,
    FivePlus = 5,

    OneMinus = -1,
    TwoMinus = -2,
    ThreeMinus = -3,
    FourMinus = -4,
    FiveMinus = -5
}
