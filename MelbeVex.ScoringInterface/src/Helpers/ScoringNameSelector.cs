/*
 * Returns the first non-empty scoring name that its generators produce for an abbreviation, using
 * the element group fixed at construction. The parameterless constructor uses ElementGroup.None.
 * Generators are tried in array order. If every generator returns null or empty, or the array is
 * empty, the fallback text is returned.
 */
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.ScoringInterface.Helpers
{
    public class ScoringNameSelector : IScoringNameSelector
    {
        public ScoringNameSelector()
        {
            _elementGroup = ElementGroup.None;
        }

        public ScoringNameSelector(ElementGroup elementGroup)
        {
            _elementGroup = elementGroup;
        }

        public IScoringNameGenerator[] ScoringNameCreatorList { get; set; }

        public string GetScoringName(string abbreviation, bool withoutName = false)
        {
            foreach (var nameCreator in ScoringNameCreatorList)
            {
                var name = nameCreator.CreateScoringName(abbreviation, _elementGroup, withoutName);
                if (!string.IsNullOrEmpty(name))
                {
                    return name;
                }
            }
            return "No name available";
        }

        private readonly ElementGroup _elementGroup;
    }
}
