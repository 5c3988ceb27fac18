/*
 * Looks up an element's scoring name through a selector made for that element's group, releasing
 * the selector right after use. ScoringNameSelectorFactory must be set before the first call. A
 * null element returns an empty string without touching the factory.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.ScoringInterface.Helpers
{
    public class ScoringNameFinder : IScoringNameFinder
    {
        public IScoringNameSelectorFactory ScoringNameSelectorFactory { get; set; }

        public string GetNameFrom(Element element, bool withoutName = false)
        {
            if (element is null)
            {
                return string.Empty;
            }
            var scoringNameSelector = ScoringNameSelectorFactory.Create(element.Group);
            var scoringName = scoringNameSelector.GetScoringName(element.Abbreviation, withoutName);
            ScoringNameSelectorFactory.Release(scoringNameSelector);
            return scoringName;
        }
    }
}
