/*
 * Payload for MessageReceivedEvent: message text and mode, tied to a segment and a skater id, plus
 * a timestamp.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Event.Expert;

public class MessageInfoDto
{
    public string Message { get; set; }

    public string Mode { get; set; }

    public Segment Segment { get; set; }

    public int SkaterId { get; set; }

    public DateTime TimeStamp { get; set; }
}
