/*
 * Carries only the integer Id key of a BaseSource, copying it in from a transport and back out
 * through ToTransport or the implicit conversions.
 */
namespace DradeZa.Feed.ServiceContract
{
    using Omg.Types;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class BaseSourceKeyFilter : ITransportTypeFilter<BaseSource>
    {
        [Key]
        public int Id { get; set; }

        public BaseSourceKeyFilter()
        {
        }

        public BaseSourceKeyFilter(BaseSource transport)
        {
            this.Id = transport.Id;
        }

        public BaseSource ToTransport()
        {
            // Each call returns a new BaseSource with just Id set, and its other members keep the
            // new instance's defaults.
            var transport = new BaseSource();
            transport.Id = this.Id;
            return transport;
        }

        public static implicit operator BaseSource(BaseSourceKeyFilter filter) => filter.ToTransport();
        public static implicit operator BaseSourceKeyFilter(BaseSource transport) => new BaseSourceKeyFilter(transport);
    }
}
