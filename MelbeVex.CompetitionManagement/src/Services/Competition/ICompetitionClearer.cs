/*
 * Contract for clearing a whole CompetitionEvent, which is passed in as the competition.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.CompetitionManagement.Services.Competition;

public interface ICompetitionClearer
{
    #region Methods

    void ClearCompetition(CompetitionEvent competition);

    #endregion
}
