/*
 * Defines the participant kinds and quality-of-service profiles; only the first members carry a
 * Description attribute with display text.
 */
using System.ComponentModel;

namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// Sets which bus channel ParticipantConfig.GetBusConfigurations builds for each topic: Publisher
/// and Standard get data publishers, Replicator gets data replicators unless standalone or the
/// topic suppresses replication, and every other kind, the later ones included, gets data
/// subscribers.
/// </summary>
public enum ParticipantType
{
    /// <summary>
    /// Undefined is 0, so an unset value reads as this.
    /// </summary>
    [Description("Not specified.")]
    Undefined,
    [Description("Publisher: Typicaly used by an TSC or OVR App.")]
    Publisher,
    [Description("Subscriber: Typicaly used by an PSCB or TVG App.")]
    Subscriber,
    [Description("Player: Should be used to replay recorded data only.")]
    Player,
    [Description("Recorder: Should be used by app that are recording data only.")]
    Recorder,
    [Description("Replicator: Should be used by only by application that provides data keep alive for late joiner.")]
    Replicator,
    // Kinds named by the feed services and their callers.
    Standard,
    ProcessingSystem,
    Feed,
    Distributor,
    V1Adapter,
    V2Adapter,
    Controller,
    PublisherSubscriber,
    Splitter,
    Storage,
    Daisy,
    Bridge,
    BidirectionalService,
    TimeCommunicationInterface,
    TimingService,
    Mappers
}

/// <summary>
/// Undefined is 0, so a profile never set is the one described as invalid.
/// </summary>
public enum QosProfile
{
    [Description("Not defined: Invalid in any case.")]
    Undefined,
    [Description("RealTime: Transmit with high priority but is not available for late joiners.")]
    RealTime,
    [Description("StateInfo: Transmit with normal proirity and is available for late joiners.")]
    StateInfo,
    // Profiles named by the feed services and their callers.
    ContinuousDataDefault,
    StateInformation,
    ContinuousData,
    StateData,
    AcknowledgedInOrder,
    Burst,
    ControlState,
    Metrics,
    Reliable,
    ReliableKeepLastLongLiveAndHistory,
    BestEffortKeepLastShortLifeAndMinimalHistory,
    RenlarexBuiltinProfilesDefaultProfileKeepAll,
    RenlarexBuiltinProfilesDefaultStateProfileKeepAll,
    Telemetry,
    TsfDefaultQos,
    Reliable_with_transient_local_durability
}
