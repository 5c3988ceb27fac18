/*
 * Builds feed participants, registrations and participant-to-participant relations for a
 * competition's entries and officials, and sends them through BusWrapper in bulk.
 * PublishAllEntries covers the individual categories first and the team categories second. It
 * sorts the entries and attaches season and personal best details and world rank details.
 * Competitor.Accept calls back into the Visit overloads here to collect member relations. Only
 * when every batch is built does it send participants, then registrations per event id, then
 * relations per participant id. UpdateSegmentEntries reads registrations back from the bus, swaps
 * the short or free best details and republishes them. Each season best ranking comes from a
 * calculator taken from SeasonBestRankingCalcFactory and returned to it once the results are in a
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZa.Feed.Infrastructure.Extensions;
using MelbeVex.Infrastructure.Common.Calculation;
using DomainModel_Athletes = MelbeVex.Infrastructure.DomainModel.Athletes;
using DomainModel_Competition = MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContract = DradeZa.Feed.ServiceContract;
using TsfFormatExtension = MelbeVex.TimingScoringFeed.Helper.TsfFormatExtension;
#nullable enable

namespace MelbeVex.TimingScoringFeed.Transport;

/// <summary>
/// Acts as the visitor that Competitor.Accept calls with this instance; the return value is the
/// relation array for that competitor, and an empty array means no relations are queued.
/// </summary>
public class TransportEventParticipants : TransportParticipantBase, ITransportEventParticipants,
  DomainModel_Athletes.ICompetitorVisitor<ServiceContract.Rel_Participant_Participant[], ParticipantParameter>
{
  /// <summary>
  /// Detail code for the season best order; it is written at Pos "0", "1" and "2" next to the
  /// SEASON_BEST_RANK detail at the same Pos.
  /// </summary>
  private const string SEASON_BEST_ORDER = "SB_ORDER";

  private const string SEASON_BEST_RANK = "SB_RANK";
  /// <summary>
  /// Detail code for world ranking points; unlike WORLD_RANK it is written with no Pos.
  /// </summary>
  private const string WORLD_POINTS = "RANK_PTS";

  #region Visitor

  /// <summary>
  /// Singles and synchronized teams publish no member relations. Couples and teams link to their
  /// members.
  /// </summary>
  public ServiceContract.Rel_Participant_Participant[] Visit(DomainModel_Athletes.Single single,
    ParticipantParameter parameter)
  {
    return Array.Empty<ServiceContract.Rel_Participant_Participant>();
  }

  public ServiceContract.Rel_Participant_Participant[] Visit(DomainModel_Athletes.Couple couple,
    ParticipantParameter parameter)
  {
    // Relations for a couple come from GetTeamMemberRelations and are copied into an array for the
    // caller.
    return GetTeamMemberRelations(parameter.CompetitionSetting, couple).ToArray();
  }

  public ServiceContract.Rel_Participant_Participant[] Visit(DomainModel_Athletes.Team team,
    ParticipantParameter parameter)
  {
    return GetTeamMemberRelations(parameter.CompetitionSetting, team).ToArray();
  }

  public ServiceContract.Rel_Participant_Participant[] Visit(DomainModel_Athletes.SynchronizedTeam synchronizedTeam,
    ParticipantParameter parameter)
  {
    return Array.Empty<ServiceContract.Rel_Participant_Participant>();
  }

  #endregion

  #region Populate

  /// <summary>
  /// Collects everything before any bus call so that a team category sharing an event id with an
  /// earlier batch can be merged into it. Participants are collected in allParticipants,
  /// registration batches keyed by event id in allRegistrations, and relation arrays keyed by
  /// participant id in allRelations and allTeamMemberRelations.
  /// </summary>
  public void PublishAllEntries(DomainModel_Competition.CompetitionSetting competitionSetting)
  {
    List<ServiceContract.Participant> allParticipants = new List<ServiceContract.Participant>();
    List<Tuple<ServiceContract.Registration[], string>> allRegistrations =
      new List<Tuple<ServiceContract.Registration[], string>>();
    List<Tuple<ServiceContract.Rel_Participant_Participant[], string>> allRelations =
      new List<Tuple<ServiceContract.Rel_Participant_Participant[], string>>();

    // Publish individual competitions
    foreach (DomainModel_Competition.Category category in competitionSetting.GetNonTeamCompetition()?.Categories ??
                                                          new HashSet<DomainModel_Competition.Category>())
    {
      var registrations = new List<ServiceContract.Registration>();
      // Every registration built in this loop points to this event id, and the batch for the
      // category is stored under it.
      string eventId = GetEventId(category);
      // Entries are ordered by world rank at the category level. A missing or zero rank sorts as
      // int.MaxValue. For example, ranks 3, 0 and 1 come out as 1, 3 and then the unranked one,
      // with ties broken by NOC sort code and then by name. The query is lazy and runs when the
      // foreach below enumerates it.
      var entries = category.Entries
        .Where(x => x.Status != DomainModel_Competition.EntryStatus.EntryWithdrawn)
        .OrderBy(entry => (entry.Competitor?.Statistic?.GetWorldRank(category.Level) ?? 0) > 0
          ? entry.Competitor.Statistic.GetWorldRank(category.Level)
          : int.MaxValue)
        .ThenBy(entry => entry.Competitor.GetNocSortCode())
        .ThenBy(entry => entry.Competitor.GetName());

      ISeasonBestRankingCalc seasonBestRankingCalc = SeasonBestRankingCalcFactory.Create();
      // Rankings are computed over the non-withdrawn entries, which are the ones published.
      var competitors = category.Entries
        .Where(x => x.Status != DomainModel_Competition.EntryStatus.EntryWithdrawn)
        .Select(entry => entry.Competitor);
      var rankings = seasonBestRankingCalc.Calculate(competitors)
        .ToList();
      // The calculator is returned to the factory as soon as the rankings are materialised by
      // ToList.
      SeasonBestRankingCalcFactory.Dispose(seasonBestRankingCalc);

      // The one-based position in the sorted order; it becomes the Pos of the WORLD_RANK detail.
      // It is read before being incremented, so the first entry gets 1 and the next gets 2.
      int rankOrder = 1;
      foreach (DomainModel_Competition.Entry entry in entries)
      {
        DomainModel_Athletes.Competitor competitor = entry.Competitor;

        DomainModel_Athletes.Statistic statistic = competitor.Statistic;

        ServiceContract.Participant participant = GetParticipantTransport(competitionSetting, competitor);
        allParticipants.Add(participant);
        // Null when the calculator returned no ranking for this competitor; the SB_RANK and
        // SB_ORDER details are then left out.
        SeasonBestRank? rank = rankings.FirstOrDefault(rank => rank.CompetitorId.Equals(competitor.Id));
        // Only a Single registers as ATHLETE; couples, teams and synchronized teams all register
        // as TEAM.
        ServiceContract.Registration registration = new ServiceContract.Registration
        {
          ParticipantId = participant.ParticipantId,
          TournamentNodeId = eventId,
          Type = entry.Competitor is DomainModel_Athletes.Single
            ? ServiceContract.RegistrationTypeKind.ATHLETE
            : ServiceContract.RegistrationTypeKind.TEAM,
          Status = GetEntryStatus(entry.Status)
        };

        IEnumerable<ServiceContract.BaseExtension> serviceExtensions
          = GetRegistrationDetails(statistic, rank, category, rankOrder++);
        registration.Details.AddRange(serviceExtensions);
        registrations.Add(registration);

        var parameters = new ParticipantParameter { CompetitionSetting = competitionSetting };
        // Singles and synchronized teams return empty arrays from the Visit overloads, so only
        // couples and teams reach the Length check with relations.
        ServiceContract.Rel_Participant_Participant[] relations =
          entry.Competitor.Accept<ServiceContract.Rel_Participant_Participant[], ParticipantParameter>(this, parameters);

        if (relations.Length != 0)
        {
          allRelations.Add(Tuple.Create(relations, participant.ParticipantId));
        }
      }

      // A category with no remaining entries still adds a batch, with an empty array, under its
      // event id.
      allRegistrations.Add(new Tuple<ServiceContract.Registration[], string>(registrations.ToArray(), eventId));
    }

    // Publish team competition
    List<Tuple<ServiceContract.Rel_Participant_Participant[], string>> allTeamMemberRelations =
      new List<Tuple<ServiceContract.Rel_Participant_Participant[], string>>();
    // A missing team competition gives an empty set, so the team loop does nothing.
    ISet<DomainModel_Competition.Category> teamCategories = competitionSetting.GetTeamCompetition()?.Categories ??
                                                            new HashSet<DomainModel_Competition.Category>();
    bool isFirst = true;

    foreach (DomainModel_Competition.Category category in teamCategories)
    {
      var registrations = new List<ServiceContract.Registration>();
      string eventId = GetEventId(category);

      // Materialised because the entries are enumerated twice: once to gather members and once to
      // build registrations.
      var entries = category.Entries.Where(x => x.Status != DomainModel_Competition.EntryStatus.EntryWithdrawn).ToList();

      var qualificationTeamMembers = new List<DomainModel_Athletes.Competitor>();
      var finalTeamMembers = new List<DomainModel_Athletes.Competitor>();
      // A non-team competitor yields null here. The null-forgiving AddRange assumes every entry in
      // a team category is a Team.
      foreach (var team in entries.Select(entry => entry.Competitor as DomainModel_Athletes.Team))
      {
        // A member joins the qualification pool only if its ParticipationType equals this
        // category's type and it is flagged for qualification; the final pool below uses the final
        // flag instead.
        qualificationTeamMembers.AddRange(team?.Members
          .Where(pair => pair.Value.ParticipationType == category.Type && pair.Value.IsInQualification)
          .Select(pair => pair.Key)!);
        finalTeamMembers.AddRange(team?.Members
          .Where(pair => pair.Value.ParticipationType == category.Type && pair.Value.IsInFinal)
          .Select(pair => pair.Key)!);
      }

      ISeasonBestRankingCalc seasonBestRankingCalc = SeasonBestRankingCalcFactory.Create();
      // Short-segment ranks are taken among qualification members and free-segment ranks among
      // final members. The same calculator instance is used for both sets.
      var qualificationRankings =
        seasonBestRankingCalc.Calculate(qualificationTeamMembers).ToList();
      var finalRankings =
        seasonBestRankingCalc.Calculate(finalTeamMembers).ToList();
      SeasonBestRankingCalcFactory.Dispose(seasonBestRankingCalc);

      foreach (var entry in entries)
      {
        var competitor = entry.Competitor;
        // Team entries themselves are registered only under the first team category, so each team
        // participant and its member relations are sent once even though the team appears in every
        // team category.
        if (isFirst)
        {
          // The team participant itself; members are added further down in this same iteration.
          ServiceContract.Participant participant = GetParticipantTransport(competitionSetting, competitor);
          allParticipants.Add(participant);
          var registration = new ServiceContract.Registration
          {
            ParticipantId = participant.ParticipantId,
            TournamentNodeId = eventId,
            Type = ServiceContract.RegistrationTypeKind.TEAM,
            Status = GetEntryStatus(entry.Status)
          };
          // The team registration carries only the Entry marker and no best or rank statistics.
          registration.Details.Add(new ServiceContract.BaseExtension
          {
            Type = MARKER,
            Code = "Entry",
            Value = "Entry"
          });
          registrations.Add(registration);

          var parameters = new ParticipantParameter { CompetitionSetting = competitionSetting };
          ServiceContract.Rel_Participant_Participant[] relations =
            competitor.Accept<ServiceContract.Rel_Participant_Participant[], ParticipantParameter>(this, parameters);

          if (relations.Length != 0)
          {
            allTeamMemberRelations.Add(Tuple.Create(relations, participant.ParticipantId));
          }
        }

        // Entries that are not a Team skip the member registrations; the first-category work above
        // has already run for them.
        if (competitor is not DomainModel_Athletes.Team team)
          continue;

        // Members are sorted the same way as individual entries: positive world rank first, then
        // NOC sort code, then name. rankOrder restarts at 1 for each team.
        var teamMembers = team.Members
          .Where(pair => pair.Value.ParticipationType == category.Type)
          .OrderBy(pair => (pair.Key?.Statistic?.GetWorldRank(category.Level) ?? 0) > 0
            ? pair.Key?.Statistic?.GetWorldRank(category.Level)
            : int.MaxValue)
          .ThenBy(pair => pair.Key?.GetNocSortCode())
          .ThenBy(pair => pair.Key?.GetName())
          .Select(pair => pair.Value)
          .ToList();

        int rankOrder = 1;
        // Members whose ParticipationType differs from this category's type were filtered out, so
        // each team category registers only its own discipline's members.
        foreach (DomainModel_Athletes.TeamMember teamMember in teamMembers)
        {
          DomainModel_Athletes.Competitor teamMemberCompetitor = teamMember.Competitor;

          DomainModel_Athletes.Statistic statistic = teamMemberCompetitor.Statistic;

          ServiceContract.Participant teamMemberParticipant =
            GetParticipantTransport(competitionSetting, teamMemberCompetitor);
          // A member is collected here once for each team category whose type it matches.
          allParticipants.Add(teamMemberParticipant);

          // Either rank is null when the member was not in the matching pool, and then the short
          // or free SB_RANK and SB_ORDER details are left out for that member.
          SeasonBestRank? teamMemberQualificationRank = qualificationRankings
            .FirstOrDefault(rank => rank.CompetitorId.Equals(teamMemberCompetitor.Id));
          SeasonBestRank? teamMemberFinalRank = finalRankings
            .FirstOrDefault(rank => rank.CompetitorId.Equals(teamMemberCompetitor.Id));

          ServiceContract.Registration teamMemberRegistration = new ServiceContract.Registration
          {
            ParticipantId = teamMemberParticipant.ParticipantId,
            TournamentNodeId = eventId,
            Type = teamMemberCompetitor is DomainModel_Athletes.Single
              ? ServiceContract.RegistrationTypeKind.ATHLETE
              : ServiceContract.RegistrationTypeKind.TEAM,
            Status = GetEntryStatus(teamMember.Status)
          };

          IEnumerable<ServiceContract.BaseExtension> serviceExtensions
            = GetRegistrationDetailsTeam(statistic, teamMemberQualificationRank, teamMemberFinalRank, category,
              rankOrder++);
          teamMemberRegistration.Details.AddRange(serviceExtensions);
          registrations.Add(teamMemberRegistration);
          var teamMemberParameters = new ParticipantParameter
            { CompetitionSetting = competitionSetting };
          ServiceContract.Rel_Participant_Participant[] relations =
            teamMemberCompetitor.Accept<ServiceContract.Rel_Participant_Participant[], ParticipantParameter>(this, teamMemberParameters);
          if (relations.Length != 0)
          {
            // These go into the separate team list so that the filter before sending can skip
            // participant ids that already have relations from the individual events.
            allTeamMemberRelations.Add(Tuple.Create(relations, teamMemberParticipant.ParticipantId));
          }
        }
      }

      // Cleared after the first category has been processed, so later team categories add only
      // member registrations.
      isFirst = false;

      // A team category may share an event id with a registration batch already collected. In that
      // case the team registrations are merged into that batch, so the single BulkUpdateAndRemove
      // for the id receives the full set.
      Tuple<ServiceContract.Registration[], string>? existingTeamEvents =
        allRegistrations.FirstOrDefault(tuple => string.Equals(tuple.Item2, eventId));
      List<ServiceContract.Registration>? existingRegistrationsForTeamEvent =
        existingTeamEvents?.Item1.ToList();
      if (existingRegistrationsForTeamEvent != null)
      {
        // The old tuple is removed and a merged one is added, so the merged batch moves to the end
        // of the list while its event id stays the same.
        allRegistrations.Remove(existingTeamEvents!);
        existingRegistrationsForTeamEvent.AddRange(registrations);
        allRegistrations.Add(new Tuple<ServiceContract.Registration[], string>(
          existingRegistrationsForTeamEvent.ToArray(), eventId));
      }
      else
      {
        allRegistrations.Add(new Tuple<ServiceContract.Registration[], string>(registrations.ToArray(), eventId));
      }
    }

    // All participants go out in a single bulk call before any registration or relation batch that
    // refers to their ids.
    BusWrapper.BulkUpdate(allParticipants);

    // Passing "Entry" limits the update-and-remove to registrations carrying the Entry marker, so
    // event official registrations on the same event are left alone.
    foreach ((ServiceContract.Registration[] registrations, string relatedId) in allRegistrations)
    {
      BusWrapper.BulkUpdateAndRemove(registrations, relatedId, "Entry");
    }

    // Team member relations are added only for participant ids that have no relation set yet, so a
    // member relation never replaces one built for the individual events.
    foreach (var memberRelationsTeam in allTeamMemberRelations
               .Where(memberRelationsTeam => allRelations.FirstOrDefault(tuple =>
                 string.Equals(tuple.Item2, memberRelationsTeam.Item2)) == null))
    {
      allRelations.Add(memberRelationsTeam);
    }

    // One call per participant id with that participant's full relation array; no marker filter is
    // passed here.
    foreach ((ServiceContract.Rel_Participant_Participant[] relations, string relatedId) in allRelations)
    {
      BusWrapper.BulkUpdateAndRemove(relations, relatedId);
    }
  }

  /// <summary>
  /// Registers every official in every category of the competition. It sends one registration batch
  /// per category as it goes and sends the collected participants once at the end.
  /// </summary>
  public void PublishAllEventOfficials(DomainModel_Competition.CompetitionSetting competitionSetting)
  {
    var participants = new List<ServiceContract.Participant>();
    ISet<DomainModel_Competition.OfficialInCompetition> eventOfficials = competitionSetting.Officials;

    bool isFirstCategory = true;
    bool isBeforeTeamCategory = true;

    // OrderBy on a bool puts false first, so individual categories come before team categories.
    // For example, Men, Team and Ladies are processed as Men, Ladies and then Team.
    foreach (DomainModel_Competition.Category category in
             competitionSetting.GetAllCategories()
               .OrderBy(category => category.ParentEvent.IsTeamCompetition))
    {
      var registrations = new List<ServiceContract.Registration>();
      string eventId = GetEventId(category);
      bool isTeamCategory = category.ParentEvent.IsTeamCompetition;

      foreach (DomainModel_Competition.OfficialInCompetition eventOfficial in eventOfficials)
      {
        DomainModel_Athletes.Person person = eventOfficial.Person;

        ServiceContract.Participant participant =
          GetParticipantTransport(competitionSetting, person, RegistrationType.Person);
        // Every official is registered in every category, but participants are collected only on
        // the first category. Synchronized judges are also collected while the loop is still
        // before the team categories, which come last.
        if (isFirstCategory
            || (isBeforeTeamCategory
                && eventOfficial.Function
                  is DomainModel_Competition.OfficialFunction.SkGirlsSynchJudge
                  or DomainModel_Competition.OfficialFunction.SkJudgeSynchronized))
        {
          participants.Add(participant);
        }

        // The role id comes from the person, so an official has the same role in every category.
        var registration = new ServiceContract.Registration
        {
          ParticipantId = participant.ParticipantId,
          TournamentNodeId = eventId,
          Type = ServiceContract.RegistrationTypeKind.OFFICIAL,
          RegistrationRoleId = GetParticipantRoleId(competitionSetting, person),
          Status = ServiceContract.RegistrationStatusKind.ACTIVE
        };

        // The marker Value "EventOfficial" matches the filter argument of the BulkUpdateAndRemove
        // call for this event.
        registration.Details.Add(new ServiceContract.BaseExtension
        {
          Type = MARKER,
          Code = MARKER_OFFICIAL,
          Value = "EventOfficial"
        });

        registrations.Add(registration);
      }

      // Sent once per category, straight after that category's officials are built, and before the
      // participants are sent.
      BusWrapper.BulkUpdateAndRemove(registrations, eventId, "EventOfficial");

      isFirstCategory = false;
      if (isTeamCategory)
      {
        // Cleared after the first team category has been processed.
        isBeforeTeamCategory = false;
      }
    }

    BusWrapper.BulkUpdate(participants);
  }

  /// <summary>
  /// Republishes all officials of the competition for the category of a single segment. It builds
  /// one registration batch for that event id and sends it before the participants.
  /// </summary>
  public void PublishEventOfficials(DomainModel_Competition.Segment segment)
  {
    var participants = new List<ServiceContract.Participant>();

    DomainModel_Competition.Category category = segment.ParentCategory;
    DomainModel_Competition.CompetitionSetting competitionSetting
      = category.ParentEvent.CompetitionSetting;

    ISet<DomainModel_Competition.OfficialInCompetition> eventOfficials = competitionSetting.Officials;

    var registrations = new List<ServiceContract.Registration>();
    string eventId = GetEventId(category);

    foreach (DomainModel_Competition.OfficialInCompetition eventOfficial in eventOfficials)
    {
      DomainModel_Athletes.Person person = eventOfficial.Person;

      ServiceContract.Participant participant =
        GetParticipantTransport(competitionSetting, person, RegistrationType.Person);
      // Unlike PublishAllEventOfficials, every official's participant is collected, because only
      // one category is processed.
      participants.Add(participant);


      var registration = new ServiceContract.Registration
      {
        ParticipantId = participant.ParticipantId,
        TournamentNodeId = eventId,
        Type = ServiceContract.RegistrationTypeKind.OFFICIAL,
        RegistrationRoleId = GetParticipantRoleId(competitionSetting, person),
        Status = ServiceContract.RegistrationStatusKind.ACTIVE
      };

      registration.Details.Add(new ServiceContract.BaseExtension
      {
        Type = MARKER,
        Code = MARKER_OFFICIAL,
        Value = "EventOfficial"
      });

      registrations.Add(registration);
    }

    BusWrapper.BulkUpdateAndRemove(registrations, eventId, "EventOfficial");

    BusWrapper.BulkUpdate(participants);
  }


  /// <summary>
  /// Refreshes the best and rank details of registrations already on the feed after one segment. A
  /// short segment replaces the details at Pos "2"; any other segment replaces the details at Pos
  /// "1". Rankings are recomputed over the competitors who take part in this segment.
  /// </summary>
  public void UpdateSegmentEntries(DomainModel_Competition.Segment segment)
  {
    DomainModel_Competition.Category category = segment.ParentCategory;
    DomainModel_Competition.CompetitionEvent competitionEvent = category.ParentEvent;
    DomainModel_Competition.CompetitionSetting competitionSetting = competitionEvent.CompetitionSetting;
    string eventId = GetEventId(category);
    // The entries come from the segment's competitor results, so only competitors with a result in
    // this segment are included.
    IEnumerable<DomainModel_Competition.Entry> entries =
      segment.CompetitorResults.Select(result => result.Entry);

    IList<DomainModel_Athletes.Competitor> competitors;
    IList<DomainModel_Athletes.TeamMember> teamMembers = new List<DomainModel_Athletes.TeamMember>();
    if (competitionEvent.IsTeamCompetition == true)
    {
      // Flattens every member of every team whose ParticipationType matches the category type.
      // This query expects each entry's competitor to be a Team.
      teamMembers =
        (from team in entries.Select(entry => entry.Competitor as DomainModel_Athletes.Team)
          from pair in team?.Members ??
                       null!
          where pair.Value.ParticipationType == category.Type
          select pair.Value).ToList();

      // A short segment ranks the members flagged for qualification; any other segment ranks the
      // members flagged for the final.
      if (segment.IsShortSegment())
      {
        competitors = teamMembers.Where(pair => pair.IsInQualification).Select(pair => pair.Competitor).ToList();
      }
      else
      {
        competitors = teamMembers.Where(pair => pair.IsInFinal).Select(pair => pair.Competitor).ToList();
      }
    }
    else
    {
      // For individual events the competitors with a result in this segment are both ranked and
      // updated.
      competitors = entries.Select(entry => entry.Competitor).ToList();
    }

    ISeasonBestRankingCalc seasonBestRankingCalc = SeasonBestRankingCalcFactory.Create();
    // ToList materialises the rankings before the calculator is handed back to the factory on the
    // next line.
    List<SeasonBestRank> seasonBestRankings = seasonBestRankingCalc.Calculate(competitors).ToList();
    SeasonBestRankingCalcFactory.Dispose(seasonBestRankingCalc);

    if (competitionEvent.IsTeamCompetition == true)
    {
      // Rankings are computed only for the members taking part in this segment, but every member
      // of the category type is then republished; members outside the segment get no rank and so
      // no SB_RANK or SB_ORDER detail.
      competitors = teamMembers.Select(member => member.Competitor).ToList();
    }

    foreach (DomainModel_Athletes.Competitor competitor in competitors)
    {
      DomainModel_Athletes.Statistic statistic = competitor.Statistic;
      // The id must match the one PublishAllEntries used, or the lookup below finds no
      // registration.
      string participantId = GetParticipantId(competitionSetting, competitor);
      // The registration must already exist on the feed from PublishAllEntries; if it does not,
      // this competitor is skipped with a warning instead of a new registration being created.
      ServiceContract.Registration? registration = BusWrapper.GetRegistrationById(eventId, participantId);
      if (registration is null)
      {
        LoggingWrapper.Warn(
          $"Could not update registration statistics of {competitionEvent.Name} {category.Name} {segment.Name}");
        continue;
      }

      SeasonBestRank? rank = seasonBestRankings.FirstOrDefault(x => x.CompetitorId.Equals(competitor.Id));

      // Iterates over a copy of the details because entries are removed from registration.Details
      // inside the loop, which would otherwise break enumeration of the live list.
      List<ServiceContract.BaseExtension> details = new List<ServiceContract.BaseExtension>(registration.Details);
      // For example, a registration from PublishAllEntries holds SB, SB_RANK, SB_ORDER and PB
      // details at Pos "0", "1" and "2". This branch removes only the four at Pos "2", so the
      // free, total and world details stay as they were.
      if (segment.IsShortSegment())
      {
        foreach (ServiceContract.BaseExtension detail in details)
        {
          if (string.Equals(detail.Type, ENTRY) &&
              string.Equals(detail.Code, SEASON_BEST) &&
              string.Equals(detail.Pos, "2"))
          {
            registration.Details.Remove(detail);
          }

          if (string.Equals(detail.Type, ENTRY) &&
              string.Equals(detail.Code, SEASON_BEST_RANK) &&
              string.Equals(detail.Pos, "2"))
          {
            registration.Details.Remove(detail);
          }

          if (string.Equals(detail.Type, ENTRY) &&
              string.Equals(detail.Code, SEASON_BEST_ORDER) &&
              string.Equals(detail.Pos, "2"))
          {
            registration.Details.Remove(detail);
          }

          if (string.Equals(detail.Type, ENTRY) &&
              string.Equals(detail.Code, PERSONAL_BEST) &&
              string.Equals(detail.Pos, "2"))
          {
            registration.Details.Remove(detail);
          }
        }

        // When the competitor has no rank, only SB and PB are added back, so the SB_RANK and
        // SB_ORDER details removed above at Pos "2" are gone after the update.
        foreach (ServiceContract.BaseExtension extension in GetRegistrationDetailsShort(statistic, rank))
        {
          registration.Details.Add(extension);
        }

        BusWrapper.Publish(registration, "Update Season and Personal Best");
        // The continue keeps the short-segment registration out of the free-segment replacement
        // below.
        continue;
      }

      // Same removal as the short branch but for Pos "1", followed by fresh free details from
      // GetRegistrationDetailsFree.
      foreach (ServiceContract.BaseExtension detail in details)
      {
        if (string.Equals(detail.Type, ENTRY) &&
            string.Equals(detail.Code, SEASON_BEST) &&
            string.Equals(detail.Pos, "1"))
        {
          registration.Details.Remove(detail);
        }

        if (string.Equals(detail.Type, ENTRY) &&
            string.Equals(detail.Code, SEASON_BEST_RANK) &&
            string.Equals(detail.Pos, "1"))
        {
          registration.Details.Remove(detail);
        }

        if (string.Equals(detail.Type, ENTRY) &&
            string.Equals(detail.Code, SEASON_BEST_ORDER) &&
            string.Equals(detail.Pos, "1"))
        {
          registration.Details.Remove(detail);
        }

        if (string.Equals(detail.Type, ENTRY) &&
            string.Equals(detail.Code, PERSONAL_BEST) &&
            string.Equals(detail.Pos, "1"))
        {
          registration.Details.Remove(detail);
        }
      }

      foreach (ServiceContract.BaseExtension extension in GetRegistrationDetailsFree(statistic, rank))
      {
        registration.Details.Add(extension);
      }

      // Each competitor's registration is published on its own, with the same message text in both
      // branches.
      BusWrapper.Publish(registration, "Update Season and Personal Best");
    }
  }

  #endregion

  #region Helper

  /// <summary>
  /// Builds the details for an individual entry: the Entry marker, short ("2"), free ("1") and
  /// total ("0") bests, and world rank data.
  /// </summary>
  private static IEnumerable<ServiceContract.BaseExtension> GetRegistrationDetails(
    DomainModel_Athletes.Statistic? statistic,
    SeasonBestRank? seasonBestRank,
    DomainModel_Competition.Category category,
    int worldRankOrder)
  {
    // The marker Value "Entry" matches the filter PublishAllEntries passes to BulkUpdateAndRemove
    // for these registrations.
    var serviceExtensions = new List<ServiceContract.BaseExtension>
    {
      new ServiceContract.BaseExtension
      {
        Type = MARKER,
        Code = "Entry",
        Value = "Entry"
      }
    };

    serviceExtensions.AddRange(GetRegistrationDetailsShort(statistic, seasonBestRank));
    serviceExtensions.AddRange(GetRegistrationDetailsFree(statistic, seasonBestRank));
    // This overload adds the world rank and points, the totals at Pos "0", and the total rank and
    // order when a rank is present.
    serviceExtensions.AddRange(GetRegistrationDetailsStatistics(statistic, seasonBestRank, category, worldRankOrder));
    return serviceExtensions;
  }

  /// <summary>
  /// Builds the free-segment details at Pos "1": season best, then rank and order only when a rank
  /// exists, then personal best. UpdateSegmentEntries relies on these same Type, Code and Pos
  /// values to find and replace them.
  /// </summary>
  private static IEnumerable<ServiceContract.BaseExtension> GetRegistrationDetailsFree(
    DomainModel_Athletes.Statistic? statistic,
    SeasonBestRank? seasonBestRank)
  {
    var serviceExtensions = new List<ServiceContract.BaseExtension>();
    decimal? seasonBestFree = statistic?.SeasonBestFree;
    serviceExtensions.Add(new ServiceContract.BaseExtension
    {
      Type = ENTRY,
      Code = SEASON_BEST,
      Pos = "1",
      Value = TransportStateInfoBase.GetBestValue(seasonBestFree)
    });

    if (seasonBestRank is not null)
    {
      // A decimal? compared with > 0 is false when it is null, so a missing or zero free season
      // best gives an empty SB_RANK value. SB_ORDER is still formatted from the ranking.
      serviceExtensions.Add(new ServiceContract.BaseExtension
      {
        Type = ENTRY,
        Code = SEASON_BEST_RANK,
        Pos = "1",
        Value = seasonBestFree > 0
          ? TsfFormatExtension.ToTsfStatistic(seasonBestRank.SeasonBestRankFree)
          : string.Empty
      });
      serviceExtensions.Add(new ServiceContract.BaseExtension
      {
        Type = ENTRY,
        Code = SEASON_BEST_ORDER,
        Pos = "1",
        Value = TsfFormatExtension.ToTsfStatistic(seasonBestRank.SeasonBestOrderFree)
      });
    }

    decimal? personalBestFree = statistic?.PersonalBestFree;
    serviceExtensions.Add(new ServiceContract.BaseExtension
    {
      Type = ENTRY,
      Code = PERSONAL_BEST,
      Pos = "1",
      Value = TransportStateInfoBase.GetBestValue(personalBestFree)
    });
    return serviceExtensions;
  }

  /// <summary>
  /// Mirrors GetRegistrationDetailsFree for the short segment, using Pos "2" and the short season
  /// best, personal best, rank and order.
  /// </summary>
  private static IEnumerable<ServiceContract.BaseExtension> GetRegistrationDetailsShort(
    DomainModel_Athletes.Statistic? statistic,
    SeasonBestRank? seasonBestRank)
  {
    var serviceExtensions = new List<ServiceContract.BaseExtension>();
    decimal? seasonBestShort = statistic?.SeasonBestShort;
    serviceExtensions.Add(new ServiceContract.BaseExtension
    {
      Type = ENTRY,
      Code = SEASON_BEST,
      Pos = "2",
      Value = TransportStateInfoBase.GetBestValue(seasonBestShort)
    });

    if (seasonBestRank is not null)
    {
      // An empty value is written when the short season best is null or not positive, even though
      // a rank object exists.
      serviceExtensions.Add(new ServiceContract.BaseExtension
      {
        Type = ENTRY,
        Code = SEASON_BEST_RANK,
        Pos = "2",
        Value = seasonBestShort > 0
          ? TsfFormatExtension.ToTsfStatistic(seasonBestRank.SeasonBestRankShort)
          : string.Empty
      });
      serviceExtensions.Add(new ServiceContract.BaseExtension
      {
        Type = ENTRY,
        Code = SEASON_BEST_ORDER,
        Pos = "2",
        Value = TsfFormatExtension.ToTsfStatistic(seasonBestRank.SeasonBestOrderShort)
      });
    }

    decimal? personalBestShort = statistic?.PersonalBestShort;
    serviceExtensions.Add(new ServiceContract.BaseExtension
    {
      Type = ENTRY,
      Code = PERSONAL_BEST,
      Pos = "2",
      Value = TransportStateInfoBase.GetBestValue(personalBestShort)
    });
    return serviceExtensions;
  }

  /// <summary>
  /// Begins with the world details from the three-argument overload and then appends the total
  /// season and personal best at Pos "0".
  /// </summary>
  private static IEnumerable<ServiceContract.BaseExtension> GetRegistrationDetailsStatistics(
    DomainModel_Athletes.Statistic? statistic,
    SeasonBestRank? seasonBestRank,
    DomainModel_Competition.Category category,
    int worldRankOrder)
  {
    var serviceExtensions =
      GetRegistrationDetailsStatistics(statistic, category, worldRankOrder).ToList();
    decimal? seasonBestTotal = statistic?.SeasonBestTotal;
    serviceExtensions.Add(new ServiceContract.BaseExtension
    {
      Type = ENTRY,
      Code = SEASON_BEST,
      Pos = "0",
      Value = TransportStateInfoBase.GetBestValue(seasonBestTotal)
    });
    decimal? personalBestTotal = statistic?.PersonalBestTotal;
    serviceExtensions.Add(new ServiceContract.BaseExtension
    {
      Type = ENTRY,
      Code = PERSONAL_BEST,
      Pos = "0",
      Value = TransportStateInfoBase.GetBestValue(personalBestTotal)
    });

    // Without a rank the total SB_RANK and SB_ORDER details are left out, and the world and best
    // details are returned alone.
    if (seasonBestRank is null)
    {
      return serviceExtensions;
    }

    serviceExtensions.Add(new ServiceContract.BaseExtension
    {
      Type = ENTRY,
      Code = SEASON_BEST_RANK,
      Pos = "0",
      Value = seasonBestTotal > 0
        ? TsfFormatExtension.ToTsfStatistic(seasonBestRank.SeasonBestRankTotal)
        : string.Empty
    });
    serviceExtensions.Add(new ServiceContract.BaseExtension
    {
      Type = ENTRY,
      Code = SEASON_BEST_ORDER,
      Pos = "0",
      Value = TsfFormatExtension.ToTsfStatistic(seasonBestRank.SeasonBestOrderTotal)
    });

    return serviceExtensions;
  }

  /// <summary>
  /// Builds the WORLD_RANK detail, whose Pos holds the caller's sort position rather than a
  /// segment, and the RANK_PTS detail, which has no Pos.
  /// </summary>
  private static IEnumerable<ServiceContract.BaseExtension> GetRegistrationDetailsStatistics(
    DomainModel_Athletes.Statistic? statistic,
    DomainModel_Competition.Category category,
    int worldRankOrder)
  {
    // Either value may be null; for example, a competitor without a statistic gets empty
    // WORLD_RANK and RANK_PTS values while Pos still carries the sort order.
    int? worldRank = statistic?.GetWorldRank(category.Level);
    decimal? worldRankPoints = statistic?.GetWorldRankPoints(category.Level);
    var serviceExtensions =
      new List<ServiceContract.BaseExtension>
      {
        new ServiceContract.BaseExtension
        {
          Type = ENTRY,
          Code = WORLD_RANK,
          Pos = TsfFormatExtension.ToTsfSortOrder(worldRankOrder),
          Value = worldRank is null ? string.Empty : TsfFormatExtension.ToTsfRank(worldRank.Value)
        },
        new ServiceContract.BaseExtension
        {
          Type = ENTRY,
          Code = WORLD_POINTS,
          Value = worldRankPoints is null ? string.Empty : TsfFormatExtension.ToTsfPoints(worldRankPoints.Value)
        }
      };
    return serviceExtensions;
  }

  /// <summary>
  /// Team members get only world data as statistics, with no total best or total rank. The short
  /// details use the qualification ranking and the free details use the final ranking.
  /// </summary>
  private static IEnumerable<ServiceContract.BaseExtension> GetRegistrationDetailsTeam(
    DomainModel_Athletes.Statistic? statistic,
    SeasonBestRank? seasonBestRankQualification,
    SeasonBestRank? seasonBestRankFinal,
    DomainModel_Competition.Category category,
    int worldRankOrder)
  {
    var serviceExtensions = new List<ServiceContract.BaseExtension>
    {
      new ServiceContract.BaseExtension
      {
        // Team members carry the same Entry marker as individual entries, so the
        // BulkUpdateAndRemove filtered by "Entry" treats both alike.
        Type = MARKER,
        Code = "Entry",
        Value = "Entry"
      }
    };

    serviceExtensions.AddRange(GetRegistrationDetailsShort(statistic, seasonBestRankQualification));
    serviceExtensions.AddRange(GetRegistrationDetailsFree(statistic, seasonBestRankFinal));
    // The three-argument overload is used, so no Pos "0" total details are written for team
    // members.
    serviceExtensions.AddRange(GetRegistrationDetailsStatistics(statistic, category, worldRankOrder));
    return serviceExtensions;
  }

  #endregion
}
