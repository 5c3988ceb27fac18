namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

/// <summary>
/// Provides the context of an observed change.
/// </summary>
public interface IChangeContext
{
    /// <summary>
    /// Gets the subscription key.
    /// </summary>
    Guid SubscriptionKey { get; }

    /// <summary>
    /// Resets the context.
    /// </summary>
    /// <returns></returns>
    bool Reset();
}
