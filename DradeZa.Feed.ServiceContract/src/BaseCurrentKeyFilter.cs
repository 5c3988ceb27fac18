using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Key attributes for filtering instances of <see cref="BaseCurrent"/>.
    /// Use it as a template argument for <see cref="ScriDataSubscriber{TData}"/>
    /// and <see cref="ScriDataSubscriber{THistoricalData, TFilteredData}"/>
    /// to apply advanced filtering for incoming DDS messages.
    /// </summary>
    public class BaseCurrentKeyFilter : ITransportTypeFilter<BaseCurrent>
    {
        /// <summary>
        /// (Formerly M_UID) Identification of an individual not a team. In case of a team event this should be equal to the container ID.
        /// </summary>
        [Omg.Types.Key]
        [Omg.Types.Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        /// <summary>
        /// Parameterless constructor keeps ParticipantId as the empty string rather than null.
        /// </summary>
        public BaseCurrentKeyFilter()
        {
        }

        /// <summary>
        /// Takes only the key from the full message; all other BaseCurrent fields are dropped.
        /// </summary>
        public BaseCurrentKeyFilter(BaseCurrent transport)
        {
            ParticipantId = transport.ParticipantId;
        }

        /// <summary>
        /// The returned message carries ParticipantId and nothing else, so it serves as a key
        /// template, not as data.
        /// </summary>
        public BaseCurrent ToTransport()
        {
            var result = new BaseCurrent();
            result.ParticipantId = ParticipantId;
            return result;
        }

        public static implicit operator BaseCurrent(BaseCurrentKeyFilter filter) => filter.ToTransport();
        /// <summary>
        /// Passing a null BaseCurrent throws inside the constructor when it reads ParticipantId.
        /// </summary>
        public static implicit operator BaseCurrentKeyFilter(BaseCurrent transport) => new BaseCurrentKeyFilter(transport);

    }
}
