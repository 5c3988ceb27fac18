/*
 * Builds an ODF_EXTENDED team composition for a couple, listing the lady with order 1 and the man
 * with order 2, each coded by accreditation ID in the event's competition setting.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
  public class Composition : IComposition
  {
    public teamcompositionType GetTeamMember(Couple couple, CompetitionEvent competitionEvent)
    {
      teamcompositionType team = new teamcompositionType()
      {
        Class = "ODF_EXTENDED"
      };

      // The code is null when the athlete has no accreditation for that setting.
      teamAthletecompositionType lady = new teamAthletecompositionType
      {
        Code = couple.Lady.GetAccreditation(competitionEvent.CompetitionSetting)?.AccreditationId,
        Order = 1,
        OrderSpecified = true
      };
      teamAthletecompositionType man = new teamAthletecompositionType
      {
        Code = couple.Man.GetAccreditation(competitionEvent.CompetitionSetting)?.AccreditationId,
        Order = 2,
        OrderSpecified = true
      };

      team.Athlete = new[] { lady, man };

      return team;
    }
  }
}
