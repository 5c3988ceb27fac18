/*
 * Contract for reading entries per competitor kind (single, couple, synchronized team and team),
 * with the team variant taking its own request type.
 */
using ServiceContracts.Events.Entries;

namespace MelbeVex.CompetitionManagement.Services.Category;

public interface IEntryHelper
{
    #region Methods

    GetEntriesCoupleResponse GetEntriesCouple(GetEntriesRequest request);

    GetEntriesSingleResponse GetEntriesSingle(GetEntriesRequest request);

    GetEntriesSynchronizedTeamResponse GetEntriesSynchronizedTeam(GetEntriesRequest request);

    GetEntriesTeamResponse GetEntriesTeam(GetEntriesTeamRequest request);

    #endregion
}
