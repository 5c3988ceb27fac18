/*
 * Returns the saved team in full SynchronizedTeamDto form.
 */
namespace ServiceContracts.Athletes.SynchronizedTeams
{
    public class SaveSynchronizedTeamResponse
    {
        public SynchronizedTeamDto SynchronizedTeam { get; set; }
    }
}
