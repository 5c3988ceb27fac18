/*
 * Event status with only the values 1 and 5; 0 is no named member, so a default-initialized status
 * matches neither.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

public enum CompetitionEventStatus
{
    [Description("Event announced")] EventAnnounced = 1,
    [Description("Event finished")] EventFinished = 5
}
