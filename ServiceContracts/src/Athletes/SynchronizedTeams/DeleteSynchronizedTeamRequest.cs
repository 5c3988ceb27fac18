/*
 * Names the synchronized team to delete by its identifier.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.SynchronizedTeams
{
    public class DeleteSynchronizedTeamRequest
    {
        public Identifier Identifier { get; set; }
    }
}
