/*
 * Builds the current-skater and start-list change messages, both as publisher contract types.
 */
using ServiceContracts.Publisher;

namespace MelbeVex.RunSegment.DtoConverter
{
    public interface IStartListMessageCreator
    {
        CurrentSkaterChanges CreateCurrentSkater();
        StartListChanges CreateStartList();
    }
}
