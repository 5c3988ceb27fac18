/*
 * A team together with its list of members.
 */
using System.Collections.Generic;

namespace ServiceContracts.Athletes.Teams
{
    public class TeamDetailsDto : TeamDto
    {
        public virtual IList<TeamMemberDto> Members { get; set; }
    }
}
