/*
 * Holds references to the feed's internal services, managers and handlers, plus logging and
 * exception handling from the Calvilia base libraries, and has no logic of its own. Every property
 * has a public setter and carries SimpleInjectProperty, so the values are assigned from outside
 * after construction. None of them is checked for null, and a property left unset stays null until
 * a caller uses it.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Services.Internal.IocBehavior;

namespace DradeZa.Feed.Services.Internal
{
    internal class InternalServicesFactory : IInternalServiceFactory
    {
        [SimpleInjectProperty] public IMonitoringEndpointManager MonitoringEndpointManager { get; set; }

        [SimpleInjectProperty]
        public IMetaChannelPublisher MetaChannelPublisher { get; set; }

        [SimpleInjectProperty]
        public IInternalMetaChannelSubscriber MetaChannelSubscriber { get; set; }

        [SimpleInjectProperty]
        public IInternalConnectionHandler InternalConnectionHandler { get; set; }

        [SimpleInjectProperty] public IDdsNetworkSettingsFactory DdsNetworkSettings { get; set; }

        [SimpleInjectProperty]
        public IInternalDataMessageBusHandler InternalDataMessageBusHandler { get; set; }

        [SimpleInjectProperty] public IMetaChannelHandler MetaChannelHandler { get; set; }

        [SimpleInjectProperty] public DradeZa.Calvilia.Base.Logging.Interface.ILoggingManager LoggingManager { get; set; }

        [SimpleInjectProperty]
        public DradeZa.Calvilia.Base.ExceptionHandling.Interface.IExceptionHandler ExceptionHandler { get; set; }

        [SimpleInjectProperty] public ITransportChannelManager TransportChannelManager { get; set; }
        [SimpleInjectProperty] public IAssemblyServiceContractManager AssemblyServiceContractManager { get; set; }
    }
}
