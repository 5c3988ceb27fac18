/*
 * Gives synchronized teams the same six operations as couples: delete, fetch one, list, import
 * from XML, clear a modification indicator and save.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.SynchronizedTeams
{
    public interface ISynchronizedTeamService
    {
        DeleteSynchronizedTeamResponse DeleteSynchronizedTeam(DeleteSynchronizedTeamRequest request);

        GetSynchronizedTeamByIdResponse GetSynchronizedTeamById(GetSynchronizedTeamByIdRequest request);

        GetSynchronizedTeamsResponse GetSynchronizedTeams(GetSynchronizedTeamsRequest request);

        Response ImportFromXml(ImportFromXmlRequest request);

        Response RemoveModificationIndicator(RemoveModificationIndicatorRequest request);

        /// <summary>
        /// Save takes the save form and returns the full SynchronizedTeamDto.
        /// </summary>
        SaveSynchronizedTeamResponse SaveSynchronizedTeam(SaveSynchronizedTeamRequest request);
    }
}
