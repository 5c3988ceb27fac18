using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    /// <summary>
    /// Participants are disposable, so whoever holds one is responsible for releasing it.
    /// </summary>
    public interface IBusParticipant : IDisposable
    {
        /// <summary>
        /// The name of the topic of this participant
        /// </summary>
        string TopicName { get; }
    }
}
