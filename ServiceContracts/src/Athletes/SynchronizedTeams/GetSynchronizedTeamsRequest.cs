/*
 * Asks for a list of synchronized teams, shaped by list options.
 */
namespace ServiceContracts.Athletes.SynchronizedTeams
{
    public class GetSynchronizedTeamsRequest
    {
        public ListOptionDto Options { get; set; }
    }
}
