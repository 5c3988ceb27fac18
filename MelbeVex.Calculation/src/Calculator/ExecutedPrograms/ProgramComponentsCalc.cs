/*
 * Turns the judges' program component marks of an executed program into one average per skating
 * component. GetJudgesProgramComponentScoresPerSkatingComponent builds a list for each component,
 * indexed by judge id. The public calculators then drop the entry at index 0 and every
 * non-positive score, and pass the rest to the TrimmedMean collaborator, which must be assigned
 * before any calculation runs. The trimmed variant reads its trimming rule from the competition
 * settings, reached through the program's result.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Calculation.Calculator.ExecutedPrograms;

public class ProgramComponentsCalc : IProgramComponentsCalc
{
    public ITrimmedMean TrimmedMean { get; set; }

    public Dictionary<SkatingComponent, decimal> CalculatedTrimmedScorePerComponent(ExecutedProgram executedProgram)
    {
        // A judge id of -1 selects every judge rather than a single one.
        return CalculatedTrimmedScorePerComponent(executedProgram, -1);
    }

    public Dictionary<SkatingComponent, decimal> CalculatedTrimmedScorePerComponent(ExecutedProgram executedProgram, int judgeId)
    {
        Dictionary<SkatingComponent, List<decimal>> scoresPerComponent = GetJudgesProgramComponentScoresPerSkatingComponent(executedProgram.Judgements.ToList(), judgeId);
        // Reached through result, segment, category and event; a null anywhere along that chain
        // makes the call throw.
        var trimmedMean = executedProgram.Result.ParentSegment.ParentCategory.ParentEvent.CompetitionSetting.TrimmedMean;
        // RemoveReferee must run before RemoveZeros, because it removes by position, and index 0
        // only stands for judge 0 while the zero and negative entries are still in the list.
        return scoresPerComponent.ToDictionary(
            componentScores => componentScores.Key,
            componentScores => TrimmedMean.TrimmedAverage(RemoveZeros(RemoveReferee(componentScores.Value, judgeId)), trimmedMean));
    }

    public Dictionary<SkatingComponent, decimal> CalculatedUntrimmedScorePerComponent(IEnumerable<Judgement> judgements)
    {
        return GetJudgesProgramComponentScoresPerSkatingComponent(judgements.ToList()).ToDictionary(
            componentScores => componentScores.Key,
            componentScores => TrimmedMean.UntrimmedAverage(RemoveZeros(RemoveReferee(componentScores.Value, -1))));
    }

    public Dictionary<SkatingComponent, List<decimal>> GetJudgesProgramComponentScoresPerSkatingComponent(IList<Judgement> judgements, int judgeId = -1)
    {
        Dictionary<SkatingComponent, List<decimal>> scorePerComponent = new Dictionary<SkatingComponent, List<decimal>>();

        // Any non-negative id keeps only that judge's judgements; a negative id keeps all of them.
        IEnumerable<Judgement> usedJudgements = judgeId >= 0 ? judgements.Where(judgement => judgement.JudgeId == judgeId) : judgements;

        foreach (Judgement judgement in usedJudgements)
        {
            if (judgement.IsJudgeAssigned())
            {
                foreach (KeyValuePair<SkatingComponent, decimal> componentScore in judgement.SkatingComponents)
                {
                    if (!scorePerComponent.ContainsKey(componentScore.Key))
                    {
                        scorePerComponent.Add(componentScore.Key, new List<decimal>());
                    }
                    List<decimal> scores = scorePerComponent[componentScore.Key];
                    // Scores are stored with the judge's id as the index, so the list must reach
                    // that index before the assignment or the indexer throws; a later judgement
                    // with the same id overwrites the earlier score.
                    scores.FillWithDefaultValuesUntilIndex(judgement.JudgeId);
                    scores[judgement.JudgeId] = componentScore.Value;
                }
            }
        }
        return scorePerComponent;
    }

    private static IEnumerable<decimal> RemoveReferee(IEnumerable<decimal> scores, int judgeId)
    {
        List<decimal> scoresToTrim = new List<decimal>(scores);
        if (scoresToTrim.Count > 0)
        {
            // Index 0 is dropped unless the caller asked for judge 0 alone; e.g. with judgeId -1,
            // scores [0, 7.5, 8.0] become [7.5, 8.0], while for judge 0 its own score at index 0
            // is kept.
            if (judgeId != 0)
            {
                scoresToTrim.RemoveAt(0);
            }
        }
        return scoresToTrim;
    }

    private static List<decimal> RemoveZeros(IEnumerable<decimal> scores)
    {
        List<decimal> scoresToTrim = new List<decimal>(scores);
        // Scores at or below zero are dropped so they never enter the average.
        scoresToTrim.RemoveAll(obj => obj <= decimal.Zero);
        return scoresToTrim;
    }
}
