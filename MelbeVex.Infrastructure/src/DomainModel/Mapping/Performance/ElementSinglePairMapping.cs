/*
 * Maps ElementSinglePair as a union subclass: its rows live in the ElementSinglesAndPairs table,
 * which also holds inherited columns, plus Type.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Performance
{
    public class ElementSinglePairMapping : UnionSubclassMapping<ElementSinglePair>
    {
        public ElementSinglePairMapping()
        {
            Table("ElementSinglesAndPairs");
            Property(pair => pair.Type);
        }
    }
}
