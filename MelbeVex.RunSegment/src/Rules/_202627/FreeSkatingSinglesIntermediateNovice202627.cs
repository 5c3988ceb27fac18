/*
 * Singles intermediate novice free skating rules that keep everything from the class they extend,
 * including its four-minute warm-up, and set the performance to two and a half minutes.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.RunSegment.Rules._202526;

namespace MelbeVex.RunSegment.Rules._202627
{
    [FreeSkating(CategoryType.Men | CategoryType.Ladies, CategoryLevel.IntermediateNovice)]
    public class FreeSkatingSinglesIntermediateNovice202627 : FreeSkatingSinglesIntermediateNovice202526
    {
        public FreeSkatingSinglesIntermediateNovice202627(Segment segment)
            : base(segment)
        {
        }

        public override TimeSpan? Performance => new TimeSpan(0, 2, 30);
    }
}
