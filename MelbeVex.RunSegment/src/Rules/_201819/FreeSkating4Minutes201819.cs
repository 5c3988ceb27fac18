/*
 * Senior men's free skating in the 2018/19 set. It keeps the shape of the 2017/18 senior men's
 * class but shortens the timings to a 4-minute performance and a 2-minute HalfTime, with the same
 * 6-minute warm-up.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201819
{
    [FreeSkating(CategoryType.Men, CategoryLevel.Senior)]
    public class FreeSkating4Minutes201819 : GeneralRule
    {
        public override TimeSpan? HalfTime => TimeSpan.FromMinutes(2);

        public override TimeSpan? Performance => TimeSpan.FromMinutes(4);

        public override TimeSpan? WarmupGroup => TimeSpan.FromMinutes(6);

        public FreeSkating4Minutes201819(Segment segment) : base(segment)
        {
        }
    }
}
