/*
 * Wraps the RecordCategoryId key of a RecordCategory as a filter, copying it in through the
 * transport constructor and out through ToTransport, with implicit operators in both directions
 * calling those members.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class RecordCategoryKeyFilter : ITransportTypeFilter<RecordCategory>
    {
        [Omg.Types.Key]
        [Omg.Types.Bound (40)]
        public string RecordCategoryId { get; set; } = string.Empty;

        /// <summary>
        /// A filter made here keeps RecordCategoryId as an empty string, not null, until it is set.
        /// </summary>
        public RecordCategoryKeyFilter()
        {
        }

        public RecordCategoryKeyFilter(RecordCategory transport)
        {
            RecordCategoryId = transport.RecordCategoryId;
        }

        public RecordCategory ToTransport()
        {
            return new RecordCategory()
            {
                RecordCategoryId = RecordCategoryId
            };
        }

        public static implicit operator RecordCategory(RecordCategoryKeyFilter filter) => filter.ToTransport();
        public static implicit operator RecordCategoryKeyFilter(RecordCategory transport) => new RecordCategoryKeyFilter(transport);
    }
}
