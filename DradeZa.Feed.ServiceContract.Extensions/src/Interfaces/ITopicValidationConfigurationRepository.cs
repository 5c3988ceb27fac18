using System;

namespace DradeZa.Feed.ServiceContract.Extensions.Interfaces
{
    /// <summary>
    /// The out variance lets a repository of a derived configuration be used where a base
    /// configuration is expected.
    /// </summary>
    public interface ITopicValidationConfigurationRepository<out TConfiguration>
        where TConfiguration : class, new()
    {
        /// <summary>
        /// Configuration for topic and physical disciplineCode and phaseCode
        /// </summary>
        /// <param name="topicType"></param>
        /// <param name="eventCode"></param>
        /// <param name="disciplineCode"></param>
        /// <param name="phaseCode"></param>
        /// <returns>Returns empty configuration if none was found but class must have been initialized correctly.</returns>
        TConfiguration GetConfiguration(Type topicType, string eventCode, string disciplineCode, string phaseCode);
    }
}
