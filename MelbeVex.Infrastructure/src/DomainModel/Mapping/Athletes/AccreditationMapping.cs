/*
 * Maps Accreditation as a component, stored as columns of its owning entity's table.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes
{
	public class AccreditationMapping : ComponentMapping<Accreditation>
	{
		public AccreditationMapping()
		{
			Property(accreditation => accreditation.AccreditationId);
			Property(accreditation => accreditation.AccreditationStatus);
			Property(accreditation => accreditation.MainFunctionId);
			ManyToOne(accreditation => accreditation.Setting, oneMapper =>
			{
				// The formula makes Setting read-only: NHibernate loads it from
				// CompetitionSetting_Id but never writes that column.
				oneMapper.Formula("CompetitionSetting_Id");
			});
		}
	}
}
