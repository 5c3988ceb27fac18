/*
 * Does what the BaseIntermediate filter does, but for BaseIntermediateSpecifications: one Code key
 * is copied in from a transport by the constructor or the implicit conversion, and copied out to a
 * new transport by ToTransport.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class BaseIntermediateSpecificationsKeyFilter : ITransportTypeFilter<BaseIntermediateSpecifications>
    {
        [Key, Bound(10)] public string Code { get; set; } = string.Empty;

        public BaseIntermediateSpecificationsKeyFilter()
        {
        }

        public BaseIntermediateSpecificationsKeyFilter(BaseIntermediateSpecifications transport)
        {
            Code = transport.Code;
        }

        public BaseIntermediateSpecifications ToTransport() => new BaseIntermediateSpecifications
        {
            Code = Code
        };

        /// <summary>
        /// Converting a null filter throws, because the operator calls ToTransport on it.
        /// </summary>
        public static implicit operator BaseIntermediateSpecifications(BaseIntermediateSpecificationsKeyFilter filter) =>
            filter.ToTransport();

        public static implicit operator BaseIntermediateSpecificationsKeyFilter(
            BaseIntermediateSpecifications transport) =>
            new BaseIntermediateSpecificationsKeyFilter(transport);
    }
}
