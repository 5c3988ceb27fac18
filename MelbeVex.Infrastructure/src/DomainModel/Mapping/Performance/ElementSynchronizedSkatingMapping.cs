/*
 * Maps ElementSynchronizedSkating as a union subclass in its own table, adding a Type column and a
 * one-to-many set of DifficultyCombination rows.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Performance
{
    public class ElementSynchronizedSkatingMapping : UnionSubclassMapping<ElementSynchronizedSkating>
    {
        public ElementSynchronizedSkatingMapping()
        {
            Table("ElementSynchronizedSkating");
            Property(skating => skating.Type);

            // Because the set is inverse, the DifficultyCombination side writes Element_Id.
            // DeleteOrphans also removes combinations taken out of the set, and the non-null key
            // means every combination needs an element.
            Set(skating => skating.DifficultyCombinations,
                mapper =>
                {
                    mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                    mapper.Inverse(true);
                    mapper.Key(keyMapper =>
                    {
                        keyMapper.Column("Element_Id");
                        keyMapper.Update(true);
                        keyMapper.NotNullable(true);
                    });
                },
                relation => relation.OneToMany(mapper =>
                {
                    mapper.Class(typeof(DifficultyCombination));
                }));
        }
    }
}
