/*
 * Represents a Record by its RecordId alone; ToTransport and the transport constructor copy that
 * one key, and the implicit operators delegate to them.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class RecordKeyFilter : ITransportTypeFilter<Record>
    {
        [Omg.Types.Key]
        [Omg.Types.Bound(60)]
        public string RecordId { get; set; } = string.Empty;

        public RecordKeyFilter()
        {
        }

        public RecordKeyFilter(Record transport)
        {
            RecordId = transport.RecordId;
        }

        public Record ToTransport()
        {
            return new Record()
            {
                RecordId = RecordId
            };
        }

        /// <summary>
        /// Converting a null filter throws NullReferenceException, since ToTransport is called on
        /// it.
        /// </summary>
        public static implicit operator Record(RecordKeyFilter filter) => filter.ToTransport();
        public static implicit operator RecordKeyFilter(Record transport) => new RecordKeyFilter(transport);
    }
}
