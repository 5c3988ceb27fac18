/*
 * Builds one WelvitorTeamsDto per team rank for the segment's event, but only when that event is a
 * team competition. CreateMessage gets the rankings from TeamRankingFactory. For each rank it
 * fills athlete slots through the per-discipline setters, fills points columns through GetPoints,
 * and fills the mark, medal and qualification fields. The setters share GetParticipatingMembers,
 * which chooses qualification or final members from the segment type and whether the team reached
 * the final. OutputNames, TeamRankingFactory and TvNamesGenerator are settable properties and must
 * be assigned before CreateMessage runs for a team event, since they are used without null checks.
 */
using System.Collections;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Welvitor.Builder.Interfaces;
using MelbeVex.Welvitor.Helper;
using MelbeVex.Welvitor.Schema;

namespace MelbeVex.Welvitor.Builder;

public class Teams(Segment segment) : ISegmentCreator
{
    /// <summary>
    /// Resolved once at construction, so the segment must already have a parent category and parent
    /// event.
    /// </summary>
    private readonly CompetitionEvent _competitionEvent = segment.ParentCategory.ParentEvent;

    public IOutputNames OutputNames { get; set; }
    public ITeamRankingCalcFactory TeamRankingFactory { get; set; }

    public MelbeVex.Infrastructure.Common.NamesGenerators.ITelevisionNamesGenerator TvNamesGenerator { get; set; }

    public IList CreateMessage()
    {
        var welvitorTeamsDtos = new List<WelvitorTeamsDto>();

        // Non-team events get an empty list, and none of the injected properties are touched in
        // that case.
        if (!_competitionEvent.IsTeamCompetition) return welvitorTeamsDtos;

        var calculation = TeamRankingFactory.Create(segment);
        // The ranking is materialized once, and the output list keeps the order the calculation
        // returns.
        var teamRanks = calculation.Calculate().ToList();

        foreach (TeamRank teamRank in teamRanks)
        {
            Team team = teamRank.Team;
            bool finalReached = teamRank.FinalReached;

            var welvitorTeamsDto = new WelvitorTeamsDto();
            SetTeamMember(team.Members, welvitorTeamsDto, finalReached);

            welvitorTeamsDto.NocCode = team.GetNocCode();
            // Only the first rank for this segment is used; if there is none, every Current field
            // keeps its DTO default.
            SegmentRank currentSegment = teamRank.GetSegmentRanksFor(segment).FirstOrDefault();
            if (currentSegment != null)
            {
                welvitorTeamsDto.CurrentScore = currentSegment.TotalScore.ToWelvitorScore();
                welvitorTeamsDto.CurrentTeamPoints = currentSegment.TeamPoints.ToWelvitorInt();

                // Rank and display position appear only when the current points string is
                // non-empty, so the three fields are filled or blanked together.
                if (!string.IsNullOrEmpty(welvitorTeamsDto.CurrentTeamPoints))
                {
                    welvitorTeamsDto.CurrentRank = currentSegment.Rank.ToWelvitorInt();
                    welvitorTeamsDto.CurrentDisplayPos = currentSegment.SortOrder.ToWelvitorInt();
                }
                else
                {
                    welvitorTeamsDto.CurrentRank = string.Empty;
                    welvitorTeamsDto.CurrentDisplayPos = string.Empty;
                }
            }

            // Materialized because GetPoints searches it eight times.
            var allSegment = teamRank.GetAllSegmentRanks().ToList();

            // Short segments feed the qualification columns and Free segments feed the final
            // columns, one column per team discipline.
            welvitorTeamsDto.LadiesQualificationPoints = GetPoints(teamRank, allSegment, Segment.Types.Short, Category.Types.TeamLadies);
            welvitorTeamsDto.MenQualificationPoints = GetPoints(teamRank, allSegment, Segment.Types.Short, Category.Types.TeamMen);
            welvitorTeamsDto.PairsQualificationPoints = GetPoints(teamRank, allSegment, Segment.Types.Short, Category.Types.TeamPairs);
            welvitorTeamsDto.IceDanceQualificationPoints = GetPoints(teamRank, allSegment, Segment.Types.Short, Category.Types.TeamIceDance);

            welvitorTeamsDto.LadiesFinalPoints = GetPoints(teamRank, allSegment, Segment.Types.Free, Category.Types.TeamLadies);
            welvitorTeamsDto.MenFinalPoints = GetPoints(teamRank, allSegment, Segment.Types.Free, Category.Types.TeamMen);
            welvitorTeamsDto.PairsFinalPoints = GetPoints(teamRank, allSegment, Segment.Types.Free, Category.Types.TeamPairs);
            welvitorTeamsDto.IceDanceFinalPoints = GetPoints(teamRank, allSegment, Segment.Types.Free, Category.Types.TeamIceDance);

            welvitorTeamsDto.Irm = OutputNames.GetInvalidResultMarkName(teamRank.EntryStatus, OutputDescriptionType.Short);
            // A team with an invalid result mark loses its total rank and points but keeps its
            // display position, so it can still be placed in the list.
            if (!string.IsNullOrEmpty(welvitorTeamsDto.Irm))
            {
                welvitorTeamsDto.TotalDisplayPos = teamRank.TotalSortOrder.ToWelvitorInt();
                welvitorTeamsDto.TotalRank = string.Empty;
                welvitorTeamsDto.TotalPoints = string.Empty;
            }
            else
            {
                welvitorTeamsDto.TotalPoints = teamRank.TotalTeamPoints.ToWelvitorInt();
                welvitorTeamsDto.TotalRank = teamRank.TotalRank.ToWelvitorInt();
                welvitorTeamsDto.TotalDisplayPos = teamRank.TotalSortOrder.ToWelvitorInt();
            }

            welvitorTeamsDto.PreviousTeamRank = teamRank.TotalRankWithoutCurrent.ToWelvitorInt();
            welvitorTeamsDto.PreviousTeamPoints = teamRank.TotalTeamPointsWithoutCurrent.ToWelvitorInt();
            // The previous display position is kept when previous points exist or an invalid
            // result mark is present; otherwise it is blanked.
            if (!string.IsNullOrEmpty(welvitorTeamsDto.PreviousTeamPoints) || !string.IsNullOrEmpty(welvitorTeamsDto.Irm)) welvitorTeamsDto.PreviousTeamDisplayPos = teamRank.TotalSortOrderWithoutCurrent.ToWelvitorInt();
            else welvitorTeamsDto.PreviousTeamDisplayPos = string.Empty;

            welvitorTeamsDto.QualificationMark = GetQualificationMarker(finalReached);
            // The medal comes from TotalRank even when the Irm field blanked the shown rank.
            welvitorTeamsDto.Medal = GetMedal(_competitionEvent, teamRank.TotalRank);

            welvitorTeamsDtos.Add(welvitorTeamsDto);
        }

        return welvitorTeamsDtos;
    }

    /// <summary>
    /// Returns empty until the team event is finished; then ranks 1 to 3 become "Gold", "Silver"
    /// and "Bronze", so rank 2 gives "Silver" and rank 4 gives empty.
    /// </summary>
    private static string GetMedal(CompetitionEvent competitionEvent, int teamRankingTotalRank)
    {
        if (!IsFinishedTeamEvent(competitionEvent))
            return string.Empty;

        return teamRankingTotalRank switch
        {
            1 => "Gold",
            2 => "Silver",
            3 => "Bronze",
            _ => string.Empty
        };
    }

    /// <summary>
    /// Picks the team's first member of the given discipline and returns all of that competitor's
    /// people. Qualification members are used in a short segment or when the team missed the final;
    /// otherwise final members are used.
    /// </summary>
    private IEnumerable<Person> GetParticipatingMembers(
        IDictionary<Competitor, TeamMember> members,
        Category.Types categoryType, bool isFinalReached)
    {
        Competitor member;
        if (segment.IsShortSegment() || !isFinalReached)
            member = members.Where(x => x.Value.ParticipationType == categoryType).FirstOrDefault(x => x.Value.IsInQualification).Key;
        else
            member = members.Where(x => x.Value.ParticipationType == categoryType).FirstOrDefault(x => x.Value.IsInFinal).Key;

        // FirstOrDefault on the dictionary pairs yields a default pair with a null Key when
        // nothing matches, which lands here as an empty list.
        if (member == null)
            return new List<Person>();

        return member.GetAllPeople();
    }

    /// <summary>
    /// Formats a team's points for one discipline and phase. When a matching segment rank exists,
    /// points not in SegmentRanksUsed are bracketed, so 8 unused points give "[8]".
    /// </summary>
    private string GetPoints(TeamRank teamRank, IEnumerable<SegmentRank> segmentRanks, Segment.Types segmentType, Category.Types categoryType)
    {
        SegmentRank segmentRank = segmentRanks.FirstOrDefault(x => x.Segment.SegmentType == segmentType && x.Segment.ParentCategory.Type == categoryType);

        if (segmentRank == null)
        {
            // No rank was found, so the method checks whether the event has such a segment at all;
            // if it does not, the column is empty.
            var segmentOfCategory = _competitionEvent.GetAllSegments().ToList().FirstOrDefault(segment => segment.SegmentType == segmentType && segment.ParentCategory.Type == categoryType);

            if (segmentOfCategory == null)
                return string.Empty;

            // Members are gathered from every accredited team, not just this one. The phase checks
            // below therefore ask whether anyone at all has been assigned to qualification or
            // final yet.
            List<TeamMember> members = _competitionEvent.CompetitionSetting.TeamAccreditations.Keys.SelectMany(team1 => team1.Members.Values).ToList();

            if (segmentOfCategory.IsShortSegment())
                if (!members.Any(memberDto => memberDto.IsInQualification))
                    return string.Empty;

            if (segmentOfCategory.IsFreeSegment())
                if (!members.Any(memberDto => memberDto.IsInFinal))
                    return string.Empty;

            // A team that has participating members for the segment but no rank yet gets an empty
            // column.
            if (teamRank.Team.GetParticipatingTeamMembers(segmentOfCategory).Count > 0)
                return string.Empty;
            // Reached only with zero participating members, so this returns "-" for a team that
            // fielded nobody in an existing segment.
            return teamRank.Team.GetParticipatingTeamMembers(segmentOfCategory).Count != 0 ? string.Empty : "-";
        }

        string points = segmentRank.TeamPoints.ToWelvitorInt();

        // Empty points are never bracketed.
        return !teamRank.SegmentRanksUsed.Contains(segmentRank) && !string.IsNullOrEmpty(points) ? $"[{points}]" : points;
    }

    private static string GetQualificationMarker(bool finalReached)
    {
        return !finalReached ? string.Empty : "Q";
    }

    /// <summary>
    /// An event is finished only when it is a team competition and its last segment reports
    /// finished; a missing last segment counts as not finished.
    /// </summary>
    private static bool IsFinishedTeamEvent(CompetitionEvent competition)
    {
        bool lastEventFinished = competition.GetLastSegmentOfCompetition()?.IsFinished() ?? false;
        return competition.IsTeamCompetition && lastEventFinished;
    }

    #region members

    /// <summary>
    /// Ice dance people fill slots 5 and 6 in order. Any person past the second is ignored, and
    /// with none the slots keep their defaults.
    /// </summary>
    private void SetIceDanceMember(IDictionary<Competitor, TeamMember> members,
            WelvitorTeamsDto welvitorTeamsDto, bool isFinalReached)
    {
        var iceDanceMembers = GetParticipatingMembers(members, Category.Types.TeamIceDance, isFinalReached).ToList();

        for (int i = 0; i < iceDanceMembers.Count; i++)
            switch (i)
            {
                case 0:
                    welvitorTeamsDto.AthletId5 = iceDanceMembers[i].Id.ToString();
                    welvitorTeamsDto.LongTvName5 = TvNamesGenerator.GetNameLongFrom(iceDanceMembers[i]);
                    welvitorTeamsDto.ShortTvName5 = TvNamesGenerator.GetNameShortFrom(iceDanceMembers[i]);
                    break;
                case 1:
                    welvitorTeamsDto.AthletId6 = iceDanceMembers[i].Id.ToString();
                    welvitorTeamsDto.LongTvName6 = TvNamesGenerator.GetNameLongFrom(iceDanceMembers[i]);
                    welvitorTeamsDto.ShortTvName6 = TvNamesGenerator.GetNameShortFrom(iceDanceMembers[i]);
                    break;
            }
    }

    /// <summary>
    /// The lady discipline uses slot 1, and only the first person returned is used.
    /// </summary>
    private void SetLadyMember(IDictionary<Competitor, TeamMember> members,
        WelvitorTeamsDto welvitorTeamsDto, bool isFinalReached)
    {
        Person ladyMember = GetParticipatingMembers(members, Category.Types.TeamLadies, isFinalReached).FirstOrDefault();

        if (ladyMember == null)
            return;

        welvitorTeamsDto.AthletId1 = ladyMember.Id.ToString();
        welvitorTeamsDto.LongTvName1 = TvNamesGenerator.GetNameLongFrom(ladyMember);
        welvitorTeamsDto.ShortTvName1 = TvNamesGenerator.GetNameShortFrom(ladyMember);
    }

    /// <summary>
    /// The men discipline uses slot 2, and only the first person returned is used.
    /// </summary>
    private void SetMenMember(IDictionary<Competitor, TeamMember> members,
        WelvitorTeamsDto welvitorTeamsDto, bool isFinalReached)
    {
        Person menMember = GetParticipatingMembers(members, Category.Types.TeamMen,  isFinalReached).FirstOrDefault();

        if (menMember == null)
            return;

        welvitorTeamsDto.AthletId2 = menMember.Id.ToString();
        welvitorTeamsDto.LongTvName2 = TvNamesGenerator.GetNameLongFrom(menMember);
        welvitorTeamsDto.ShortTvName2 = TvNamesGenerator.GetNameShortFrom(menMember);
    }

    /// <summary>
    /// Pairs people fill slots 3 and 4 in order; any person past the second is ignored.
    /// </summary>
    private void SetPairMember(IDictionary<Competitor, TeamMember> members,
        WelvitorTeamsDto welvitorTeamsDto, bool isFinalReached)
    {
        var pairMembers = GetParticipatingMembers(members, Category.Types.TeamPairs, isFinalReached).ToList();

        for (int i = 0; i < pairMembers.Count; i++)
            switch (i)
            {
                case 0:
                    welvitorTeamsDto.AthletId3 = pairMembers[i].Id.ToString();
                    welvitorTeamsDto.LongTvName3 = TvNamesGenerator.GetNameLongFrom(pairMembers[i]);
                    welvitorTeamsDto.ShortTvName3 = TvNamesGenerator.GetNameShortFrom(pairMembers[i]);
                    break;
                case 1:
                    welvitorTeamsDto.AthletId4 = pairMembers[i].Id.ToString();
                    welvitorTeamsDto.LongTvName4 = TvNamesGenerator.GetNameLongFrom(pairMembers[i]);
                    welvitorTeamsDto.ShortTvName4 = TvNamesGenerator.GetNameShortFrom(pairMembers[i]);
                    break;
            }
    }

    /// <summary>
    /// The setters write disjoint slots: lady 1, men 2, pairs 3 and 4, ice dance 5 and 6. Their
    /// call order therefore does not change the result.
    /// </summary>
    private void SetTeamMember(IDictionary<Competitor, TeamMember> members,
        WelvitorTeamsDto welvitorTeamsDto, bool isFinalReached)
    {
        SetLadyMember(members, welvitorTeamsDto, isFinalReached);
        SetMenMember(members, welvitorTeamsDto, isFinalReached);
        SetPairMember(members, welvitorTeamsDto, isFinalReached);
        SetIceDanceMember(members, welvitorTeamsDto, isFinalReached);
    }

    #endregion members
}
