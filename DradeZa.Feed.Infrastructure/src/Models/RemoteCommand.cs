using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// A remote command on the bus: the payload as JSON with its type's full name and the UTC send
/// time.
/// </summary>
public class RemoteCommand : IDataTransportType
{
    public string Payload { get; set; }

    public string PayloadType { get; set; }

    public DateTime SendTime { get; set; }
}

/// <summary>
/// A recorded remote command with the channel it was sent on, for replay.
/// </summary>
public class RemoteCommandPackage
{
    public string ChannelName { get; set; }

    public RemoteCommand RemoteCommand { get; set; }
}
