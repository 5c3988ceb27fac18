using Environment = DradeZa.Feed.Infrastructure.Models.Environment;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.Models.NetworkSettings;
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Configuration of one participant; most values are nullable and mean not set.
/// </summary>
public interface IParticipantConfig
{
    Environment Environment { get; }
        
    ParticipantType ParticipantType { get; }
        
    IConfiguration? Configuration { get; }

    IEvent? Event { get; }

    ISport? Sport { get; }

    IDiscipline? Discipline { get; }

    DateTime? LastChanged { get; }

    string? Id { get; }

    /// <summary>
    /// Builds the bus channel settings for the exported transport types; standalone selects the
    /// standalone variant.
    /// </summary>
    IEnumerable<TransportChannelConfig> GetBusConfigurations(IEnumerable<Type> exportedTypes, bool standalone);

    CommunicationSettings? NetworkSettings { get; }
        
    RemoteAdminSettings? RemoteAdminSettings { get; }

    /// <summary>
    /// Nullable; DoSendHeartbeat treats null as false.
    /// </summary>
    bool? SendHeartbeat { get; }

    /// <summary>
    /// Multicast group for heartbeat messages when one is configured.
    /// </summary>
    int? HeartBeatMultiCastGroup { get; }

    /// <summary>
    /// Specifies whether monitoring shall be active for a
    /// participant or not.
    /// </summary>
    /// <returns><c>true</c>, if the monitoring should
    /// started; <c>false</c>, if the monitoring should not
    /// started or if the <see cref="SendHeartbeat"/> property
    /// is <c>null</c>.</returns>
    bool DoSendHeartbeat();

    /// <summary>
    /// Heartbeat period when set; MetaChannelConstants.MONITORING_HEART_BEAT holds 5000 ms.
    /// </summary>
    int? HeartbeatCycleDuration { get; }

    bool? ReceiveMarker { get; }

    string? LogLevel { get; }

    /// <summary>
    /// MultiCastGroup to use for timecode message
    /// </summary>
    int? TimeCodeMultiCastGroup { get; }
}
