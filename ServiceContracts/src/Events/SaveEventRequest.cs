/*
 * Request sending a full CompetitionDetailsDto to save, under the name Setting.
 */
namespace ServiceContracts.Events
{
    public class SaveEventRequest : Request
    {
        public CompetitionDetailsDto Setting { get; set; }
    }
}
