/*
 * Maps ElementIceDance as a union subclass, so its ElementIceDance table holds the inherited
 * columns plus Type.
 */
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Performance
{
    public class ElementIceDanceMapping : UnionSubclassMapping<DomainModel.Performance.ElementIceDance>
    {
        public ElementIceDanceMapping()
        {
            Table("ElementIceDance");
            Property(dance => dance.Type);          
        }
    }
}
