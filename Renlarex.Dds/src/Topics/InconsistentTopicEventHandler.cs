using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// User defined delegate called when the topic associated with the object has been found to be
    /// inconsistent: i.e. there is another topic with the same name but inconsistent characteristics.
    /// </summary>
    /// <param name="topic">The topic that has been discovered to be inconsistent.</param>
    /// <param name="status">
    /// The InconsistentTopicStatus for the current communication status.
    /// </param>
    /// <seealso cref="IAnyTopic.InconsistentTopic" />
    /// <seealso cref="InconsistentTopicStatus" />
    public delegate void InconsistentTopicEventHandler(
        IAnyTopic topic,
        InconsistentTopicStatus status);
}
