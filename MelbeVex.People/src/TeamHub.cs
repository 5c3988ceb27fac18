/*
 * Handles team operations over SignalR: deleting, reading, listing and saving teams, saving their
 * member lists, and clearing modification markers. Each method opens its own NHibernate session
 * and transaction from SessionManager, loads or builds Team entities, and maps them to DTOs
 * through Mapper; display names come from PrintNamesGenerator. DeleteTeam, GetTeamById,
 * RemoveModificationIndicator, SaveTeam and SaveTeamMembers commit at the end, while GetTeamList
 * and GetTeamMembers roll back. SaveTeamMembers rebuilds the member list and then runs the
 * withdrawal and per-category count checks. If a check throws, the transaction is disposed without
 * a commit.
 */
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Exception;
using Microsoft.AspNetCore.SignalR;
using NHibernate;
using NHibernate.Linq;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Teams;
using ServiceContracts.Settings;
using System.Collections.Generic;
using System.Linq;
using CategoryTypeDto = ServiceContracts.Events.Categories.CategoryTypeDto;

namespace MelbeVex.People
{
  [AuthorizeClients(Clients = "FullAccess")]
  public class TeamHub : Hub, ITeamService
  {
    #region Properties

    /// <summary>
    /// The four properties are assigned from outside and are used without null checks, so all of
    /// them must be set before any hub method runs.
    /// </summary>
    public IMapper Mapper { get; set; }
    public IPrintNamesGenerator PrintNamesGenerator { get; set; }
    public ISessionManager SessionManager { get; set; }
    public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; }

    #endregion

    #region ITeamService Members

    /// <summary>
    /// Deletion is refused when the team still has entries in any category of any competition it is
    /// accredited in. Instead the response lists those entries as "EventName/CategoryName", so an
    /// empty Participations list means the team was deleted.
    /// </summary>
    public DeleteTeamResponse DeleteTeam(DeleteTeamRequest request)
    {
      using (ISession session = SessionManager.GetSession())
      using (ITransaction tr = session.BeginTransaction())
      {
        // Load returns an NHibernate proxy, so an unknown id fails only when the team is first
        // touched, here in the accreditation walk.
        Team team = session.Load<Team>(request.Id.Id);
        List<string> entries = team.Accreditations.Keys.SelectMany(x => x.Competitions)
                                                        .SelectMany(x => x.Categories)
                                                        .SelectMany(x => x.Entries)
                                                        .Select(entry => new { entry, entryTeam = entry.Competitor as Team })
                                                        .Where(foundTeam => foundTeam.entryTeam != null)
                                                        .Where(foundTeam => foundTeam.entryTeam.Id == team.Id)
                                                        .Select(foundTeam => foundTeam.entry.Category.ParentEvent.Name + "/" + foundTeam.entry.Category.Name).ToList();

        // For example, one entry in category "B" of event "A" yields ["A/B"]; the transaction is
        // rolled back and the team stays.
        if (entries.Any())
        {
          tr.Rollback();
        }
        else
        {
          session.Delete(team);
          tr.Commit();
        }

        return new DeleteTeamResponse { Id = request.Id, Participations = entries };
      }
    }

    public GetTeamByIdResponse GetTeamById(GetTeamByIdRequest request)
    {
      GetTeamByIdResponse response = new GetTeamByIdResponse();

      using (ISession session = SessionManager.GetSession())
      using (ITransaction transaction = session.BeginTransaction())
      {
        Team team = session.Load<Team>(request.Team.Id);
        response.Team = Mapper.Map<TeamDto>(team);
        // The display name is set after mapping, so it overrides whatever the mapper put there.
        response.Team.DisplayName = PrintNamesGenerator.GetNameLongFrom(team);
        transaction.Commit();
      }

      return response;
    }

    public GetTeamListResponse GetTeamList(ListFilterRequest request)
    {
      GetTeamListResponse response = new GetTeamListResponse { Teams = new List<TeamDto>() };

      using (ISession session = SessionManager.GetSession())
      using (ITransaction transaction = session.BeginTransaction())
      {
        // QueryOver turns Take and Skip into the row limit and the first row, so their order does
        // not matter; Count 20 with StartIndex 40 returns the rows at zero-based positions 40 to
        // 59.
        IList<Team> teams = session.QueryOver<Team>().Take(request.Count).Skip(request.StartIndex).List();

        if (teams.Count == 0)
        {
          // Returning inside the using block disposes the transaction without a commit, which
          // NHibernate treats as a rollback.
          return response;
        }
        Dictionary<int, TeamRank> ranks = new Dictionary<int, TeamRank>();

        // All competition events are loaded and filtered in memory; the first one that is a team
        // competition in the current setting is used.
        CompetitionEvent currentTeamEvent = session.QueryOver<CompetitionEvent>().List().FirstOrDefault(e => e.IsTeamCompetition && e.CompetitionSetting.IsCurrent);
        Segment lastSegment = currentTeamEvent?.GetLastSegmentShort();

        if (lastSegment != null)
        {
          // The calculator comes from the factory and is handed back through the factory's
          // Dispose. Ranks are keyed by team id, and ToDictionary throws if two ranks share a team
          // id.
          ITeamRankingCalc calc = TeamRankingCalcFactory.Create(lastSegment);
          ranks = calc.Calculate().ToDictionary(r => r.Team.Id, r => r);
          TeamRankingCalcFactory.Dispose(calc);
        }

        foreach (Team team in teams)
        {
          TeamDto dto = Mapper.Map<TeamDto>(team);
          dto.DisplayName = PrintNamesGenerator.GetNameLongFrom(team);

          // Teams without a rank, or all teams when there is no current team event or segment,
          // keep the IsQualified value produced by mapping.
          if (ranks.TryGetValue(team.Id, out TeamRank rank))
          {
            dto.IsQualified = rank.FinalReached;
          }

          response.Teams.Add(dto);
        }
        // Nothing was changed, so the transaction is rolled back rather than committed.
        transaction.Rollback();
      }

      return response;
    }

    public GetTeamMembersResponse GetTeamMembers(GetTeamMembersRequest request)
    {
      GetTeamMembersResponse response = new GetTeamMembersResponse();

      using (ISession session = SessionManager.GetSession())
      using (ITransaction transaction = session.BeginTransaction())
      {
        Team team = session.Load<Team>(request.Team.Id);
        response.Team = Mapper.Map<TeamDetailsDto>(team);
        transaction.Rollback();
      }

      return response;
    }

    /// <summary>
    /// Clears the modification marker on every team accredited in the given competition's setting.
    /// The changed teams are tracked by the session and written on commit without an explicit
    /// update call.
    /// </summary>
    public Response RemoveModificationIndicator(RemoveModificationIndicatorRequest request)
    {
      using (ISession session = SessionManager.GetSession())
      using (ITransaction tr = session.BeginTransaction())
      {
        CompetitionEvent competitionEvent = session.Load<CompetitionEvent>(request.CompetitionIdentifier.Id);

        foreach (Team team in competitionEvent.CompetitionSetting.TeamAccreditations.Keys.Where(x => !string.IsNullOrEmpty(x.ModificationIndicator)))
        {
          team.ModificationIndicator = string.Empty;
        }

        tr.Commit();
      }

      return new Response();
    }

    public SaveTeamResponse SaveTeam(SaveTeamRequest request)
    {
      SaveTeamResponse response = new SaveTeamResponse();

      using (ISession session = SessionManager.GetSession())
      using (ITransaction transaction = session.BeginTransaction())
      {
        // An id of 0 marks a new team; any other id is fetched with Get.
        Team team = request.Team.Id == 0 ? new Team() : session.Get<Team>(request.Team.Id);

        Mapper.Map(request.Team, team);

        // A null NocCode keeps whatever nation the team already has after mapping. Club is handled
        // differently: a null or empty value removes the club.
        if (request.Team.NocCode != null)
        {
          team.Nation = session.Get<Nation>(request.Team.NocCode);
        }

        team.Club = string.IsNullOrEmpty(request.Team.Club) ? null : session.Get<Club>(request.Team.Club);

        session.SaveOrUpdate(team);

        response.Team = Mapper.Map<TeamDto>(team);
        response.Team.DisplayName = PrintNamesGenerator.GetNameLongFrom(team);

        transaction.Commit();
      }

      return response;
    }

    public SaveTeamMembersResponse SaveTeamMembers(SaveTeamMembersRequest request)
    {
      SaveTeamMembersResponse response;

      using (ISession session = SessionManager.GetSession())
      using (ITransaction transaction = session.BeginTransaction())
      {
        // The member list is cleared and rebuilt from the request, so any member missing from the
        // request is removed.
        Team team = session.Get<Team>(request.Team.Id);
        team.Members.Clear();

        // Picks the accreditation whose setting is current. With no such accreditation the default
        // pair yields a null key, and the count check then applies a limit of one for every
        // category.
        CompetitionSetting currentCompetitionSetting = team.GetAccreditations().FirstOrDefault(pair => pair.Key.IsCurrent).Key;

        foreach (TeamMemberDto requestMember in request.Members)
        {
          Competitor competitor = GetCompetitor(requestMember, session);
          TeamMember member = team.AddTeamMember(competitor, Mapper.Map<Category.Types>(requestMember.Type));
          Mapper.Map(requestMember, member);
          // Runs after mapping, so the status checked is the one sent in the request.
          CheckEntryWithdrawnStatus(member);
        }

        // Runs only after all members are added, because the limits apply to the totals per
        // category.
        TeamIsConsistentCheck(currentCompetitionSetting, team.Members.Values);

        response = Mapper.Map<SaveTeamMembersResponse>(team);

        session.SaveOrUpdate(team);

        transaction.Commit();
      }

      return response;
    }

    /// <summary>
    /// Throws when the member's status is EntryWithdrawn and the team already has results in a
    /// category of the member's participation type. For example, a Men member marked withdrawn
    /// while the team's Men entry has one result fails.
    /// </summary>
    private static void CheckEntryWithdrawnStatus(TeamMember teamMember)
    {
      if (teamMember.Team.EntriesInCategories.Where(entry => entry.Category.Type == teamMember.ParticipationType).ToList().Any(entry => entry.Results.Count > 0 && teamMember.Status == EntryStatus.EntryWithdrawn))
      {
        throw new EntryWithdrawnCanNotBeSetException();
      }
    }

    /// <summary>
    /// For Ladies and Men, the id names a Person whose gender must match the type, and that
    /// person's Single is returned. For every other type, the id is loaded as a Couple.
    /// </summary>
    private static Competitor GetCompetitor(TeamMemberDto requestMember, ISession session)
    {
      switch (requestMember.Type)
      {
        case CategoryTypeDto.Ladies:
        case CategoryTypeDto.Men:
          Person person = session.Load<Person>(requestMember.Competitor.Id);
          bool isMens = requestMember.Type == CategoryTypeDto.Men;

          if ((isMens && person.Gender != Gender.Male) || (!isMens && person.Gender != Gender.Female))
          {
            throw new EntryDoesNotMatchException();
          }

          // Creates and saves the person's Single the first time it is needed, so the member
          // refers to a persisted competitor.
          if (person.Single == null)
          {
            person.Single = new Single(person);
            session.Save(person.Single);
          }

          return person.Single;

        default:
          Couple couple = session.Load<Couple>(requestMember.Competitor.Id);
          return couple;
      }
    }

    /// <summary>
    /// Checks the four category types in turn; the first one that breaks its limit throws.
    /// </summary>
    private static void TeamIsConsistentCheck(CompetitionSetting competitionSetting, ICollection<TeamMember> teamMembers)
    {
      TeamIsConsistentCheck(competitionSetting, teamMembers, Category.Types.Ladies);
      TeamIsConsistentCheck(competitionSetting, teamMembers, Category.Types.Men);
      TeamIsConsistentCheck(competitionSetting, teamMembers, Category.Types.Pairs);
      TeamIsConsistentCheck(competitionSetting, teamMembers, Category.Types.IceDance);
    }

    private static void TeamIsConsistentCheck(CompetitionSetting competitionSetting, ICollection<TeamMember> teamMembers, Category.Types categoryType)
    {
      int counterInFinal = teamMembers.Count(member => member.ParticipationType == categoryType && member.IsInFinal);
      int counterInQualification = teamMembers.Count(member => member.ParticipationType == categoryType && member.IsInQualification);

      // Ladies and Men allow two members each only under the World Team Trophy. Every
      // other case allows one. Final and qualification are counted separately, so a single member
      // may count toward both.
      int limit = (categoryType == Category.Types.Ladies || categoryType == Category.Types.Men) && competitionSetting != null && competitionSetting.CompetitionType == CompetitionType.IsuWorldTeamTrophy ? 2 : 1;

      // For example, under the World Team Trophy three Ladies in the final gives 3 > 2 and throws,
      // and two Pairs in qualification gives 2 > 1 and throws.
      if (counterInFinal > limit || counterInQualification > limit)
      {
        throw new EntryParticipationDoesNotMatch();
      }
    }

    #endregion
  }
}
