/*
 * Solo ice dance junior free skating rules on GeneralRule that set timings only: a three-minute
 * performance, a five-minute warm-up and no half time. The component table is inherited from
 * GeneralRule.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._202425;

[FreeSkating(CategoryType.SoloIceDance, CategoryLevel.Junior)]
public class FreeSkatingSoloIceDanceJunior202425 : GeneralRule
{
    public FreeSkatingSoloIceDanceJunior202425(Segment segment)
        : base(segment)
    {
    }

    public override decimal CreditForHighlight => 1.0m;

    public override TimeSpan? HalfTime => TimeSpan.Zero;

    public override TimeSpan? Performance => new(0, 3, 0);

    public override TimeSpan? WarmupGroup => new(0, 5, 0);
}
