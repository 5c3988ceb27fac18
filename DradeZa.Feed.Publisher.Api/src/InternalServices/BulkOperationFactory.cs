/*
 * Builds bulk-operation objects on demand. Each Create call constructs a fresh
 * PublisherBulkOperationCache from a logging handler, a coherent-set handler and a transport
 * channel manager, all pulled from the shared container.
 */
using DradeZa.Feed.Publisher.Api.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;

namespace DradeZa.Feed.Publisher.Api.InternalServices
{
    using SimpleInjector;

    using DradeZa.Feed.Infrastructure.Interfaces;
    using DradeZa.Calvilia.Base.Logging.Interface;

    internal class BulkOperationFactory : IBulkOperationFactory
    {
        private readonly Container _container;

        public BulkOperationFactory(Container container)
        {
            _container = container;
        }

        /// <summary>
        /// Publisher registers the coherent-set handler and the transport channel manager as
        /// singletons, so every cache created here shares those two instances.
        /// </summary>
        public IInternalBulkOperation Create()
        {
            return new PublisherBulkOperationCache(
                _container.GetInstance<ILoggingApplicationHandler>(),
                _container.GetInstance<ICoherentSetHandler>(),
                _container.GetInstance<ITransportChannelManager>());
        }
    }
}
