/*
 * Builds the ODF competitor description for team-like competitors by dispatching on the competitor
 * kind. Team, synchronized team and couple each get their long printable name as TeamName and,
 * when present, their federation ID as IFId. The attribute ties the class to result, ranking,
 * medallist and cumulative result messages.
 */
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
  [OdfMessageType(
    documentTypeType.DT_RESULT,
    documentTypeType.DT_RANKING,
    documentTypeType.DT_MEDALLISTS,
    documentTypeType.DT_CUMULATIVE_RESULT,
    documentTypeType.DT_MEDALLISTS_DISCIPLINE
  )]
  public partial class CompetitorDescription : ICompetitorDescription, ICompetitorVisitor<competitorDescriptionType>
  {
    public IPrintNamesGenerator PrintNamesGenerator { get; set; }

    public competitorDescriptionType GetCompetitorDescription(Infrastructure.DomainModel.Athletes.Competitor competitor)
    {
      // Accept calls back into the Visit overload that matches the competitor's runtime kind.
      return competitor.Accept(this);
    }

    public competitorDescriptionType Visit(Team team)
    {
      string teamName = PrintNamesGenerator.GetNameLongFrom(team);
      competitorDescriptionType competitorDescriptionType = new competitorDescriptionType { TeamName = teamName };
      string federationId = team.GetFederationId();
      // IFId stays unset when the federation ID is null or empty.
      if (!string.IsNullOrEmpty(federationId))
        competitorDescriptionType.IFId = federationId;
      return competitorDescriptionType;
    }

    public competitorDescriptionType Visit(SynchronizedTeam synchronizedTeam)
    {
      string teamName = PrintNamesGenerator.GetNameLongFrom(synchronizedTeam);
      competitorDescriptionType competitorDescriptionType = new competitorDescriptionType { TeamName = teamName };
      string federationId = synchronizedTeam.GetFederationId();
      if (!string.IsNullOrEmpty(federationId))
        competitorDescriptionType.IFId = federationId;
      return competitorDescriptionType;
    }

    public competitorDescriptionType Visit(Couple couple)
    {
      // A couple is described through the same TeamName field as teams, using the generator's long
      // name for the pair.
      string teamName = PrintNamesGenerator.GetNameLongFrom(couple);
      competitorDescriptionType competitorDescriptionType = new competitorDescriptionType { TeamName = teamName };
      string federationId = couple.GetFederationId();
      if (!string.IsNullOrEmpty(federationId))
        competitorDescriptionType.IFId = federationId;
      return competitorDescriptionType;
    }
  }
}
