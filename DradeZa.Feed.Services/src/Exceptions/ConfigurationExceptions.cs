/*
 * Defines exceptions for configuration errors: a null configuration argument, a configuration root
 * directory that does not exist, an unknown topic group name and a null participant configuration
 * object. Each one only fixes its message text, and the two argument-based ones also carry the
 * parameter name.
 */
namespace DradeZa.Feed.Services.Exceptions
{
    public class ConfigurationNotSetException : ArgumentException
    {
        public ConfigurationNotSetException(string parameterName) : base("The property configuration should not be null.", parameterName)
        {
        }
    }

    public class ConfigurationRootDirectoryNotFound : Exception
    {
        /// <summary>
        /// directoryInfo must not be null, because its FullName is read while the message is built.
        /// </summary>
        public ConfigurationRootDirectoryNotFound(DirectoryInfo directoryInfo) : base($"The configuration root set to \"{directoryInfo.FullName}\" does not exist. Please create or set to other root directory.")
        {

        }
    }

    public class TopicGroupNotExistException : Exception
    {
        public TopicGroupNotExistException(string topicGroupName) : base($"Topic group {topicGroupName} does not exist.")
        {
        }
    }

    public class ParticipantConfigWasNullException : ArgumentNullException
    {
        /// <summary>
        /// ArgumentNullException takes the parameter name first and the message second, the reverse
        /// of the ArgumentException base used above.
        /// </summary>
        public ParticipantConfigWasNullException(string paramName) : base(paramName, "At least one of the given configuration objects is null.")
        {
        }
    }
}
