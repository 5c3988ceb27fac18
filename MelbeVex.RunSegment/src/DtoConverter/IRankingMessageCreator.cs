/*
 * Sends a ranking message; the flag chooses whether the announcer is refreshed too.
 */
namespace MelbeVex.RunSegment.DtoConverter
{
    public interface IRankingMessageCreator
    {
        void SendRanking(bool refreshAnnouncer);
    }
}
