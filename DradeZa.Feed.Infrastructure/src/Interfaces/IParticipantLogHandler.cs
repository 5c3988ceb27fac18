/*
 * Reads and sets the participant's NLog log level.
 */
using NLog;

namespace DradeZa.Feed.Infrastructure.Interfaces;

internal interface IParticipantLogHandler
{
    void SetLogLevel(LogLevel logLevel);

    LogLevel LogLevel { get; }
}
