/*
 * Declares the private state that the topic's partial parts share: the listener manager, the
 * description holding the participant, name and type name, and the backing delegate for the event.
 */
using System.Diagnostics.CodeAnalysis;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Topics;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Topics
{
    public sealed partial class Topic<T> : Entity, IAnyTopic, ITopicDescription, IAnyTopicInternal
    {
        private ListenerManager<NativeTopic> listenerManager;
        private readonly TopicDescription topicDescription;

        /// <summary>
        /// The public InconsistentTopic accessors wrap this under the lock.
        /// </summary>
        private event InconsistentTopicEventHandler InconsistentTopicImpl;
    }
}
