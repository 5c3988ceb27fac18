/*
 * Resolves the scoring name shown for an element, with an optional withoutName flag.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.ScoringInterface.Helpers
{
    public interface IScoringNameFinder
    {
        string GetNameFrom(Element element, bool withoutName = false);
    }
}
