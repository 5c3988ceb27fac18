/*
 * Maps University through NHibernate mapping by code: hi/lo ids, four plain text columns, a unique
 * required link to its competitor and an optional link to its nation.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes
{
	public class UniversityMapping : ClassMapping<University>
    	{
    		public UniversityMapping()
    		{
                Id(uni => uni.Id, mapper => mapper.Generator(Generators.HighLow));

                Property(x => x.City);
                Property(x => x.Name);
                Property(x => x.ShortName);
                Property(x => x.Country);

                // Mapping for one-to-one relationship
                ManyToOne(x => x.Competitor, mapper =>
                {
                    // Unique ensures that there is a one-to-one relationship
                    mapper.Unique(true);

                    // Set NOT NULL on the FK
                    mapper.NotNullable(true);
                    mapper.Column("Competitor_Id_Fk");
                });

                // With no cascade, saving a university never saves or deletes its nation. Join
                // fetching loads the nation in the same SQL query through an outer join.
                ManyToOne(x => x.Nation, map =>
                {
                    map.Cascade(Cascade.None);
                    map.Column("Nation_Id");
                    map.Update(true);
                    map.Insert(true);
                    map.Fetch(FetchKind.Join);
                });
    		}
    	}
}
