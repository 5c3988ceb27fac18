/*
 * Junior free skating for men and ladies in 2018/19, with both categories combined by a bitwise OR
 * in one attribute. It sets a 3.5-minute performance, a 1.75-minute HalfTime (1 min 45 s) and a
 * 6-minute warm-up.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201819
{
    [FreeSkating(CategoryType.Men | CategoryType.Ladies, CategoryLevel.Junior)]
    public class FreeSkating35Minutes201819 : GeneralRule
    {
        public override TimeSpan? HalfTime => TimeSpan.FromMinutes(1.75);

        public override TimeSpan? Performance => TimeSpan.FromMinutes(3.5);

        public override TimeSpan? WarmupGroup => TimeSpan.FromMinutes(6);

        public FreeSkating35Minutes201819(Segment segment) : base(segment)
        {
        }
    }
}
