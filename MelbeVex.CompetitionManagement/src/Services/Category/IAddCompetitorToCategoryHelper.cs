/*
 * Contract for adding entries from save requests: a generic competitor add, a person add, and a
 * team add to all categories.
 */
using ServiceContracts;
using ServiceContracts.Events.Entries;

namespace MelbeVex.CompetitionManagement.Services.Category;

public interface IAddCompetitorToCategoryHelper
{
    #region Methods

    Response AddCompetitorToCategory<T>(SaveEntriesRequest request);

    Response AddPersonToCategory(SaveEntriesRequest request);

    Response AddTeamToAllCategories(SaveEntriesTeamRequest request);

    #endregion
}
