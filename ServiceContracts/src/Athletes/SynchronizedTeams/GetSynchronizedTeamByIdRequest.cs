/*
 * Names the one synchronized team to fetch.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.SynchronizedTeams
{
    public class GetSynchronizedTeamByIdRequest
    {
        public Identifier Identifier { get; set; }
    }
}
