using System;
using System.Linq;
using Newtonsoft.Json;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Repositories
{
    public class TopicValidationConfigurationRepository<TConfiguration>
        : RepositoryReader, ITopicValidationConfigurationRepository<TConfiguration>
        where TConfiguration : class, new()
    {
        
        private const string FILE_SEGMENT_SEPARATOR = ".";

        public TopicValidationConfigurationRepository(JsonSerializer serializer, IRuleRepositoryHandler ruleRepositoryHandler = null)
            : base(serializer, ruleRepositoryHandler)
        {
        }

        #region ITopicValidationConfigurationRepository<TConfiguration> members

        /// <summary>
        /// Retrieves a validation configuration based on the topic, the event code, the discipline code and the phase
        /// code of the current message.
        /// </summary>
        public TConfiguration GetConfiguration(Type topicType, string eventCode, string disciplineCode, string phaseCode)
        {

            string fileName;

            // Type.Name has no namespace, so two topic types with the same short name map to the
            // same file.
            var baseFileName = $"rules.{topicType.Name}";

            // The array order sets the segment order in the file name: event, then discipline,
            // then phase.
            var securityCodesWithScope = new [] {eventCode, disciplineCode, phaseCode};

            if (securityCodesWithScope.All(string.IsNullOrEmpty))
            {
                // The current topic is not scoped by event/discipline/phase codes
                fileName = baseFileName;
            }
            else
            {
                // The current topic is scope by any combination of event/discipline/phase codes

                // Compute the specific file name
                var securityFileName = string.Join(FILE_SEGMENT_SEPARATOR, securityCodesWithScope.Where(p => !string.IsNullOrEmpty(p)));

                // Empty codes are dropped, so topic Results with event "E1", no discipline and
                // phase "P2" gives "rules.Results.E1.P2". The name alone does not show which code
                // was missing.
                fileName = $"{baseFileName}{FILE_SEGMENT_SEPARATOR}{securityFileName}";
            }

            return ReadAndDeserialize<TConfiguration>(fileName);
        }

        #endregion

    }
}
