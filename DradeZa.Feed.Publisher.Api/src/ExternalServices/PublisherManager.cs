using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.HealthState;
using DradeZa.Feed.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Feed.Services.Internal.IocBehavior;

namespace DradeZa.Feed.Publisher.Api.ExternalServices;

using System.Collections.Generic;
using System.Linq;

// Important Note:
// For all IOC injected members the counterpart interface is internal...that is cause the de-/serialization
// fails otherwise when publisher and subscriber live inside one application (e.g. vTime Publisher).
// This is a bug in the framework and it is currently not solved.
// => The only way to get this working is to read the objects immediately by deserializing data to a local instance of the needed implementations
//    and this migth cause a slightly performance shrink for the case, when publisher and subscriber
//    live inside one radiator.
// If the IOC injection would work, the performance of the hub instances,...could be shared...it was a bit faster!
// Currently no working alternative to avoid this disadvantage is available.
// UPDATE: the problem seems to backed by the use of the typed GetModel() extension. Instead use the more verbose ScannedTypes checks and .GetTypedModel
internal class PublisherManager : IInternalPublisherManager, IPublisherManager
{
        #region Members

        private readonly ITransportChannelManager _transportChannelManager;
        private readonly IAdditionalHandlerFactory _additionalHandlerFactory;

        #endregion Members

        #region ctor
        
        public PublisherManager(ITransportChannelManager transportChannelManager, IHealthStateHandler healthStateHandler,
            IAdditionalHandlerFactory additionalHandlerFactory)
        {
            Ensure.That(transportChannelManager, nameof(transportChannelManager)).IsNotNull();
            Ensure.That(healthStateHandler, nameof(healthStateHandler)).IsNotNull();
            Ensure.That(additionalHandlerFactory, nameof(additionalHandlerFactory)).IsNotNull();
            
            _transportChannelManager = transportChannelManager;
            _additionalHandlerFactory = additionalHandlerFactory;
            HealthStateHandler = healthStateHandler;
        }
        
        #endregion ctor

        #region IParticipantManager implementation

        public IList<TopicDto> GetAvailableTopics()
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            // Flattens the channel lists of every key in the topic group into one list with one
            // TopicDto per channel. An empty group gives an empty list.
            return _transportChannelManager.GetTransportChannels(TopicGroupName).Values.SelectMany(x => x)
                .Select(x => new TopicDto {TopicName = x.TopicName, QoS = x.QoS, LoadedType = x.TransportType})
                .ToList();
        }


        #endregion IParticipantManager implementation

        #region IInitializable implementation

        /// <summary>
        /// Order matters. The query handler receives the data, receive and remove handlers and must
        /// come after them. The bulk operation handler receives PublishHandler, which is derived
        /// from HubManager, so HubManager must be initialized first. The property-injected handlers
        /// must already be set, otherwise these calls fail with a NullReferenceException.
        /// </summary>
        public void Initialize(string topicGroupName, ParticipantType participantType)
        {
            TopicGroupName = topicGroupName;

            InternalReceiveHandler.Initialize(topicGroupName, participantType);
            InternalRemoveHandler.Initialize(topicGroupName);
            InternalDataHandler.Initialize(topicGroupName);
            // Passes the public DataHandler view, which is the same instance as
            // InternalDataHandler initialized above.
            InternalQueryHandler.Initialize(DataHandler, InternalReceiveHandler, InternalRemoveHandler, topicGroupName);
            HubManager.Initialize(topicGroupName);
            InternalBulkOperationHandler.Initialize(PublishHandler, topicGroupName);
            InternalStateInfoCleanHandler.Initialize(topicGroupName);

            // Set only after every handler is initialized. If one of them throws, the manager
            // stays uninitialized and GetAvailableTopics keeps failing its guard.
            Initialized = true;
        }

        #endregion IInitializable implementation

        #region internal properties to be created by the IOC container
        
        // interfaces are used because encapsulate is not necessary and we have no code duplication
        // (with protected interface implementations code in concrete class are needed --> duplications)
        
        [SimpleInjectProperty]
        public IConnectionHandler ConnectionHandler { get; set; }

        /// <summary>
        /// The public handler properties are views over the injected internal instances, so they
        /// are null until property injection has run.
        /// </summary>
        public IReceiveHandler ReceiveHandler => InternalReceiveHandler;
        
        [SimpleInjectProperty]
        internal IInternalReceiveHandler InternalReceiveHandler { get; set; }

        public IRemoveHandler RemoveHandler => InternalRemoveHandler;
        
        [SimpleInjectProperty]
        internal IInternalRemoveHandler InternalRemoveHandler { get; set; }

        public IDataHandler DataHandler => InternalDataHandler;
        
        [SimpleInjectProperty]
        internal IInternalDataHandler InternalDataHandler { get; set; }

        public IQueryHandler QueryHandler => InternalQueryHandler;
        
        [SimpleInjectProperty]
        public IInternalQueryHandler InternalQueryHandler { get; set; }

        /// <summary>
        /// Null when the injected hub manager does not also implement IPublishHandler. That null
        /// would then reach the bulk operation handler during Initialize.
        /// </summary>
        public IPublishHandler PublishHandler => HubManager as IPublishHandler;
        
        [SimpleInjectProperty]
        internal IInternalHubManager HubManager { get; set; }

        public IBulkOperationHandler BulkOperationHandler => InternalBulkOperationHandler;
        
        [SimpleInjectProperty]
        internal IInternalBulkOperationHandler InternalBulkOperationHandler { get; set; }

        [SimpleInjectProperty]
        public ITimeCodeHandler TimeCodeHandler { get; set; }
        
        [SimpleInjectProperty]
        public ITimeBaseHandler TimeBaseHandler { get; set; }

        // also encapsulated with interface --> we have only one implementation...but later we might change this
        [SimpleInjectProperty]
        public IFailoverHandler FailoverHandler { get; set; }

        [SimpleInjectProperty]
        public IRemoteCommandPublishHandler RemoteCommandPublishHandler { get; set; }

        [SimpleInjectProperty]
        public IInternalStateInfoCleanHandler InternalStateInfoCleanHandler { get; set; }
        
        /// <summary>
        /// Same instance as InternalStateInfoCleanHandler, exposed through the public interface.
        /// </summary>
        public IStateInfoCleanHandler StateInfoCleanHandler => InternalStateInfoCleanHandler;

        #endregion internal properties to be created by the IOC container

        public string TopicGroupName { get; private set; }
        
        public IHealthStateHandler HealthStateHandler { get; }

        public bool Initialized { get; private set; }

        public IParticipantConfig ParticipantConfig => _transportChannelManager.ParticipantConfig;

        /// <summary>
        /// Resolution is left entirely to the factory. This member neither requires Initialize nor
        /// checks the result for null.
        /// </summary>
        public TAdditionalHandler GetAdditionalHandler <TAdditionalHandler> ()
            where TAdditionalHandler : class, IAdditionalParticipantHandler
        {
            return _additionalHandlerFactory.Get<TAdditionalHandler>();
        }
}
