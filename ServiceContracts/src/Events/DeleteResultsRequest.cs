/*
 * Carries the int competition id whose results are to be deleted.
 */
namespace ServiceContracts.Events
{
    public class DeleteResultsRequest
    {
        public int CompetitionId { get; set; }
    }
}
