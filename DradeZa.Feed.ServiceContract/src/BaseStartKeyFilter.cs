/*
 * Carries only the integer Order key of a BaseStart, copying it in from a transport and back out
 * through ToTransport or the implicit conversions.
 */
namespace DradeZa.Feed.ServiceContract
{
    using Omg.Types;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class BaseStartKeyFilter : ITransportTypeFilter<BaseStart>
    {
        [Key]
        public int Order { get; set; }

        public BaseStartKeyFilter()
        {
        }

        public BaseStartKeyFilter(BaseStart transport)
        {
            this.Order = transport.Order;
        }

        public BaseStart ToTransport()
        {
            var transport = new BaseStart();
            transport.Order = this.Order;
            return transport;
        }

        /// <summary>
        /// Converting a null filter throws NullReferenceException because ToTransport is called on
        /// it, and the reverse conversion throws on a null transport because the constructor reads
        /// its Order.
        /// </summary>
        public static implicit operator BaseStart(BaseStartKeyFilter filter) => filter.ToTransport();
        public static implicit operator BaseStartKeyFilter(BaseStart transport) => new BaseStartKeyFilter(transport);
    }
}
