/*
 * Extends the couple save form with display names and full person objects.
 */
using ServiceContracts.Settings;
using System.Collections.Generic;

namespace ServiceContracts.Athletes.Couples
{
    public class CoupleDto : SaveCoupleDto
    {
        public virtual string AccreditationId { get; set; }
        /// <summary>
        /// Coaches, Lady and Man hide the base members of those names, so which property is read or
        /// set depends on the declared type of the reference.
        /// </summary>
        public ISet<PersonDto> Coaches { get; set; }
        public virtual string DisplayName { get; set; }
        public PersonDto Lady { get; set; }
        public PersonDto Man { get; set; }
        public virtual MusicGroupDto MusicGroup { get; set; }

        public virtual string Name { get; set; }

        public virtual string NocCode { get; set; }

        public virtual string Participation { get; set; }

        public virtual string SortName { get; set; }
    }
}
