/*
 * Senior synchronized free skating rule. It extends the junior class to set a 4-minute
 * performance, with the other values coming through the junior, advanced novice and base classes.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201819.SynchronizedSkating
{
    [FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.Senior)]
    public class FreeSkatingSynchronizedSkatingSenior201819 : FreeSkatingSynchronizedSkatingJunior201819
    {
        public override TimeSpan? Performance => TimeSpan.FromMinutes(4);

        public FreeSkatingSynchronizedSkatingSenior201819(Segment segment) : base(segment)
        {
        }
    }
}
