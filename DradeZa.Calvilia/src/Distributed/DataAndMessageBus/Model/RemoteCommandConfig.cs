/*
 * Stores a topic name and a multicast group in plain backing fields with no validation. Both
 * accessors are virtual, so a derived config can override them, and the values stay null and 0
 * until they are set.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    /// <summary>
    /// Used in publisher and subscriber configs.
    /// </summary>
    public abstract class RemoteCommandConfig : IRemoteCommandConfig
    {
        private string topicName;
        private int multicastGroup;

        /// <inheritdoc />
        public virtual string TopicName
        {
            get => this.topicName;
            set => this.topicName = value;
        }

        /// <inheritdoc />
        public virtual int MulticastGroup
        {
            get => this.multicastGroup;
            set => this.multicastGroup = value;
        }
    }
}
