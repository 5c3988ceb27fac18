/*
 * Holds Pong's three key members, SourceId, MessageId and TargetId, and converts in both
 * directions through constructors and implicit operators. Converting back to a Pong builds a new
 * default instance with only these keys set.
 */
using Omg.Types;
using DradeZa.Feed.DataModel;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataModel
{
    public class PongKeyFilter : ITransportTypeFilter<Pong>
    {
        [Key]
        [Bound(128)]
        public string SourceId { get; set; } = string.Empty;
        
        [Key]
        [Bound(64)]
        public string MessageId { get; set; } = string.Empty;
        
        [Key]
        [Bound(128)]
        public string TargetId { get; set; } = string.Empty;

        public PongKeyFilter() {}

        /// <summary>
        /// transport must not be null; all three keys are read from it.
        /// </summary>
        public PongKeyFilter(Pong transport)
        {
            SourceId = transport.SourceId;
            MessageId = transport.MessageId;
            TargetId = transport.TargetId;
        }

        /// <summary>
        /// PingSendTime and PingReceptionTime come out as zero and the time objects are fresh
        /// defaults. The result therefore equals an existing pong only if that pong holds the same
        /// defaults.
        /// </summary>
        public Pong ToTransport()
        {
            var transport = new Pong();
            transport.SourceId = SourceId;
            transport.MessageId = MessageId;
            transport.TargetId = TargetId;
            return transport;
        }

        public static implicit operator Pong (PongKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator PongKeyFilter(Pong transport)
        {
            return new PongKeyFilter(transport);
        }
    }
}
