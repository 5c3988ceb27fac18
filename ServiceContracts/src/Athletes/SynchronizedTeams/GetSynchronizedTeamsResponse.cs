/*
 * Holds the listed synchronized teams in full form.
 */
using System.Collections.Generic;

namespace ServiceContracts.Athletes.SynchronizedTeams
{
    public class GetSynchronizedTeamsResponse
    {
        public IList<SynchronizedTeamDto> SynchronizedTeams { get; set; }
    }
}
