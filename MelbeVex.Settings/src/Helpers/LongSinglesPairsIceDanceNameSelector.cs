/*
 * Picks a long name by asking each creator in LongSinglesPairsIceDanceNameCreatorList, in array
 * order, and returning the first non-empty answer. Every creator receives the element group given
 * to the constructor, or None. If all return empty, DefaultNameCreator decides with
 * ElementGroup.None. Both properties must be set before GetLongName is called.
 */
using MelbeVex.Infrastructure.BasicComponents;

namespace MelbeVex.Settings.Helpers
{
    public class LongSinglesPairsIceDanceNameSelector : ILongNameSelector
    {
        public ILongNameCreator DefaultNameCreator { get; set; }
        public ILongSinglesPairsIceDanceNameCreator[] LongSinglesPairsIceDanceNameCreatorList { get; set; }
        private readonly ElementGroup _elementGroup;

        public LongSinglesPairsIceDanceNameSelector()
        {
            _elementGroup = ElementGroup.None;
        }

        public LongSinglesPairsIceDanceNameSelector(ElementGroup elementGroup)
        {
            _elementGroup = elementGroup;
        }
        public string GetLongName(string abbreviation)
        {
            // Order matters: the first creator that returns any text wins, even when a later one
            // would also match.
            foreach (var creator in LongSinglesPairsIceDanceNameCreatorList)
            {
                var longName = creator.CreateLongName(abbreviation, _elementGroup);
                if (!string.IsNullOrEmpty(longName))
                {
                    return longName;
                }
            }

            return DefaultNameCreator.CreateLongName(abbreviation, ElementGroup.None);
        }
    }
}
