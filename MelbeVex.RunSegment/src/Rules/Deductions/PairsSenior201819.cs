/*
 * Builds the senior pairs deduction rules for both the short program and the free skating, because
 * the class carries both segment attributes. It lists eight rules, all with decimal 1, and one of
 * them is a majority rule.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions
{
    /// <summary>
    /// Two attributes tag one class for two segment kinds; removing either one leaves this class
    /// untagged for that segment.
    /// </summary>
    [ShortProgram(CategoryType.Pairs, CategoryLevel.Senior)]
    [FreeSkating(CategoryType.Pairs, CategoryLevel.Senior)]
    public class PairsSenior201819 : GeneralDeduction
    {
        /// <summary>
        /// Every deduction steps by 1.0. CostumePropViolation is the only rule decided by a panel majority.
        /// </summary>
        public PairsSenior201819(Segment segment)
        {
            // For shared types the integers differ from the ice dance sets: TimeVariationStart
            // takes 4 here against 7 there, and CostumeUnacceptable takes 3 against 2. When you
            // copy entries between rule sets, check the integer too.
            Deductions = new List<SegmentDeductionRule>()
            {
                new SegmentDeductionRule(segment, DeductionType.TimeVariationStart , 4, 1M),
                new SegmentDeductionRule(segment, DeductionType.CostumeUnacceptable , 3, 1M),
                new SegmentDeductionRule(segment, DeductionType.Falls , 1, 1M),
                new SegmentDeductionRule(segment, DeductionType.InvalideGarmentAdvancedNoviceAbove , 10, 1M),
                new SegmentDeductionRule(segment, DeductionType.LessRequired , 5, 1M),
                new SegmentDeductionRule(segment, DeductionType.TimeLimitLessThan5s, 6, 1M),
                new SegmentDeductionRule(segment, DeductionType.TimeLimitMoreThan10s, 9, 1M),
                new SegmentDeductionRule(segment, MajorityDeductionType.CostumePropViolation, 0, 1M, 1),
            };
        }
    }
}
