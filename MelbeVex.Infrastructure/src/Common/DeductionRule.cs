/*
 * Contracts for segment deductions. The factory finds the deductions for a segment and takes them
 * back through Dispose. The deduction object lists the segment's rules and maps each DeductionType
 * to a factor and a name, and each MajorityDeductionType to a value and a name.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common
{
    public interface IDeductionFactory
    {
        void Dispose(IDeduction rule);
        IDeduction FindDeductionsFor(Segment segment);
    }

    public interface IDeduction
    {
        IList<SegmentDeductionRule> Deductions { get; }
        decimal GetDeductionFactor(DeductionType deductionType);
        string GetDeductionName(DeductionType deductionType);
        decimal GetMajorityDeductionValue(MajorityDeductionType majorityDeductionType);
        string GetMajorityDeductionName(MajorityDeductionType majorityDeductionType);
    }
}
