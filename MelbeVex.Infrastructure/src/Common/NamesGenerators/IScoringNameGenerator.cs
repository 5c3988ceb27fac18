/*
 * Builds a scoring name from an abbreviation; elementGroup defaults to None and withoutName to
 * false, so callers may pass only the abbreviation.
 */
using MelbeVex.Infrastructure.BasicComponents;

namespace MelbeVex.Infrastructure.Common.NamesGenerators;

public interface IScoringNameGenerator
{
    string CreateScoringName(string abbreviation, ElementGroup elementGroup = ElementGroup.None, bool withoutName = false);
}
