using System;

namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// Transmission details of one sample: who sent it (and who sent it first, for forwarded
/// samples), the sequence numbers, and send and receive times. Nil handles are null.
/// </summary>
public class TsfSampleInfo
{
    public string SenderId { get; set; }

    public long SenderSequence { get; set; }

    public string OriginalSenderId { get; set; }

    public long OriginalSenderSequence { get; set; }

    public DateTime SendTime { get; set; }

    public DateTime ReceiveTime { get; set; }

    public string InstanceHandle { get; set; }

    public string PublicationHandle { get; set; }
}
