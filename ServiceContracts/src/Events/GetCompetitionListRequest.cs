/*
 * Asks for the competition list belonging to one int settings id.
 */
namespace ServiceContracts.Events
{
    public class GetCompetitionListRequest
    {
        public int SettingsId { get; set; }
    }
}
