/*
 * Holds the one team found, in its full form.
 */
namespace ServiceContracts.Athletes.SynchronizedTeams
{
    public class GetSynchronizedTeamByIdResponse
    {
        public SynchronizedTeamDto SynchronizedTeam { get; set; }
    }
}
