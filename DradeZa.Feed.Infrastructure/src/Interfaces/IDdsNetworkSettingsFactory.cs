namespace DradeZa.Feed.Infrastructure.Interfaces;

using System.Collections.Generic;

using DradeZa.Feed.Infrastructure.Models.NetworkSettings;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport;

/// <summary>
/// Provides the network settings of the data bus.
/// </summary>
internal interface IDdsNetworkSettingsFactory : IInitializable
{
    /// <summary>
    /// Initializes the factory.
    /// </summary>
    /// <param name="communicationSettings"></param>
    void Initialize(CommunicationSettings communicationSettings);

    /// <summary>
    /// Returns the allowed transports for the given usage.
    /// </summary>
    /// <param name="usageFor"></param>
    /// <returns></returns>
    IList<TransportSettingsBase> GetAllowedTransports(NetworkSettingsUsage usageFor);

    /// <summary>
    /// Returns the initial peers.
    /// </summary>
    /// <returns></returns>
    IList<string> GetInitialPeers();

    /// <summary>
    /// Returns the allowed IPv4 network interfaces.
    /// </summary>
    /// <returns></returns>
    IList<string> AllowedNicIpV4();

    /// <summary>
    /// Returns the allowed IPv6 network interfaces.
    /// </summary>
    /// <returns></returns>
    IList<string> AllowedNicIpV6();

    /// <summary>
    /// Returns the allowed IPv4 WAN network interfaces.
    /// </summary>
    /// <returns></returns>
    IList<string> AllowedWanNicIpV4();

    /// <summary>
    /// Returns the flow controller for state information.
    /// </summary>
    /// <returns></returns>
    FlowController GetStateInfoFlowController();

    /// <summary>
    /// Gets a value indicating whether the debug mode is active.
    /// </summary>
    bool IsDebugMode { get; }
}
