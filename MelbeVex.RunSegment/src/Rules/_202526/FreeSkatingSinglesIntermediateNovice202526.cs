/*
 * Singles intermediate novice free skating rules that reuse the previous season's class, including
 * its component table, and change only the warm-up, setting it to four minutes.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.RunSegment.Rules._202223;

namespace MelbeVex.RunSegment.Rules._202526
{
    [FreeSkating(CategoryType.Men | CategoryType.Ladies, CategoryLevel.IntermediateNovice)]
    public class FreeSkatingSinglesIntermediateNovice202526 : FreeSkatingSinglesIntermediateNovice202223
    {
        public FreeSkatingSinglesIntermediateNovice202526(Segment segment)
            : base(segment)
        {
        }

        public override TimeSpan? WarmupGroup => new TimeSpan(0, 4, 0);
    }
}
