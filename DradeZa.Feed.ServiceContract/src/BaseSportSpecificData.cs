// ReSharper disable UnusedMember.Global

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Holds only the key fields of several transport types, one filter class per type, each
    /// implementing ITransportTypeFilter for that type. Each filter copies keys in from a transport
    /// through its constructor and builds a fresh transport holding just those keys through
    /// ToTransport. Implicit operators wrap these two calls, so either side converts to the other.
    /// Keys start as empty strings, so a filter made with the parameterless constructor carries
    /// empty keys until its setters run. A round trip from transport to filter and back keeps the
    /// key values, but every other transport member is left at the value a new transport gets.
    /// </summary>
    public class BaseActionKeyFilter : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<BaseAction>
    {
        /// <summary>
        /// The Omg.Types attributes mark this as the key with a bound of 36; the filter itself
        /// checks neither.
        /// </summary>
        [Omg.Types.Key, Omg.Types.Bound(36)]
        public string ActionId { get; set; } = string.Empty;

        public BaseActionKeyFilter()
        {}

        /// <summary>
        /// Copies only ActionId; a null transport throws NullReferenceException on the member
        /// access.
        /// </summary>
        public BaseActionKeyFilter(BaseAction transport)
        {
            ActionId = transport.ActionId;
        }

        /// <summary>
        /// Returns a new BaseAction on each call, so later changes to it do not alter this filter
        /// or earlier results.
        /// </summary>
        public BaseAction ToTransport()
        {
            var transport = new BaseAction {ActionId = ActionId};

            return transport;
        }

        /// <summary>
        /// Delegates to ToTransport, so a null filter throws NullReferenceException rather than
        /// converting to null.
        /// </summary>
        public static implicit operator BaseAction(BaseActionKeyFilter filter)
        {
            return filter.ToTransport();
        }

        /// <summary>
        /// Builds a new filter on every conversion; for example, a BaseAction with ActionId "a1"
        /// yields a filter whose ActionId is "a1" and which holds nothing else from the action.
        /// </summary>
        public static implicit operator BaseActionKeyFilter(BaseAction transport)
        {
            return new BaseActionKeyFilter(transport);
        }
    }

    public class BaseActorKeyFilter : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<BaseActor>
    {
        /// <summary>
        /// Both TeamId and ParticipantId carry the Key attribute, so the key of this filter is the
        /// pair of them.
        /// </summary>
        [Omg.Types.Key, Omg.Types.Bound(40)]
        public string TeamId { get; set; } = string.Empty;
        [Omg.Types.Key, Omg.Types.Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        public BaseActorKeyFilter()
        {}

        public BaseActorKeyFilter(BaseActor transport)
        {
            TeamId = transport.TeamId;
            ParticipantId = transport.ParticipantId;
        }

        public BaseActor ToTransport()
        {
            // Sets both key members together; the rest of the BaseActor keeps the values a new
            // BaseActor gets.
            var transport = new BaseActor {TeamId = TeamId, ParticipantId = ParticipantId};

            return transport;
        }

        public static implicit operator BaseActor(BaseActorKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator BaseActorKeyFilter(BaseActor transport)
        {
            return new BaseActorKeyFilter(transport);
        }
    }

    public class BaseCodeDescriptionKeyFilter : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<BaseCodeDescription>
    {
        /// <summary>
        /// Bound of 20 here and in BaseCodeValueKeyFilter, against 36 and 40 for the other key
        /// strings.
        /// </summary>
        [Omg.Types.Key, Omg.Types.Bound(20)]
        public string Code { get; set; } = string.Empty;

        public BaseCodeDescriptionKeyFilter()
        {}

        public BaseCodeDescriptionKeyFilter(BaseCodeDescription transport)
        {
            Code = transport.Code;
        }

        public BaseCodeDescription ToTransport()
        {
            var transport = new BaseCodeDescription {Code = Code};

            return transport;
        }

        public static implicit operator BaseCodeDescription(BaseCodeDescriptionKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator BaseCodeDescriptionKeyFilter(BaseCodeDescription transport)
        {
            return new BaseCodeDescriptionKeyFilter(transport);
        }
    }

    public class BaseCodeValueKeyFilter : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<BaseCodeValue>
    {
        /// <summary>
        /// Same Code key and bound as BaseCodeDescriptionKeyFilter, but this filter converts only
        /// to and from BaseCodeValue.
        /// </summary>
        [Omg.Types.Key, Omg.Types.Bound(20)]
        public string Code { get; set; } = string.Empty;

        public BaseCodeValueKeyFilter()
        {}

        public BaseCodeValueKeyFilter(BaseCodeValue transport)
        {
            Code = transport.Code;
        }

        public BaseCodeValue ToTransport()
        {
            var transport = new BaseCodeValue {Code = Code};

            return transport;
        }

        public static implicit operator BaseCodeValue(BaseCodeValueKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator BaseCodeValueKeyFilter(BaseCodeValue transport)
        {
            return new BaseCodeValueKeyFilter(transport);
        }
    }

    public class BaseCompetitorPerformanceKeyFilter : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<BaseCompetitorPerformance>
    {
        /// <summary>
        /// Keyed on ParticipantId alone, unlike BaseActorKeyFilter, which also needs TeamId.
        /// </summary>
        [Omg.Types.Key, Omg.Types.Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        public BaseCompetitorPerformanceKeyFilter()
        {}

        public BaseCompetitorPerformanceKeyFilter(BaseCompetitorPerformance transport)
        {
            ParticipantId = transport.ParticipantId;
        }

        public BaseCompetitorPerformance ToTransport()
        {
            var transport = new BaseCompetitorPerformance {ParticipantId = ParticipantId};

            return transport;
        }

        public static implicit operator BaseCompetitorPerformance(BaseCompetitorPerformanceKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator BaseCompetitorPerformanceKeyFilter(BaseCompetitorPerformance transport)
        {
            return new BaseCompetitorPerformanceKeyFilter(transport);
        }
    }

    public class BaseCompleteResultKeyFilter : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<BaseCompleteResult>
    {
        /// <summary>
        /// Same key shape as BaseCompetitorPerformanceKeyFilter, applied to BaseCompleteResult.
        /// </summary>
        [Omg.Types.Key, Omg.Types.Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        public BaseCompleteResultKeyFilter()
        {}

        public BaseCompleteResultKeyFilter(BaseCompleteResult transport)
        {
            ParticipantId = transport.ParticipantId;
        }

        public BaseCompleteResult ToTransport()
        {
            var transport = new BaseCompleteResult {ParticipantId = ParticipantId};

            return transport;
        }

        public static implicit operator BaseCompleteResult(BaseCompleteResultKeyFilter filter)
        {
            return filter.ToTransport();
        }

        /// <summary>
        /// Like the other operators, a null transport throws NullReferenceException in the
        /// constructor instead of giving a null filter.
        /// </summary>
        public static implicit operator BaseCompleteResultKeyFilter(BaseCompleteResult transport)
        {
            return new BaseCompleteResultKeyFilter(transport);
        }
    }
}
