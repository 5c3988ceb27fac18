/*
 * Holds the single Code key of a BaseIntermediate and converts both ways with it, through the
 * copying constructor, ToTransport and the implicit operators.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class BaseIntermediateKeyFilter : ITransportTypeFilter<BaseIntermediate>
    {
        [Key, Bound(10)] public string Code { get; set; } = string.Empty;

        public BaseIntermediateKeyFilter()
        {
        }

        public BaseIntermediateKeyFilter(BaseIntermediate transport)
        {
            Code = transport.Code;
        }

        /// <summary>
        /// Only Code is set, so any other member of the new BaseIntermediate keeps its
        /// fresh-instance value and a round trip drops non-key data.
        /// </summary>
        public BaseIntermediate ToTransport() => new BaseIntermediate
        {
            Code = Code
        };

        public static implicit operator BaseIntermediate(BaseIntermediateKeyFilter filter) => filter.ToTransport();

        public static implicit operator BaseIntermediateKeyFilter(BaseIntermediate transport) =>
            new BaseIntermediateKeyFilter(transport);
    }
}
