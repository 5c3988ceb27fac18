/*
 * Maps ElementSoloIceDance as a union subclass: its rows live in the ElementSoloIceDance table,
 * which also holds inherited columns, plus Type.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Performance
{
    public class ElementSoloIceDanceMapping : UnionSubclassMapping<ElementSoloIceDance>
    {
        public ElementSoloIceDanceMapping()
        {
            Table("ElementSoloIceDance");
            Property(dance => dance.Type);
        }
    }
}
