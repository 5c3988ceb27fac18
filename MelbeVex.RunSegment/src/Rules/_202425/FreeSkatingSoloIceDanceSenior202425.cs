/*
 * Solo ice dance senior free skating rules on GeneralRule: a three-and-a-half-minute performance,
 * a five-minute warm-up and no half time. The component table is inherited from GeneralRule.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._202425;

[FreeSkating(CategoryType.SoloIceDance, CategoryLevel.Senior)]
public class FreeSkatingSoloIceDanceSenior202425 : GeneralRule
{
    public FreeSkatingSoloIceDanceSenior202425(Segment segment)
        : base(segment)
    {
    }

    public override decimal CreditForHighlight => 1.0m;

    public override TimeSpan? HalfTime => TimeSpan.Zero;

    public override TimeSpan? Performance => new(0, 3, 30);

    public override TimeSpan? WarmupGroup => new(0, 5, 0);
}
