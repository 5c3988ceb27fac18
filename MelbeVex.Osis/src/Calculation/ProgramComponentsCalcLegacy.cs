/*
 * Supplies program component scores per skating component. The trimmed variant copies the stored
 * legacy component values, reached through the first judgement's parent result. The untrimmed
 * variant gathers every judge's raw scores into per-component lists indexed by judge id. It then
 * drops the first position and all non-positive scores, and averages the rest through TrimmedMean,
 * which must be set before that call.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Osis.Calculation
{
    public class ProgramComponentsCalcLegacy : IProgramComponentsCalc
    {
        public ITrimmedMean TrimmedMean { get; set; }

        public Dictionary<SkatingComponent, decimal> CalculatedTrimmedScorePerComponent(ExecutedProgram executedProgram)
        {
            // The judge id passed on here is not used by the two-argument overload.
            return CalculatedTrimmedScorePerComponent(executedProgram, -1);
        }

        public Dictionary<SkatingComponent, decimal> CalculatedTrimmedScorePerComponent(
            ExecutedProgram executedProgram,
            int judgeId)
        {
            CompetitorResultRankLegacy competitorResultRank = null;
            // Reuses the sequence when it is already a list, so the judgements are not enumerated
            // twice.
            IList<Judgement> judgements = executedProgram.Judgements as IList<Judgement> ??
                                          executedProgram.Judgements.ToList();
            // The first judgement's parent result stands for the whole program; with no judgements
            // an empty dictionary is returned.
            if (judgements.Any())
            {
                var firstOrDefault = judgements.FirstOrDefault();
                if (firstOrDefault != null)
                {
                    competitorResultRank = firstOrDefault.ParentResult.CompetitorResultRankLegacy;
                }
            }

            Dictionary<SkatingComponent, decimal> calculatedTrimmedScorePerComponent =
                new Dictionary<SkatingComponent, decimal>();
            if (competitorResultRank == null)
            {
                return calculatedTrimmedScorePerComponent;
            }
            foreach (var skatingComponent in competitorResultRank.SkatingComponents)
            {
                calculatedTrimmedScorePerComponent.Add(skatingComponent.Key, skatingComponent.Value);
            }

            return calculatedTrimmedScorePerComponent;
        }

        public Dictionary<SkatingComponent, decimal> CalculatedUntrimmedScorePerComponent(
            IEnumerable<Judgement> judgements)
        {
            return GetJudgesProgramComponentScoresPerSkatingComponent(judgements)
                .ToDictionary(componentScores => componentScores.Key,
                    componentScores =>
                        TrimmedMean.UntrimmedAverage(RemoveZeros(RemoveReferee(componentScores.Value, -1))));
        }

        public Dictionary<SkatingComponent, List<decimal>> GetJudgesProgramComponentScoresPerSkatingComponent(
            IEnumerable<Judgement> judgements)
        {
            var judgeSkatingComponentScores = new Dictionary<SkatingComponent, List<decimal>>();
            foreach (var judgement in judgements)
            {
                foreach (var skatingComponent in judgement.SkatingComponents)
                {
                    if (!judgeSkatingComponentScores.ContainsKey(skatingComponent.Key))
                    {
                        judgeSkatingComponentScores.Add(skatingComponent.Key, new List<decimal>());
                    }
                    var detail = judgeSkatingComponentScores[skatingComponent.Key];
                    // Grows the list until index JudgeId exists, so position n always belongs to
                    // judge id n and judges without a score leave the helper's filler values in
                    // their slots.
                    ListHelper.FillWithDefaultValuesUntilIndex(detail, judgement.JudgeId);
                    // A later judgement with the same JudgeId overwrites the earlier value for
                    // that component.
                    detail[judgement.JudgeId] = skatingComponent.Value;
                }
            }

            return judgeSkatingComponentScores;
        }

        private static IEnumerable<decimal> RemoveReferee(IEnumerable<decimal> scores, int judgeId)
        {
            var list = new List<decimal>(scores);
            if (list.Count <= 0)
            {
                return list;
            }
            // Any id except 0 removes the first entry; with id 0 the list is returned whole, and
            // an empty input comes back empty.
            if (judgeId != 0)
            {
                list.RemoveAt(0);
            }

            return list;
        }

        private static List<decimal> RemoveZeros(IEnumerable<decimal> scores)
        {
            var list = new List<decimal>(scores);
            // Removes zeros as well as negative values.
            list.RemoveAll(obj => obj <= decimal.Zero);
            return list;
        }
    }
}
