/*
 * Junior and mixed-age synchronized free skating rule. It inherits from the advanced novice class
 * and overrides only the performance, raising it to 3.5 minutes.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201819.SynchronizedSkating
{
    [FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.Junior | CategoryLevel.MixedAge)]
    public class FreeSkatingSynchronizedSkatingJunior201819 : FreeSkatingSynchronizedSkatingAdvancedNovice201819
    {
        public override TimeSpan? Performance => TimeSpan.FromMinutes(3.5);

        public FreeSkatingSynchronizedSkatingJunior201819(Segment segment) : base(segment)
        {
        }
    }
}
