/*
 * Context view of an endpoint: stage, sport, discipline and event codes, plus the participant
 * type.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

using DradeZa.Feed.Infrastructure.Models;

public interface IMonitoringEndpointContext
{
    DradeZa.Feed.Infrastructure.Models.Environment Stage { get; }
    string DisciplineCode { get; }
    string SportCode { get; }

    string EventCode { get; }

    ParticipantType ParticipantType { get; }
}
