/*
 * Wraps the team data to save in its save form.
 */
namespace ServiceContracts.Athletes.SynchronizedTeams
{
    public class SaveSynchronizedTeamRequest
    {
        public SaveSynchronizedTeamDto SynchronizedTeam { get; set; }
    }
}
