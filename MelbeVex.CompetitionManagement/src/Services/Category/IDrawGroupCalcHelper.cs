/*
 * Contract for calculating, clearing and reporting draw groups for the entries a GetEntriesRequest
 * selects.
 */
using ServiceContracts;
using ServiceContracts.Events.Entries;

namespace MelbeVex.CompetitionManagement.Services.Category;

public interface IDrawGroupCalcHelper
{
    #region Methods

    Response CalcDrawGroups(GetEntriesRequest request);
    Response ClearDrawGroups(GetEntriesRequest request);
    GetDrawGroupInfoResponse GetDrawGroupInfo(GetEntriesRequest request);

    #endregion
}
