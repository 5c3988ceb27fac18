/*
 * Declares the single operation that builds a publisher Ranking message.
 */
using ServiceContracts.Publisher;

namespace MelbeVex.RunSegment.DtoConverter
{
    public interface ICategoryMessageCreator
    {
        Ranking CreateRanking();
    }
}
