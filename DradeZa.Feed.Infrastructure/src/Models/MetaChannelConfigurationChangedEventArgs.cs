using System;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// A participant configuration that appeared on or left the meta channel.
/// </summary>
public class MetaChannelConfigurationChangedEventArgs : EventArgs
{
    public MetaChannelConfigurationChangedEventArgs(IParticipantConfig participantConfiguration)
    {
        ParticipantConfiguration = participantConfiguration;
    }

    public IParticipantConfig ParticipantConfiguration { get; }
}
