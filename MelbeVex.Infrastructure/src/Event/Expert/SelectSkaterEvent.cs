/*
 * Prism event whose payload carries a skater id and an IsInitDevice flag.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Expert;

public class SelectSkaterEvent : PubSubEvent<SkaterEventDto>
{
}

public class SkaterEventDto
{
    public bool IsInitDevice { get; set; }

    public int SkaterId { get; set; }
}
