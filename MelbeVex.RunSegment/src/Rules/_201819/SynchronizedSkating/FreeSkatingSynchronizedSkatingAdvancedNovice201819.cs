/*
 * Advanced novice synchronized skating free skating rule that takes all values from its base class
 * unchanged. The junior class derives from this one rather than from the base.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201819.SynchronizedSkating
{
    [FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.AdvancedNovice)]
    public class FreeSkatingSynchronizedSkatingAdvancedNovice201819 : FreeSkatingSynchronizedSkatingAdvancedNoviceBase201819
    {
        public FreeSkatingSynchronizedSkatingAdvancedNovice201819(Segment segment) : base(segment)
        {
        }
    }
}
