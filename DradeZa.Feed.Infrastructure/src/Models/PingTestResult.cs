using System;

namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// One reply to a ping: who replied and the four send and reception times of ping and pong.
/// </summary>
public class PingTestResult
{
    public string MessageId { get; set; }

    public string ReplierId { get; set; }

    public DateTimeOffset PingSendTime { get; set; }

    public DateTimeOffset PingReceptionTime { get; set; }

    public DateTimeOffset PongSendTime { get; set; }

    public DateTimeOffset PongReceptionTime { get; set; }

    /// <summary>Time from sending the ping to receiving its pong.</summary>
    public TimeSpan RoundTripTime => PongReceptionTime - PingSendTime;
}
