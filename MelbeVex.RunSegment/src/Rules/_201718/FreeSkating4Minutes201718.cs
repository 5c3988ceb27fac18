/*
 * Two FreeSkating attributes map senior ladies and junior men onto this one class. Both share a
 * 4-minute performance, a 2-minute HalfTime and a 6-minute group warm-up, with the remaining
 * behaviour inherited from GeneralRule.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201718
{
    [FreeSkating(CategoryType.Ladies, CategoryLevel.Senior)]
    [FreeSkating(CategoryType.Men, CategoryLevel.Junior)]
    public class FreeSkating4Minutes201718 : GeneralRule
    {
        public override TimeSpan? HalfTime => TimeSpan.FromMinutes(2.00);

        public override TimeSpan? Performance => TimeSpan.FromMinutes(4.00);

        public override TimeSpan? WarmupGroup => TimeSpan.FromMinutes(6.00);

        public FreeSkating4Minutes201718(Segment segment) : base(segment)
        {
        }
    }
}
