/*
 * Holds the two-part key of a BaseStat, ParticipantId plus AlternateKey, both marked as keys with
 * bounds of 40 and 20. The values round-trip through the transport constructor, ToTransport and
 * the implicit conversions.
 */
namespace DradeZa.Feed.ServiceContract
{
    using Omg.Types;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class BaseStatKeyFilter : ITransportTypeFilter<BaseStat>
    {
        [Key]
        [Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        [Key]
        [Bound(20)]
        public string AlternateKey { get; set; } = string.Empty;

        public BaseStatKeyFilter()
        {
        }

        public BaseStatKeyFilter(BaseStat transport)
        {
            this.ParticipantId = transport.ParticipantId;
            this.AlternateKey = transport.AlternateKey;
        }

        public BaseStat ToTransport()
        {
            var transport = new BaseStat();
            transport.ParticipantId = this.ParticipantId;
            transport.AlternateKey = this.AlternateKey;
            return transport;
        }

        public static implicit operator BaseStat(BaseStatKeyFilter filter) => filter.ToTransport();
        public static implicit operator BaseStatKeyFilter(BaseStat transport) => new BaseStatKeyFilter(transport);
    }
}
