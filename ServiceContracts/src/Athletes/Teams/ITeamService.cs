/*
 * Manages teams and their members: delete, fetch, list, clear a modification indicator, and save
 * either the team or its members.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.Teams
{
    public interface ITeamService
    {
        DeleteTeamResponse DeleteTeam(DeleteTeamRequest request);

        GetTeamByIdResponse GetTeamById(GetTeamByIdRequest request);

        /// <summary>
        /// Listing takes a general ListFilterRequest, and unlike couples and synchronized teams
        /// there is no XML import.
        /// </summary>
        GetTeamListResponse GetTeamList(ListFilterRequest request);

        GetTeamMembersResponse GetTeamMembers(GetTeamMembersRequest request);

        Response RemoveModificationIndicator(RemoveModificationIndicatorRequest request);

        SaveTeamResponse SaveTeam(SaveTeamRequest request);

        SaveTeamMembersResponse SaveTeamMembers(SaveTeamMembersRequest request);
    }
}
