/*
 * Produces the ODF competitorMedalType for a medal-winning competitor. CreateCompetitorFor stores
 * the category and its parent event, then Accept routes to the Visit overload for the competitor's
 * kind, which reads that event for accreditation codes and membership. Every variant carries Order
 * "1". Couples and singles get two or one athlete elements, while teams get their non-IRM members
 * split into athletes and couples, each tagged with medal participation data derived from the
 * member's category. Descriptions are added regardless of message type.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
  public class CompetitorMedal : ICompetitorMedal, ICompetitorVisitor<competitorMedalType>
  {
    private Category _category;
    private CompetitionEvent _competitionEvent;
    public IAthleteDescription AthleteDescription { get; set; }
    public ICompetitorDescription CompetitorDescription { get; set; }
    public IPrintNamesGenerator PrintNamesGenerator { get; set; }
    public ITeamOfTeams TeamOfTeams { get; set; }

    /// <summary>
    /// This is the entry point, since the Visit methods read the _competitionEvent set here.
    /// </summary>
    public competitorMedalType CreateCompetitorFor(Infrastructure.DomainModel.Athletes.Competitor competitor,
      Category category)
    {
      _category = category;
      _competitionEvent = _category.ParentEvent;
      return competitor.Accept(this);
    }

    public competitorMedalType Visit(Couple couple)
    {
      // Couple and single codes are looked up by competition setting, whereas teams and athlete
      // elements use the event overload.
      competitorMedalType competitorMedal = new competitorMedalType
      {
        Type = competitorTypeType.T,
        Organisation = couple.GetNocCode(),
        Code = couple.GetAccreditation(_competitionEvent.CompetitionSetting)?.AccreditationId,
        Description = CompetitorDescription.GetCompetitorDescription(couple),
        Order = "1"
      };
      var lady = CreateAthleteResultType(couple.Lady);
      // The lady takes the default order 1 and the man order 2.
      var man = CreateAthleteResultType(couple.Man, 2);

      competitorMedal.Composition = new compositionResultsType
      {
        Athlete = new[] { lady, man }
      };
      return competitorMedal;
    }

    public competitorMedalType Visit(Single single)
    {
      competitorMedalType competitorMedal = new competitorMedalType();

      var athlete = CreateAthleteResultType(single.Person);
      competitorMedal.Composition = new compositionResultsType
      {
        Athlete = new[] { athlete }
      };

      competitorMedal.Type = competitorTypeType.A;
      competitorMedal.Code = single.Person.GetAccreditation(_competitionEvent.CompetitionSetting)?.AccreditationId;
      competitorMedal.Organisation = single.GetNocCode();
      competitorMedal.Order = "1";
      competitorMedal.Bib = null;

      return competitorMedal;
    }

    public competitorMedalType Visit(Team team)
    {
      // The team's organisation comes from the team for this event rather than from GetNocCode as
      // for the other kinds, and its name from the names generator.
      competitorMedalType competitorMedal = new competitorMedalType
      {
        Code = team.GetAccreditation(_competitionEvent)?.AccreditationId,
        Order = "1",
        Organisation = team.GetOrganization(_competitionEvent),
        Description = new competitorDescriptionType
        {
          TeamName = PrintNamesGenerator.GetNameLongFrom(team)
        },
        Type = competitorTypeType.T,
        Bib = null
      };
      var listOfTeamMembers = team.GetParticipatingTeamMembers(_competitionEvent);

      List<athleteResultsType> listOfSingles = new List<athleteResultsType>();
      List<teamofteamscompositionType> listOfCouples = new List<teamofteamscompositionType>();
      int singleOrder = 1;
      int coupleOrder = 1;

      foreach (var teamMember in listOfTeamMembers)
      {
        // Members flagged with an IRM are skipped before numbering, so they use up no order
        // number: with members Single, IRM Single, Single the athletes get orders 1 and 2.
        if (teamMember.Key.HasTeamMemberIrm())
        {
          continue;
        }
        switch (teamMember.Key.Competitor)
        {
          case Single single:
            var athleteResultType = CreateAthleteResultType(single.Person, singleOrder);
            athleteResultType.ExtAthMedals = CreateMedalParticipation(teamMember);
            listOfSingles.Add(athleteResultType);
            singleOrder++;
            break;
          case Couple couple:
            var teamResultType = CreateCoupleResultType(couple, coupleOrder, team);
            teamResultType.ExtCompMedals = CreateMedalParticipation(teamMember);
            listOfCouples.Add(teamResultType);
            coupleOrder++;
            break;
        }
      }


      competitorMedal.Composition = new compositionResultsType
      {
        Athlete = listOfSingles.ToArray(),
        Team = listOfCouples.ToArray()
      };
      return competitorMedal;
    }

    public competitorMedalType Visit(SynchronizedTeam synchronizedTeam)
    {
      // Only header fields are filled here, and the TeamName comes from GetNation instead of the
      // names generator.
      return new competitorMedalType
      {
        Code = synchronizedTeam.GetAccreditation(_competitionEvent)?.AccreditationId,
        Order = "1",
        Organisation = synchronizedTeam.GetNocCode(),
        Description = new competitorDescriptionType
        {
          TeamName = synchronizedTeam.GetNation()
        },
        Type = competitorTypeType.T,
        Bib = null
      };
    }

    private athleteResultsType CreateAthleteResultType(Person person, int order = 1)
    {
      // The order is written with plain ToString, so 2 becomes "2".
      return new athleteResultsType
      {
        Description = AthleteDescription.GetAthleteDescription(person),
        Order = order.ToString(),
        Code = person.GetAccreditation(_competitionEvent)?.AccreditationId,
        Bib = null
      };
    }

    private teamofteamscompositionType CreateCoupleResultType(Couple couple, int coupleOrder, Team team)
    {
      return TeamOfTeams.CreateTeam(couple, coupleOrder, team.Accreditations.FirstOrDefault().Key);
    }

    /// <summary>
    /// The pair's Value is the member's category; a null category makes the switch input null and
    /// falls to the default case.
    /// </summary>
    private static extendedDataType[] CreateMedalParticipation(KeyValuePair<TeamMember, Category> competitor)
    {
      IList<extendedDataType> extendedDataTypes = new List<extendedDataType>();

      // Each listed category type maps to two codes that become the first and third constructor
      // arguments of one extendedDataType.
      var medalParticipation = competitor.Value?.Type switch
      {
        Category.Types.MEN_COMPETITION => new string[2] { "EAM", "M" },
        Category.Types.MEN_ALL_ROUND => new string[2] { "EAM", "L" },
        Category.Types.GIRLS_COMPETITION => new string[2] { "ECM", "P" },
        Category.Types.WOMEN_COMPETITION => new string[2] { "ECM", "SI" },
        Category.Types.GIRLS_ALL_ROUND => new string[2] { "ECM", "ID" },
        Category.Types.WOMEN_ALL_ROUND => new string[2] { "ECM", "SS" },
        _ => new string[2] { string.Empty, string.Empty }
      };

      // The default empty pair yields null, so no extended medal data is attached for category
      // types not listed.
      if (string.IsNullOrEmpty(medalParticipation[0]) || string.IsNullOrEmpty(medalParticipation[1]))
        return null;

      // For example, MEN_COMPETITION produces a single element built from "EAM", "DISCIP" and "M".
      extendedDataTypes.Add(new extendedDataType(medalParticipation[0], "DISCIP", medalParticipation[1]));

      return extendedDataTypes.ToArray();
    }
  }
}
