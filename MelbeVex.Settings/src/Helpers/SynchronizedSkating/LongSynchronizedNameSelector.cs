/*
 * Returns the first non-empty long name from the synchronized creators, tried in array order, and
 * falls back to DefaultNameCreator when none yields one; both properties must be set. Array order
 * decides which creator wins when several match.
 */
using MelbeVex.Infrastructure.BasicComponents;

namespace MelbeVex.Settings.Helpers.SynchronizedSkating;

public class LongSynchronizedNameSelector : ILongNameSelector
{
    public ILongNameCreator DefaultNameCreator { get; set; }
    public ILongSynchronizedNameCreator[] LongSynchronizedNameCreatorList { get; set; }

    public string GetLongName(string abbreviation)
    {
        foreach (var nameCreator in LongSynchronizedNameCreatorList)
        {
            var longName = nameCreator.CreateLongName(abbreviation);

            if (!string.IsNullOrEmpty(longName))
            {
                return longName;
            }
        }

        return DefaultNameCreator.CreateLongName(abbreviation);
    }
}
