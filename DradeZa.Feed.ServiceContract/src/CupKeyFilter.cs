/*
 * Keys a Cup by the pair TypeId and CupId, copying both from a Cup through the constructor or
 * implicit operator and back through ToTransport or the other operator.
 */
#pragma warning disable 1591

namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class CupKeyFilter : ITransportTypeFilter<Cup>
    {
        [Omg.Types.KeyAttribute()]
        public CupTypeIdKind TypeId { get; set; }

        [Omg.Types.KeyAttribute()]
        [Omg.Types.BoundAttribute(40)]
        public string CupId { get; set; } = string.Empty;

        public CupKeyFilter()
        {
        }

        public CupKeyFilter(Cup transport)
        {
            this.CupId = transport.CupId;
            this.TypeId = transport.TypeId;
        }

        public Cup ToTransport()
        {
            // Both key fields are copied, so a round trip from Cup to filter and back drops every
            // non-key field.
            var transport = new Cup();

            transport.CupId = this.CupId;
            transport.TypeId = this.TypeId;

            return transport;
        }

        public static implicit operator Cup(CupKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator CupKeyFilter(Cup transport)
        {
            return new CupKeyFilter(transport);
        }
    }
}
