/*
 * Builds the array of schema team officials for a couple, using the competition setting.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface ITeamOfficials
	{
		teamOfficialType[] GeTeamOfficials(Couple couple, CompetitionSetting competitionSetting);
	}
}
