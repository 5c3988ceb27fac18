/*
 * Declares sending television and scoreboard commands, the same pair declared on IBusWrapper.
 */
using MelbeVex.SharedCommands;

namespace MelbeVex.TimingScoringFeed.Transport
{
    public interface ITransportCommands
    {
        void PublishTelevisionCommand(RemoteCommandFskTv Screen);

        void PublishScoreBoardCommand(RemoteCommandFskScb Screen);
    }
}
