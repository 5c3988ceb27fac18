/*
 * Picks a scoring name for an element abbreviation, honouring the withoutName flag.
 */
namespace MelbeVex.ScoringInterface.Helpers
{
    public interface IScoringNameSelector
    {
        string GetScoringName(string abbreviation, bool withoutName = false);
    }
}
