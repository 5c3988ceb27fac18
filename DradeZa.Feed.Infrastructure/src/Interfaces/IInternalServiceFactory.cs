namespace DradeZa.Feed.Infrastructure.Interfaces;

using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;

/// <summary>
/// Provides access to the internal services.
/// </summary>
internal interface IInternalServiceFactory
{
    /// <summary>
    /// Gets or sets the internal data message bus handler.
    /// </summary>
    IInternalDataMessageBusHandler InternalDataMessageBusHandler { get; set; }

    /// <summary>
    /// Gets or sets the meta channel handler.
    /// </summary>
    IMetaChannelHandler MetaChannelHandler { get; set; }

    /// <summary>
    /// Gets the logging manager.
    /// </summary>
    ILoggingManager LoggingManager { get; }

    /// <summary>
    /// Gets the exception handler.
    /// </summary>
    IExceptionHandler ExceptionHandler { get; }

    /// <summary>
    /// Gets or sets the transport channel manager.
    /// </summary>
    ITransportChannelManager TransportChannelManager { get; set; }

    /// <summary>
    /// Gets the assembly service contract manager.
    /// </summary>
    IAssemblyServiceContractManager AssemblyServiceContractManager { get; }

    /// <summary>
    /// Gets or sets the monitoring endpoint manager.
    /// </summary>
    IMonitoringEndpointManager MonitoringEndpointManager { get; set; }

    /// <summary>
    /// Gets or sets the meta channel publisher.
    /// </summary>
    IMetaChannelPublisher MetaChannelPublisher { get; set; }

    /// <summary>
    /// Gets or sets the meta channel subscriber.
    /// </summary>
    IInternalMetaChannelSubscriber MetaChannelSubscriber { get; set; }

    /// <summary>
    /// Gets or sets the internal connection handler.
    /// </summary>
    IInternalConnectionHandler InternalConnectionHandler { get; set; }

    /// <summary>
    /// Gets the network settings of the data bus.
    /// </summary>
    IDdsNetworkSettingsFactory DdsNetworkSettings { get; }
}
