/*
 * Records a named ceremony with optional start and end times, linked to the competition event it
 * belongs to.
 */
using System;

namespace MelbeVex.Infrastructure.DomainModel.Competition
{
    public class Ceremony : DomainObject<int>
    {
        public virtual DateTime? StartDateTime { get; set; }
        public virtual DateTime? EndDateTime { get; set; }
        public virtual string Name { get; set; }
        public virtual CompetitionEvent CompetitionEvent { get; set; }
    }
}
