using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Key attributes for filtering instances of <see cref="BaseCup"/>.
    /// Use it as a template argument for <see cref="ScriDataSubscriber{TData}"/>
    /// and <see cref="ScriDataSubscriber{THistoricalData, TFilteredData}"/>
    /// to apply advanced filtering for incoming DDS messages.
    /// </summary>
    public class BaseCupKeyFilter : ITransportTypeFilter<BaseCup>
    {
        /// <summary>
        /// (Formerly M_UID) Identification of an individual not a team. In case of a team event this should be equal to the container ID.
        /// </summary>
        [Omg.Types.Key]
        [Omg.Types.Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        /// <summary>
        /// Parameterless constructor leaves ParticipantId as the empty string, so a new filter
        /// never holds null for the key.
        /// </summary>
        public BaseCupKeyFilter()
        {
        }

        /// <summary>
        /// Copies only the key field from a full message, so two messages with the same
        /// ParticipantId give equal filters.
        /// </summary>
        public BaseCupKeyFilter(BaseCup transport)
        {
            ParticipantId = transport.ParticipantId;
        }

        /// <summary>
        /// Builds a message whose only set field is the key, every other field keeps the BaseCup
        /// defaults.
        /// </summary>
        public BaseCup ToTransport()
        {
            var result = new BaseCup();
            result.ParticipantId = ParticipantId;
            return result;
        }

        /// <summary>
        /// A null filter throws here, since the conversion calls ToTransport on it.
        /// </summary>
        public static implicit operator BaseCup(BaseCupKeyFilter filter) => filter.ToTransport();
        public static implicit operator BaseCupKeyFilter(BaseCup transport) => new BaseCupKeyFilter(transport);

    }
}
