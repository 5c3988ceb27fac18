/*
 * Solo ice dance short program rules for senior and junior, joined by OR in one attribute. They
 * set a performance of 2 minutes 50 seconds, a five-minute warm-up and no half time, and inherit
 * the component rules from GeneralRule.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._202425;

[ShortProgram(CategoryType.SoloIceDance, CategoryLevel.Senior | CategoryLevel.Junior)]
public class ShortProgramSoloIceDance202425 : GeneralRule
{
    public ShortProgramSoloIceDance202425(Segment segment)
        : base(segment)
    {
    }

    public override decimal CreditForHighlight => 1.0m;

    public override TimeSpan? HalfTime => TimeSpan.Zero;

    public override TimeSpan? Performance => new(0, 2, 50);

    public override TimeSpan? WarmupGroup => new(0, 5, 0);
}
