/*
 * Editable form of a reliable reader's protocol settings: heartbeat response delays and
 * suppression, NACK period, receive window, round-trip time and application-acknowledgment values.
 * The public constructor reads all nine values from an existing RtpsReliableReaderProtocol, and
 * Build passes the builder to that type's constructor to make a new one.
 */
using Omg.Dds.Core;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class RtpsReliableReaderProtocolBuilder
    {
        public RtpsReliableReaderProtocolBuilder(RtpsReliableReaderProtocol data)
        {
            this.MinHeartbeatResponseDelay = data.MinHeartbeatResponseDelay ;
            this.MaxHeartbeatResponseDelay = data.MaxHeartbeatResponseDelay ;
            this.HeartbeatSuppressionDuration = data.HeartbeatSuppressionDuration ;
            this.NackPeriod = data.NackPeriod ;
            this.ReceiveWindowSize = data.ReceiveWindowSize ;
            this.RoundTripTime = data.RoundTripTime ;
            this.AppAckPeriod = data.AppAckPeriod ;
            this.MinAppAckResponseKeepDuration = data.MinAppAckResponseKeepDuration ;
            this.SamplesPerAppAck = data.SamplesPerAppAck;
        }

        /// <summary>
        /// Leaves the seven Duration properties at their type's default value and both integer
        /// counts at zero.
        /// </summary>
        internal RtpsReliableReaderProtocolBuilder()
        {
        }

        public Duration MinHeartbeatResponseDelay { get; set; }

        public Duration MaxHeartbeatResponseDelay { get; set; }

        public Duration HeartbeatSuppressionDuration { get; set; }

        public Duration NackPeriod { get; set; }

        public int ReceiveWindowSize { get; set; }

        public Duration RoundTripTime { get; set; }

        public Duration AppAckPeriod { get; set; }

        public Duration MinAppAckResponseKeepDuration { get; set; }

        public int SamplesPerAppAck { get; set; }
        public RtpsReliableReaderProtocol Build()
        {
            return new RtpsReliableReaderProtocol(this) ;
        }
    }
}
