using System.Collections.Generic;
using DradeZa.Calvilia.Base.Logging.Handler;
using DradeZa.Calvilia.Base.Logging.Model;

namespace DradeZa.Feed.Services.Internal.Logging
{
    /// <summary>
    /// Application log handler of one participant, named after it and writing to the outputs of
    /// the default application handler.
    /// </summary>
    internal class ParticipantApplicationHandler : LoggingApplicationHandler
    {
        public ParticipantApplicationHandler(string name, IEnumerable<LoggingOutputConfiguration> outputConfigurations)
            : base(name, outputConfigurations)
        {
        }
    }
}
