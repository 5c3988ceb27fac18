/*
 * Averages scores to two decimals, discarding one highest and one lowest score once the list
 * reaches the count set by the competition's trimming rule.
 */
using MelbeVex.Infrastructure.Common.Calculation;
using System;
using System.Collections.Generic;
using System.Linq;
using DomainTrimmedMean = MelbeVex.Infrastructure.DomainModel.Competition.TrimmedMean;

namespace MelbeVex.Calculation.Calculator.Helpers;

public class TrimmedMean : ITrimmedMean
{
    public decimal TrimmedAverage(IList<decimal> scores, DomainTrimmedMean trimmedMean)
    {
        int startCountForTrimmedMean = GetStartCountForTrimmedMean(trimmedMean);

        // Below the threshold the plain average is used, and None maps to int.MaxValue so it never
        // trims; with StartsWith5Judges, [7.25, 7.5, 8.0, 6.75, 7.0] loses 8.0 and 6.75, giving
        // 21.75 / 3 = 7.25.
        if (scores.Count < startCountForTrimmedMean)
        {
            return Average(scores);
        }

        List<decimal> cleanedScores = new List<decimal>(scores);
        // Remove takes out a single occurrence, so tied extremes lose only one copy each.
        cleanedScores.Remove(cleanedScores.Max());
        cleanedScores.Remove(cleanedScores.Min());
        return Average(cleanedScores);
    }

    public decimal UntrimmedAverage(IList<decimal> scores)
    {
        return Average(scores);
    }

    private static decimal Average(IList<decimal> scores)
    {
        decimal sumScores = scores.Sum();
        int countJudges = scores.Count;

        // An empty list averages to zero instead of dividing by zero; other results round half
        // away from zero, e.g. 7.125 becomes 7.13.
        if (countJudges == 0)
        {
            return decimal.Zero;
        }
        return Math.Round(sumScores / countJudges, 2, MidpointRounding.AwayFromZero);
    }

    private static int GetStartCountForTrimmedMean(DomainTrimmedMean trimmedMean)
    {
        return trimmedMean switch
        {
            DomainTrimmedMean.None => int.MaxValue,
            DomainTrimmedMean.StartsWith5Judges => 5,
            DomainTrimmedMean.StartsWith6Judges => 6,
            DomainTrimmedMean.StartsWith7Judges => 7,
            _ => throw new ArgumentOutOfRangeException(nameof(trimmedMean), trimmedMean, null)
        };
    }
}
