/*
 * Request naming a team event by its int id, plus a name string.
 */
namespace ServiceContracts.Events
{
    public class SaveTeamEventRequest : Request
    {
        public int EventId { get; set; }
        public string Name { get; set; }
    }
}
