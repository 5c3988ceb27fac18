/*
 * Request, based on Request, naming the event to delete by its int id.
 */
namespace ServiceContracts.Events
{
    public class DeleteEventRequest : Request
    {
        public int Id { get; set; }
    }
}
