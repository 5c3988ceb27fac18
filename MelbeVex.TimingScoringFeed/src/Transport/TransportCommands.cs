/*
 * Forwards scoreboard and television remote commands unchanged to the BusWrapper inherited from
 * TransportRealTimeBase; no logic is added, so whatever the bus does with a command applies
 * directly.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.SharedCommands;
using MelbeVex.TimingScoringFeed.Transport.RealTime;

namespace MelbeVex.TimingScoringFeed.Transport
{
    /// <summary>
    /// Publish RealTime data using DDS.
    /// </summary>
    public class TransportCommands : TransportRealTimeBase, ITransportCommands
    {
        public void PublishScoreBoardCommand(RemoteCommandFskScb Screen)
        {
            BusWrapper.PublishScoreBoardCommand(Screen);
        }

        public void PublishTelevisionCommand(RemoteCommandFskTv Screen)
        {
            BusWrapper.PublishTelevisionCommand(Screen);
        }
    }
}
