/*
 * Keys a BaseJudge by Position and Code, copying both from a transport into the filter and back
 * out into a new BaseJudge.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class BaseJudgeKeyFilter : ITransportTypeFilter<BaseJudge>
    {
        [Key, Bound(10)] public string Position { get; set; } = string.Empty;

        [Key, Bound(10)] public string Code { get; set; } = string.Empty;

        /// <summary>
        /// Leaves both keys as empty strings rather than null.
        /// </summary>
        public BaseJudgeKeyFilter()
        {
        }

        public BaseJudgeKeyFilter(BaseJudge transport)
        {
            Position = transport.Position;
            Code = transport.Code;
        }

        /// <summary>
        /// Members of BaseJudge other than the two keys are not carried over.
        /// </summary>
        public BaseJudge ToTransport() => new BaseJudge
        {
            Position = Position,
            Code = Code
        };

        public static implicit operator BaseJudge(BaseJudgeKeyFilter filter) => filter.ToTransport();

        public static implicit operator BaseJudgeKeyFilter(BaseJudge transport) =>
            new BaseJudgeKeyFilter(transport);
    }
}
