using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.Exceptions
{
    /// <summary>
    /// Thrown when no QoS can be found for a topic in the named QoS profile.
    /// </summary>
    [Serializable]
    public class ProfileUnknownException : Exception
    {
        public string TopicName { get; }
        public string ProfileName { get; }

        public ProfileUnknownException(string topicName, string profileName)
            : base($"No QoS for topic '{topicName}' in profile '{profileName}'.")
        {
            TopicName = topicName;
            ProfileName = profileName;
        }
    }
}
