/*
 * Maps Club to its own table, keyed by ShortName.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes
{
	public class ClubMapping : ClassMapping<Club>
	{
		public ClubMapping()
		{
			// With the Assigned generator, the caller must set ShortName before saving, because
			// NHibernate never generates it.
			Id(x => x.ShortName,
			   mapper => mapper.Generator(NHibernate.Mapping.ByCode.Generators.Assigned));
			Property(x => x.Name);
			Property(x => x.Name2);
			Property(x => x.ExternalClubId);
		}
	}
}
