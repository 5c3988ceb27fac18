using DradeZa.Feed.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces.ExternalServices;

/// <summary>
/// Remote command channel which can be used to receive remote commands
/// </summary>
public interface IRemoteCommandSubscribeChannel
{
    /// <summary>
    /// Name of the channel.
    /// </summary>
    public String ChannelName { get; }

    /// <summary>
    /// Used to register a method to receive a remote command payload
    /// </summary>
    /// <param name="selector">Function to select if the received payload should be further transported to the elevator</param>
    /// <param name="elevator">Action to call on receive of an selected payload</param>
    /// <returns>The result of the subscribe</returns>
    public IResult<IDisposable> Subscribe<TPayload>(Func<TPayload, bool> selector, Action<TPayload> elevator) where TPayload : IPayload, new();
}
