using System;
using System.Collections.Generic;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Models;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;

/// <summary>
/// Handles subscriber remote-control requests addressed to the Publisher itself.
/// </summary>
public interface ISubscriberRemoteControlHandler
{
    /// <summary>
    /// Triggers subscriber reinitialization for all connected subscribers matching the selection predicate.
    /// </summary>
    /// <param name="selectionPredicate">
    /// Optional selector for endpoints to reinitialize. A null predicate selects all connected subscribers.
    /// </param>
    /// <returns>Aggregated result where each item represents one attempted subscriber reinitialization.</returns>
    IResult<IEnumerable<IResult>> ReinitializeSubscribers(Predicate<RemoteControlEndpoint> selectionPredicate);
}
