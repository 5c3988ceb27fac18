/*
 * Synchronized team data sent for saving, built on Identifier: accreditations, coach identifiers,
 * club, federation, names, music titles and modification indicator.
 */
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Settings;
using System.Collections.Generic;

namespace ServiceContracts.Athletes.SynchronizedTeams
{
    public class SaveSynchronizedTeamDto : Identifier
    {
        public virtual IList<AccreditationDto> Accreditations { get; set; }
        public virtual string Club { get; set; }
        /// <summary>
        /// Coaches are Identifiers here; SynchronizedTeamDto hides this property with a set of
        /// PersonDto.
        /// </summary>
        public virtual ISet<Identifier> Coaches { get; set; }
        public virtual string FederationId { get; set; }
        public virtual string FreeMusicTitle { get; set; }
        public virtual string ModificationIndicator { get; set; }
        public virtual string Name { get; set; }
        public virtual string NocCode { get; set; }
        public virtual string ShortMusicTitle { get; set; }
    }
}
