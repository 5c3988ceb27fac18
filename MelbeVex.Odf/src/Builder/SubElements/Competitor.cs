/*
 * Turns a domain competitor into an ODF competitorResultsType and picks the element's shape by
 * competitor kind through a visitor. Each CreateCompetitorFor overload first stores the entry, its
 * category's parent event, the competition setting and possibly a segment and time entry in
 * fields. It then calls Accept so that the matching Visit method reads those fields. The Visit
 * methods depend on that state, so they are reached through a CreateCompetitorFor call, and each
 * call overwrites what the previous one left. Descriptions are attached only for message types
 * other than DT_CURRENT, and event unit entries only when a segment was stored.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.Builder.SubElements.Interfaces;

namespace MelbeVex.Odf.Builder.SubElements.Competitors
{
  public class Competitor : SubElementBase, ICompetitor, ICompetitorVisitor<competitorResultsType, Infrastructure.DomainModel.Athletes.Competitor>
  {
    /// <summary>
    /// Kept for its MessageType, which decides whether description elements are written.
    /// </summary>
    private readonly OdfMessageParameter _odfMessageParameter;
    private CompetitionEvent _competitionEvent;
    private CompetitionSetting _competitionSetting;
    private Infrastructure.DomainModel.Competition.Entry _entry;
    private bool _onlyCurrentCompetitor;
    /// <summary>
    /// Null when the element is built from an entry alone; every Visit that adds event unit entries
    /// checks it first.
    /// </summary>
    private Segment _segment;
    private TimeEntry _timeEntry;

    public IAthleteDescription AthleteDescription { get; set; }
    public ICompetitorDescription CompetitorDescription { get; set; }
    public IEventUnitEntry EventUnitEntry { get; set; }
    public ITeamOfTeams TeamOfTeams { get; set; }

    public Competitor(OdfMessageParameter odfMessageParameter) : base(odfMessageParameter)
    {
      _odfMessageParameter = odfMessageParameter;
    }

    /// <summary>
    /// Result-driven path: takes the segment and entry from the result and sets the only-current
    /// flag, so a team is narrowed to the member competing in that segment. The visitor is chosen
    /// by the entry's competitor, while the result's competitor is passed along as the argument.
    /// </summary>
    public competitorResultsType CreateCompetitorFor(CompetitorResult competitorResult, TimeEntry timeEntry)
    {
      _segment = competitorResult.ParentSegment;
      _entry = competitorResult.Entry;
      _competitionEvent = _entry.Category.ParentEvent;
      _competitionSetting = _competitionEvent.CompetitionSetting;
      _timeEntry = timeEntry;
      _onlyCurrentCompetitor = true;
      return _entry.Competitor.Accept(this, competitorResult.Competitor);
    }

    /// <summary>
    /// Entry-only path: clears the segment, so no event unit entries are produced, and lists a
    /// team's full participating membership. _timeEntry is not set here because it is read only
    /// when a segment exists.
    /// </summary>
    public competitorResultsType CreateCompetitorFor(Infrastructure.DomainModel.Competition.Entry entry, Infrastructure.DomainModel.Athletes.Competitor competitor)
    {
      _segment = null;
      _entry = entry;
      _competitionEvent = _entry.Category.ParentEvent;
      _competitionSetting = _competitionEvent.CompetitionSetting;
      _onlyCurrentCompetitor = false;
      return entry.Competitor.Accept(this, competitor);
    }

    public competitorResultsType Visit(Couple couple, Infrastructure.DomainModel.Athletes.Competitor competitor)
    {
      competitorResultsType competitorResults = new competitorResultsType
      {
        Type = competitorTypeType.T,
        TypeSpecified = true,
        Organisation = couple.GetNocCode(),
        Code = GetCode(couple, _competitionSetting),
        Bib = null
      };
      if (_odfMessageParameter.MessageType != documentTypeType.DT_CURRENT)
      {
        competitorResults.Description = CompetitorDescription.GetCompetitorDescription(couple);
      }

      // The lady always gets order 1 and the man order 2, so the two athletes appear in a fixed
      // sequence.
      var lady = CreateAthlete(couple.Lady, 1);
      var man = CreateAthlete(couple.Man, 2);

      competitorResults.Composition = new compositionResultsType
      {
        Athlete = new[] { lady, man }
      };

      if (_segment != null)
      {
        // The null-conditional leaves EventUnitEntry null when no provider is set.
        competitorResults.EventUnitEntry = EventUnitEntry?.GetEventUnitEntryTypeList(_entry, _segment, _timeEntry).ToArray();
      }

      return competitorResults;
    }

    public competitorResultsType Visit(Single single, Infrastructure.DomainModel.Athletes.Competitor competitor)
    {
      competitorResultsType competitorResults = new competitorResultsType();

      var athlete = CreateAthlete(single.Person);
      competitorResults.Composition = new compositionResultsType
      {
        Athlete = new[] { athlete }
      };

      competitorResults.Type = competitorTypeType.A;
      competitorResults.TypeSpecified = true;
      competitorResults.Code = GetCode(single, _competitionSetting);
      competitorResults.Organisation = single.GetNocCode();
      competitorResults.Bib = null;

      // For a single athlete the event unit entries go on the athlete element rather than on the
      // competitor.
      if (_segment != null)
      {
        athlete.EventUnitEntry = EventUnitEntry?.GetEventUnitEntryTypeList(_entry, _segment, _timeEntry).ToArray();
      }

      return competitorResults;
    }

    public competitorResultsType Visit(Team team, Infrastructure.DomainModel.Athletes.Competitor competitor)
    {
      // Re-enters this visitor with the team member taking part in the segment, so the result
      // takes that member's shape; returns null when no such member is found.
      if (_onlyCurrentCompetitor)
      {
        var participatingCompetitor = team.GetParticipatingCompetitor(_segment, competitor);
        return participatingCompetitor?.Accept(this, competitor);
      }

      competitorResultsType competitorResults = new competitorResultsType();
      List<athleteResultsType> listOfSingles = new List<athleteResultsType>();
      List<teamofteamscompositionType> listOfCouples = new List<teamofteamscompositionType>();
      // Singles and couples are numbered independently: members Single, Couple, Single yield
      // athletes with orders 1 and 2 and a couple with order 1.
      int singleOrder = 1;
      int coupleOrder = 1;

      foreach (var teamMembers in team.GetParticipatingTeamMembers(_competitionEvent))
      {

        // Member competitors other than Single or Couple fall through the switch and are left out
        // of the composition.
        switch (teamMembers.Key.Competitor)
        {
          case Single single:
            listOfSingles.Add(CreateAthlete(single.Person, singleOrder));
            singleOrder++;
            break;
          case Couple couple:
            listOfCouples.Add(CreateCouple(couple, coupleOrder, team));
            coupleOrder++;
            break;
        }
      }

      competitorResults.Composition = new compositionResultsType
      {
        Athlete = listOfSingles.ToArray(),
        Team = listOfCouples.ToArray()
      };
      competitorResults.Type = competitorTypeType.T;
      competitorResults.TypeSpecified = true;
      competitorResults.Organisation = team.GetNocCode();
      competitorResults.Code = GetCode(team, _competitionSetting);
      competitorResults.Bib = null;
      if (_odfMessageParameter.MessageType != documentTypeType.DT_CURRENT)
      {
        competitorResults.Description = CompetitorDescription.GetCompetitorDescription(team);
      }

      return competitorResults;
    }

    public competitorResultsType Visit(SynchronizedTeam synchronizedTeam,
      Infrastructure.DomainModel.Athletes.Competitor competitor)
    {
      competitorResultsType competitorResults = new competitorResultsType
      {
        Code = GetCode(synchronizedTeam, _competitionSetting),
        Type = competitorTypeType.T,
        TypeSpecified = true,
        Organisation = synchronizedTeam.GetNocCode(),
        Bib = null
      };

      if (_odfMessageParameter.MessageType != documentTypeType.DT_CURRENT)
      {
        competitorResults.Description = CompetitorDescription.GetCompetitorDescription(synchronizedTeam);
      }

      if (_segment != null)
      {
        competitorResults.EventUnitEntry = EventUnitEntry?.GetEventUnitEntryTypeList(_entry, _segment, _timeEntry)
          .ToArray();
      }

      return competitorResults;
    }
    /// <summary>
    /// The order defaults to 1 and is converted with ToOdfSortOrder; the code comes from the base
    /// class GetCode using the stored competition setting.
    /// </summary>
    private athleteResultsType CreateAthlete(Person person, int order = 1)
    {
      athleteResultsType athlete = new athleteResultsType
      {
        Order = order.ToOdfSortOrder(),
        Code = GetCode(person, _competitionSetting),
        Bib = null
      };
      if (_odfMessageParameter.MessageType != documentTypeType.DT_CURRENT)
      {
        athlete.Description = AthleteDescription.GetAthleteDescription(person);
      }

      return athlete;
    }

    /// <summary>
    /// The team's accreditation key comes from the first entry of its Accreditations, and
    /// TeamOfTeams builds the couple element itself.
    /// </summary>
    private teamofteamscompositionType CreateCouple(Couple couple, int coupleOrder, Team team)
    {
      return TeamOfTeams.CreateTeam(couple, coupleOrder, team.Accreditations.FirstOrDefault().Key);
    }
  }
}
