/*
 * Declares lookups that turn an id into a display name for each kind of feed entity, from
 * tournament nodes and participants to venues and records.
 */
namespace DradeZa.Feed.ServiceContract.Extensions.Interfaces
{
    public interface IAdditionalInfoRepository
    {
        string GetTournamentNodeDisplayName(string tournamentNodeId);

        string GetParticipantDisplayName(string participantId);

        string GetRegistrationRoleDisplayName(string registrationRoleId);

        string GetOrganizationDisplayName(string organizationId);

        string GetRecordDisplayName(string recordId);

        string GetRecordCategoryDisplayName(string recordCategoryId);

        string GetSportDisplayName(string sportId);

        string GetCategoryDisplayName(string categoryId);

        string GetResultDisplayName(string resultId);

        string GetVenueLocationDisplayName(string venueLocationId);

        /// <summary>
        /// The equipment, team, animal and person lookups each take a participant id, not an id of
        /// their own kind.
        /// </summary>
        string GetEquipmentDisplayName(string participantId);

        string GetTeamDisplayName(string participantId);

        string GetAnimalDisplayName(string participantId);

        string GetPersonDisplayName(string participantId);
    }
}
