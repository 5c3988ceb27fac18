/*
 * Builds the time schedule response for a competition event from its domain model.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.TimeSchedule;

namespace MelbeVex.Infrastructure.Common
{
    public interface ICompetitionSchedule
    {
        GetTimeScheduleForCompetitionResponse CreateTimeSchedule(CompetitionEvent competition);
    }
}
