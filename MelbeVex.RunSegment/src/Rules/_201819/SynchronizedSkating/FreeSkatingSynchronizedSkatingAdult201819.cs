/*
 * Adult synchronized skating free skating rule with no overrides of its own. Every timing, such as
 * the 1-minute introduction and 3-minute performance, comes from the advanced novice base class.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201819.SynchronizedSkating
{
    [FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.Adult)]
    public class FreeSkatingSynchronizedSkatingAdult201819 : FreeSkatingSynchronizedSkatingAdvancedNoviceBase201819
    {
        public FreeSkatingSynchronizedSkatingAdult201819(Segment segment) : base(segment)
        {
        }
    }
}
