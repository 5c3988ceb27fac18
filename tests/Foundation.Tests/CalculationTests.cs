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
}
