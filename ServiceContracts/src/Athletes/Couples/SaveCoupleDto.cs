/*
 * Couple data sent for saving; it extends Identifier and refers to partners and coaches only by
 * Identifier.
 */
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Settings;
using System.Collections.Generic;

namespace ServiceContracts.Athletes.Couples
{
    public class SaveCoupleDto : Identifier
    {
        public virtual IList<AccreditationDto> Accreditations { get; set; }
        public virtual ISet<Identifier> Coaches { get; set; }
        public virtual string FederationId { get; set; }
        /// <summary>
        /// In CoupleDto, properties of type PersonDto hide Lady and Man.
        /// </summary>
        public Identifier Lady { get; set; }
        public Identifier Man { get; set; }

        public virtual string ModificationIndicator { get; set; }

        public virtual string Organisation { get; set; }
    }
}
