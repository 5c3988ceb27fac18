/*
 * Full team view that adds display and sort names, an accreditation id and a participation.
 */
using System.Collections.Generic;

namespace ServiceContracts.Athletes.SynchronizedTeams
{
    public class SynchronizedTeamDto : SaveSynchronizedTeamDto
    {
        public virtual string AccreditationId { get; set; }
        /// <summary>
        /// Hides the base Coaches, so which set is used depends on the declared type of the
        /// reference.
        /// </summary>
        public ISet<PersonDto> Coaches { get; set; }
        public virtual string DisplayName { get; set; }
        public virtual string Participation { get; set; }
        public virtual string SortName { get; set; }
    }
}
