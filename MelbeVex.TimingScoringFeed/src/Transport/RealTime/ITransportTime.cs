/*
 * Declares publishing clock information for a participant in a unit, with both given as string
 * ids.
 */
using MelbeVex.Infrastructure.Event.Clock;

namespace MelbeVex.TimingScoringFeed.Transport.RealTime
{
    public interface ITransportTime
    {
        void PublishTime(string unitId, string participantId, ClockInformation clockInformation);
    }
}
