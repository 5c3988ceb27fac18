/*
 * Five skating components numbered from 0, each value one less than the number in the member's
 * name.
 */
namespace MelbeVex.Infrastructure.DomainModel.Performance;

public enum SkatingComponent
{
    SkatingComponent1 = 0,
    SkatingComponent2 = 1,
    SkatingComponent3 = 2,
    SkatingComponent4 = 3,
    SkatingComponent5 = 4,
}
