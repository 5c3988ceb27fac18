/*
 * Prism event for a message to a single judge, chosen by index, with its message type.
 */
using Prism.Events;
using ServiceContracts.ExpertLegacy;

namespace MelbeVex.Infrastructure.Event.Expert;

public class JudgeExpertMessageEvent : PubSubEvent<JudgeExpertMessageInfo>
{
}

public class JudgeExpertMessageInfo
{
    public int JudgeIndex { get; set; }

    public JudgeExpertMessageType MessageType { get; set; }
}
