/*
 * Senior men's free skating timing in the 2017/18 rule set: a 4.5-minute performance, a HalfTime
 * of 2.25 minutes (2 min 15 s, exactly half) and a 6-minute group warm-up; everything else comes
 * from GeneralRule.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201718
{
    [FreeSkating(CategoryType.Men, CategoryLevel.Senior)]
    public class FreeSkating45Minutes201718 : GeneralRule
    {
        public override TimeSpan? HalfTime => TimeSpan.FromMinutes(2.250);

        public override TimeSpan? Performance => TimeSpan.FromMinutes(4.500);

        public override TimeSpan? WarmupGroup => TimeSpan.FromMinutes(6.000);

        public FreeSkating45Minutes201718(Segment segment) : base(segment)
        {
        }
    }
}
