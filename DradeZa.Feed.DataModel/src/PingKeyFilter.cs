/*
 * Holds Ping's two key members, SourceId and MessageId, and converts in both directions. A ping
 * gives a filter with its keys; a filter gives a new ping with fresh time objects and only the
 * keys set. Implicit operators let either be used for the other.
 */
using Omg.Types;
using DradeZa.Feed.DataModel;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataModel
{
    public class PingKeyFilter : ITransportTypeFilter<Ping>
    {
        [Key]
        [Bound(128)]
        public string SourceId { get; set; } = string.Empty;
        
        [Key]
        [Bound(64)]
        public string MessageId { get; set; } = string.Empty;

        public PingKeyFilter() {}

        /// <summary>
        /// transport must not be null; both keys are read from it.
        /// </summary>
        public PingKeyFilter(Ping transport)
        {
            SourceId = transport.SourceId;
            MessageId = transport.MessageId;
        }

        /// <summary>
        /// The time values on the result are defaults, not those of the ping the keys may have come
        /// from.
        /// </summary>
        public Ping ToTransport()
        {
            var transport = new Ping();
            transport.SourceId = SourceId;
            transport.MessageId = MessageId;
            return transport;
        }

        public static implicit operator Ping (PingKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator PingKeyFilter(Ping transport)
        {
            return new PingKeyFilter(transport);
        }
    }
}
