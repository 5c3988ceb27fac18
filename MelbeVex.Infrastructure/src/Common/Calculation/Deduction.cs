/*
 * An immutable pairing of a deduction type with its score; the constructor fixes both values.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common.Calculation;

public class Deduction
{
    public DeductionType DeductionType { get; }
    public decimal DeductionScore { get; }

    public Deduction(DeductionType deductionType, decimal deductionScore)
    {
        DeductionType = deductionType;
        DeductionScore = deductionScore;
    }
}
