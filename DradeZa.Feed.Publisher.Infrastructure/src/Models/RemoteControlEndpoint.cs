using System.Collections.Generic;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Publisher.Infrastructure.Models;

/// <summary>
/// Snapshot of a connected, remote-controllable subscriber for Publisher auth decisions.
/// </summary>
public class RemoteControlEndpoint
{
    /// <summary>
    /// Gets the subscriber participant identifier.
    /// </summary>
    public string ParticipantId { get; internal set; }

    /// <summary>
    /// Gets the subscriber participant name.
    /// </summary>
    public string ParticipantName { get; internal set; }

    /// <summary>
    /// Gets the subscriber participant type.
    /// </summary>
    public ParticipantType ParticipantType { get; internal set; }

    /// <summary>
    /// Gets the event context currently used or last seen for this subscriber.
    /// </summary>
    public IEventContext EventContext { get; internal set; }

    /// <summary>
    /// Gets the currently registered publisher topics.
    /// </summary>
    public IEnumerable<string> Topics { get; internal set; }
}
