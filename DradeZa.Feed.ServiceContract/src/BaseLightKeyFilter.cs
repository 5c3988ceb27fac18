/*
 * Wraps the Color key of a BaseLight so it can act as that transport's filter, and the implicit
 * operators let either type stand in for the other.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class BaseLightKeyFilter : ITransportTypeFilter<BaseLight>
    {
        [Key, Bound(20)] public string Color { get; set; } = string.Empty;

        public BaseLightKeyFilter()
        {
        }

        public BaseLightKeyFilter(BaseLight transport)
        {
            // Passing a null BaseLight, including through the implicit conversion, throws here.
            Color = transport.Color;
        }

        public BaseLight ToTransport() => new BaseLight
        {
            Color = Color
        };

        public static implicit operator BaseLight(BaseLightKeyFilter filter) => filter.ToTransport();

        public static implicit operator BaseLightKeyFilter(BaseLight transport) =>
            new BaseLightKeyFilter(transport);
    }
}
