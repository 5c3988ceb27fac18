
/*
 * Holds descriptive data for a university: name, short name, city, country and nation, linked to
 * one Competitor. It adds no behaviour beyond its DomainObject<int> base.
 */
namespace MelbeVex.Infrastructure.DomainModel.Athletes
{
    public class University : DomainObject<int>
    {
        public virtual string City { get; set; }
        public virtual Competitor Competitor { get; set; }
        public virtual string Country { get; set; }
        public virtual string Name { get; set; }
        public virtual Nation Nation { get; set; }
        public virtual string ShortName { get; set; }
    }
}
