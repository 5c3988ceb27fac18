/*
 * Supplies the component factor that applies to a given segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common
{
    public interface IComponentFactor
    {
        decimal GetComponentFactor(Segment segment);
    }
}
