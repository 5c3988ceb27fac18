using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Key attributes for filtering instances of <see cref="BaseDetailedResult"/>.
    /// Use it as a template argument for <see cref="ScriDataSubscriber{TData}"/>
    /// and <see cref="ScriDataSubscriber{THistoricalData, TFilteredData}"/>
    /// to apply advanced filtering for incoming DDS messages.
    /// </summary>
    public class BaseDetailedResultKeyFilter : ITransportTypeFilter<BaseDetailedResult>
    {
        /// <summary>
        /// (Formerly M_UID) Identification of an individual not a team. In case of a team event this should be equal to the container ID.
        /// </summary>
        [Omg.Types.Key]
        [Omg.Types.Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        /// <summary>
        /// Parameterless constructor keeps the key as the empty string, so a filter always starts
        /// with a non-null ParticipantId.
        /// </summary>
        public BaseDetailedResultKeyFilter()
        {
        }

        /// <summary>
        /// Keeps only ParticipantId from the full BaseDetailedResult; detail fields are not kept
        /// and cannot be restored by ToTransport.
        /// </summary>
        public BaseDetailedResultKeyFilter(BaseDetailedResult transport)
        {
            ParticipantId = transport.ParticipantId;
        }

        /// <summary>
        /// Round trip keeps just the key: converting a full message to a filter and back yields a
        /// BaseDetailedResult with only ParticipantId set.
        /// </summary>
        public BaseDetailedResult ToTransport()
        {
            var result = new BaseDetailedResult();
            result.ParticipantId = ParticipantId;
            return result;
        }

        public static implicit operator BaseDetailedResult(BaseDetailedResultKeyFilter filter) => filter.ToTransport();
        public static implicit operator BaseDetailedResultKeyFilter(BaseDetailedResult transport) => new BaseDetailedResultKeyFilter(transport);

    }
}
