/*
 * Prism event for a message sent to several judges at once; the payload holds one message type,
 * the judge indices it applies to, and the category and segment types.
 */
using System.Collections.Generic;
using Prism.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.ExpertLegacy;

namespace MelbeVex.Infrastructure.Event.Expert;

public class JudgeExpertGlobalMessageEvent : PubSubEvent<JudgeExpertGlobalMessageInfo>
{
}

public class JudgeExpertGlobalMessageInfo
{
    public CategoryTypeDto CategoryType { get; set; }

    public IList<int> JudgeIndices { get; set; }

    public JudgeExpertMessageType MessageType { get; set; }

    public SegmentTypeDto SegmentType { get; set; }
}
