/*
 * Key-only filter over Gender holding a single GenderId, convertible to and from Gender through
 * the constructor, ToTransport and two implicit operators.
 */
#pragma warning disable 1591

namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class GenderKeyFilter : ITransportTypeFilter<Gender>
    {
        [Omg.Types.KeyAttribute()]
        [Omg.Types.BoundAttribute(1)]
        public string GenderId { get; set; } = string.Empty;

        public GenderKeyFilter()
        {
        }

        public GenderKeyFilter(Gender transport)
        {
            this.GenderId = transport.GenderId;
        }

        public Gender ToTransport()
        {
            // The new Gender gets only GenderId; any other field stays at its constructed default.
            var transport = new Gender();

            transport.GenderId = this.GenderId;

            return transport;
        }

        public static implicit operator Gender(GenderKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator GenderKeyFilter(Gender transport)
        {
            return new GenderKeyFilter(transport);
        }
    }
}
