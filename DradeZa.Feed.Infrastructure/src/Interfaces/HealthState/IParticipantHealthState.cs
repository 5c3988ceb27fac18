/*
 * Describes one participant's reported health, including cluster, provided topics and a time stamp
 * kept as text, and a kind enum that mixes heartbeat lifecycle states with feed-service item
 * states.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces.HealthState;

public interface IParticipantHealthState
{
    string ParticipantId { get; }
    string ClusterName { get; }
    bool CurrentSource { get; }
    string ParticipantName { get; }
    ParticipantHealthStateKind HealthStateKind { get; }
    string Timestamp { get; }
    string[] ProvidedTopics { get; }
    /// <summary>
    /// Array of further health states, so one instance can carry the states of other participants
    /// as well.
    /// </summary>
    IParticipantHealthState[] HealthStatesAll { get; }
}

public enum ParticipantHealthStateKind
    {
        /// <summary>
        /// First member, value zero, so a default or unset kind reads as UNDEFINED.
        /// </summary>
        UNDEFINED,
        HELLO,
        WORKING,
        BYE,
        TIMEOUT,
        BACK,
        // States of the feed services' health-state items (HealthStateItem).
        Down,
        Starting,
        Healthy,
        DisconnectedDown,
        DisconnectedCrashed,
        Reconnecting
    }
