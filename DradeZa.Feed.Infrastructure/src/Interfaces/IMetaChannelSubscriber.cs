namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;
using System.Collections.Generic;

using DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// Provides the capabilities of the meta channel subscriber. It is  a special kind of meta channel services, it handles the incoming data of the meta channel.
/// </summary>
public interface IMetaChannelSubscriber : IInitializable, IExtendedService
{
    /// <summary>
    /// Gets all subscriber configurations (description of provided data) received on the meta channel depending on the participants context settings.
    /// </summary>
    IList<IParticipantConfig> SubscriberConfigurations { get; }

    /// <summary>
    /// Gets all publisher configurations (decription of required data) received on the meta channel depending on the participants context settings.
    /// </summary>
    IList<IParticipantConfig> PublisherConfigurations { get; }

    /// <summary>
    /// Returns all ids of participants which haven't shown any activity during the given amount of seconds.
    /// </summary>
    /// <param name="maxSecondsOfInactivity"></param>
    /// <returns></returns>
    IEnumerable<string> GetInactiveParticipantIds(ushort maxSecondsOfInactivity);

    /// <summary>
    /// Gets a dictionary which returns for each participant id its current activity states.
    /// </summary>
    /// <param name="maxSecondsOfInactivity"></param>
    /// <returns></returns>
    IDictionary<string, bool> GetActivityState(double maxSecondsOfInactivity);

    /// <summary>
    /// Initializes the meta channel subscriber.
    /// </summary>
    void Initialize();

    /// <summary>
    /// Starts the subscriber (meta channel receives will be received).
    /// </summary>
    void Start();

    /// <summary>
    /// Stops the subscriber (no additional meta channel events will be received).
    /// </summary>
    void Stop();

    /// <summary>
    /// Gets notified on subscriber configurations added.
    /// </summary>
    event EventHandler<MetaChannelConfigurationChangedEventArgs> SubscriberConfigurationAdded;

    /// <summary>
    /// Gets notified on publisher configurations added.
    /// </summary>
    event EventHandler<MetaChannelConfigurationChangedEventArgs> PublisherConfigurationsAdded;

    /// <summary>
    /// Gets notified on subscriber configurations removed.
    /// </summary>
    event EventHandler<MetaChannelConfigurationChangedEventArgs> SubscriberConfigurationRemoved;

    /// <summary>
    /// Gets notified on publisher configurations removed.
    /// </summary>
    event EventHandler<MetaChannelConfigurationChangedEventArgs> PublisherConfigurationsRemoved;
}
