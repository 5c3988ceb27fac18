using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelbeVex.Calculation.Calculator.OfficialsAssessmentCommission;
using MelbeVex.Calculation.Ranking;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using Xunit;

namespace Foundation.Tests;

/// <summary>
/// The officials assessment bias points and the team ranking of MelbeVex.Calculation, with the
/// score and segment ranking calculators they are given replaced by fixed values.
/// </summary>
public class CalculationTests
{
    /// <summary>Every judge's total of a program is its official total plus the given excess.</summary>
    private sealed class FixedScores(Dictionary<ExecutedProgram, decimal> judgeTotals) : IExecutedProgramCalcFactory, IExecutedProgramCalcBase
    {
        private ExecutedProgram _program;

        public IExecutedProgramCalcBase Create(ExecutedProgram executedProgram) => new FixedScores(judgeTotals) { _program = executedProgram };
        public void Dispose(IExecutedProgramCalcBase calc) { }
        public ExecutedProgramValue GetExecutedProgramValue(string reason) => GetExecutedProgramValue();
        public ExecutedProgramValue GetExecutedProgramValue() => new() { TotalScore = judgeTotals[_program] };
        public ExecutedProgramValue GetExecutedProgramValue(JudgeOnly judgeOnly, string reason) => GetExecutedProgramValue();
        public ExecutedProgramValue GetExecutedProgramValue(JudgeOnly judgeOnly) => GetExecutedProgramValue();
    }

    private sealed class FixedRanks(Dictionary<Segment, List<SegmentRank>> ranks) : ISegmentRankingCalcFactory, ISegmentRankingCalc, ITeamQualification
    {
        public ISegmentRankingCalc Create() => this;
        public void Dispose(ISegmentRankingCalc calc) { }
        public IEnumerable<SegmentRank> CalculateRank(Segment segment) => ranks[segment];
        public IEnumerable<SegmentRank> CalculateRank(Segment segment, string reason) => ranks[segment];
        public IEnumerable<SegmentRank> CalculateRank(Segment segment, JudgeOnly judgeOnly) => ranks[segment];
        public IEnumerable<SegmentRank> CalculateRank(Segment segment, JudgeOnly judgeOnly, string reason) => ranks[segment];
        public void Calculate() { }
        public void SetProperties(Segment currentSegment, IList<TeamRank> teamRanks) { }
    }

    private static CompetitorResult Result(Segment segment, int id, string noc)
    {
        var result = new CompetitorResult { Id = id, ParentSegment = segment, Entry = new Entry(), Competitor = new MelbeVex.Infrastructure.DomainModel.Athletes.Single(new Person { Nation = new Nation { NocCode = noc } }) };
        result.ExecutedProgram = new ExecutedProgram { Result = result, ScoringDone = true };
        result.ExecutedProgram.AddJudgement().JudgeId = 1;
        return result;
    }

    /// <summary>
    /// A withdrawn skater ranked between the leader and the skater looked at is stepped over, and
    /// the leader is still compared.
    /// </summary>
    [Fact]
    public void Bias_points_step_over_a_withdrawn_skater_ranked_above()
    {
        var segment = new Segment { Id = 1 };
        var leader = Result(segment, 1, "GER");
        var withdrawn = Result(segment, 2, "FRA");
        var skater = Result(segment, 3, "ITA");
        var ranks = new List<SegmentRank>
        {
            new() { CompetitorResult = leader, Competitor = leader.Competitor, SortOrder = 1, TotalScore = 200m },
            new() { CompetitorResult = withdrawn, Competitor = withdrawn.Competitor, SortOrder = 2, Status = PerformanceStatus.WithDrawn },
            new() { CompetitorResult = skater, Competitor = skater.Competitor, SortOrder = 3, TotalScore = 100m }
        };
        var calc = new OacCalc(skater.ExecutedProgram, null)
        {
            // The judge gives the skater 10 % over the official total and the leader exactly it.
            ExecutedProgramCalcFactory = new FixedScores(new() { [leader.ExecutedProgram] = 200m, [withdrawn.ExecutedProgram] = 0m, [skater.ExecutedProgram] = 110m })
        };

        var run = Task.Run(() => calc.GetBiasDeviationPointsPerJudgesAndReferee(ranks));

        Assert.True(run.Wait(TimeSpan.FromSeconds(20)), "The bias points were not worked out.");
        var points = Assert.Single(run.Result);
        Assert.Equal(10m, points.TotalSegmentDeviationPoints);
        Assert.Equal(10m, points.TotalSegmentComparisonDeviationPoints);
    }

    /// <summary>
    /// A withdrawn skater ranked between the skater looked at and the next one is stepped over,
    /// and that next skater is still compared.
    /// </summary>
    [Fact]
    public void Bias_points_step_over_a_withdrawn_skater_ranked_below()
    {
        var segment = new Segment { Id = 1 };
        var skater = Result(segment, 1, "GER");
        var withdrawn = Result(segment, 2, "FRA");
        var next = Result(segment, 3, "ITA");
        var ranks = new List<SegmentRank>
        {
            new() { CompetitorResult = skater, Competitor = skater.Competitor, SortOrder = 1, TotalScore = 100m },
            new() { CompetitorResult = withdrawn, Competitor = withdrawn.Competitor, SortOrder = 2, Status = PerformanceStatus.WithDrawn },
            new() { CompetitorResult = next, Competitor = next.Competitor, SortOrder = 3, TotalScore = 50m }
        };
        var calc = new OacCalc(skater.ExecutedProgram, null)
        {
            // The judge gives the skater 10 % over the official total and the next one exactly it.
            ExecutedProgramCalcFactory = new FixedScores(new() { [skater.ExecutedProgram] = 110m, [withdrawn.ExecutedProgram] = 0m, [next.ExecutedProgram] = 50m })
        };

        var points = Assert.Single(calc.GetBiasDeviationPointsPerJudgesAndReferee(ranks));

        Assert.Equal(10m, points.TotalSegmentComparisonDeviationPoints);
    }

    /// <summary>
    /// Two teams level on points after the short segments: the tie is broken on those short
    /// segments' scores, so the teams do not share the first rank.
    /// </summary>
    [Fact]
    public void A_team_points_tie_in_the_qualification_is_broken_on_the_short_segments()
    {
        var setting = new CompetitionSetting { Season = Season.Season2627 };
        var competition = new CompetitionEvent(setting, true);
        var teamA = new Team { Id = 1 };
        var teamB = new Team { Id = 2 };
        setting.TeamAccreditations[teamA] = new Accreditation();
        setting.TeamAccreditations[teamB] = new Accreditation();
        var ranks = new Dictionary<Segment, List<SegmentRank>>();
        var id = 1;
        // Team A: 10 + 8 points, 90 + 70 score. Team B: 9 + 9 points, 80 + 75 score.
        foreach (var (type, pointsA, scoreA, pointsB, scoreB) in new[] { (Category.Types.Men, 10, 90m, 9, 80m), (Category.Types.Ladies, 8, 70m, 9, 75m) })
        {
            var segment = new Segment { Id = id, SegmentType = Segment.Types.Short, StartTime = new DateTime(2026, 10, id, 10, 0, 0) };
            new Category(competition, type) { Id = id++ }.AddSegment(segment);
            var resultA = Result(segment, id * 10, "GER");
            var resultB = Result(segment, id * 10 + 1, "FRA");
            ranks[segment] =
            [
                new() { Segment = segment, Competitor = teamA, CompetitorResult = resultA, TeamPoints = pointsA, TotalScore = scoreA },
                new() { Segment = segment, Competitor = teamB, CompetitorResult = resultB, TeamPoints = pointsB, TotalScore = scoreB }
            ];
        }

        var fixedRanks = new FixedRanks(ranks);
        var teamRanks = new TeamRankingCalc(ranks.Keys.Last()) { SegmentRankingCalcFactory = fixedRanks, TeamQualification = fixedRanks }
            .CalculateQualification().ToList();

        Assert.Equal(18, teamRanks[0].TotalTeamPoints);
        Assert.Equal(18, teamRanks[1].TotalTeamPoints);
        Assert.Equal((1, 1), (teamRanks.Single(rank => rank.Team == teamA).TotalRank, teamRanks.Single(rank => rank.Team == teamA).TotalSortOrder));
        Assert.Equal((2, 2), (teamRanks.Single(rank => rank.Team == teamB).TotalRank, teamRanks.Single(rank => rank.Team == teamB).TotalSortOrder));
    }
}
