/*
 * Returns competition details in a CompetitionDetailsDto named Detail.
 */
namespace ServiceContracts.Events
{
    public class SaveEventResponse
    {
        public CompetitionDetailsDto Detail { get; set; }
    }
}
