/*
 * Repeats the request's team identifier and adds participation strings.
 */
using System.Collections.Generic;

namespace ServiceContracts.Athletes.SynchronizedTeams
{
    public class DeleteSynchronizedTeamResponse : DeleteSynchronizedTeamRequest
    {
        public IList<string> Participations { get; set; }
    }
}
