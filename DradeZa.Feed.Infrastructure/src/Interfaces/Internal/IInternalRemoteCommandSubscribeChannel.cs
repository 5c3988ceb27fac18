using DradeZa.Feed.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Infrastructure.Interfaces.Internal;

/// <summary>
/// Subscribe channel exposing the bus subscriber behind it for internal use.
/// </summary>
internal interface IInternalRemoteCommandSubscribeChannel : IRemoteCommandSubscribeChannel
{
    /// <summary>
    /// Used to access the DDS underlying subscriber instance
    /// </summary>
    public IRemoteCommandSubscriber<DradeZa.Feed.Infrastructure.Models.RemoteCommand> Participant { get; }
}
