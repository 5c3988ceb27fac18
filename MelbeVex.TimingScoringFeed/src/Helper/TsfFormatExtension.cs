using System;
using System.Globalization;

namespace MelbeVex.TimingScoringFeed.Helper;

/// <summary>
/// Formats domain values as the text the feed messages carry: invariant culture, scores with two
/// decimals, dates and times in ISO 8601 form. Missing values become empty strings.
/// </summary>
public static class TsfFormatExtension
{
    private static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

    public static string ToTsfDateTime(this DateTime value) => value.ToString("yyyy-MM-dd'T'HH:mm:ss", Culture);

    public static string ToTsfDate(this DateTime value) => value.ToString("yyyy-MM-dd", Culture);

    public static string ToTsfTimeWithColons(this DateTime value) => value.ToString("HH:mm:ss", Culture);

    /// <summary>
    /// A span of the day as hours, minutes and seconds, e.g. 13:05:00.
    /// </summary>
    public static string ToTsfTimeSpan(this TimeSpan value) => value.ToString(@"hh\:mm\:ss", Culture);

    /// <summary>
    /// A running time as minutes and seconds, with the hours in front once it reaches an hour,
    /// e.g. 2:40 or 1:02:40.
    /// </summary>
    public static string ToTsfRunningTime(this TimeSpan value)
    {
        var duration = value.Duration();
        var text = duration.TotalHours >= 1
            ? string.Format(Culture, "{0}:{1:00}:{2:00}", (int)duration.TotalHours, duration.Minutes, duration.Seconds)
            : string.Format(Culture, "{0}:{1:00}", duration.Minutes, duration.Seconds);
        return value < TimeSpan.Zero ? "-" + text : text;
    }

    public static string ToTsfRunningTime(this TimeSpan? value) => value.HasValue ? value.Value.ToTsfRunningTime() : string.Empty;

    /// <summary>
    /// The session number with two digits, e.g. 01.
    /// </summary>
    public static string ToTsfSessionNumber(this int value) => value.ToString("00", Culture);

    public static string ToTsfSortOrder(this int value) => value.ToString(Culture);

    public static string ToTsfSortOrder(this int? value) => value.HasValue ? value.Value.ToTsfSortOrder() : string.Empty;

    public static string ToTsfRank(this int value) => value.ToString(Culture);

    public static string ToTsfRank(this int? value) => value.HasValue ? value.Value.ToTsfRank() : string.Empty;

    /// <summary>
    /// A season statistic such as a season best rank; zero means there is none and gives an empty string.
    /// </summary>
    public static string ToTsfStatistic(this int value) => value > 0 ? value.ToString(Culture) : string.Empty;

    public static string ToTsfPoints(this int value) => value.ToString(Culture);

    public static string ToTsfPoints(this decimal value) => value.ToString("0.##", Culture);

    public static string ToTsfScore(this decimal value) => value.ToString("0.00", Culture);

    public static string ToTsfScore(this decimal? value) => value.HasValue ? value.Value.ToTsfScore() : string.Empty;

    public static string ToTsfScore(this double value) => value.ToString("0.00", Culture);

    /// <summary>
    /// A score to beat; zero means there is nothing to beat and gives an empty string.
    /// </summary>
    public static string ToTsfScoreWithoutZero(this decimal value) => value == 0 ? string.Empty : value.ToTsfScore();

    public static string ToTsfScoreWithoutZero(this decimal? value) => value.HasValue ? value.Value.ToTsfScoreWithoutZero() : string.Empty;

    public static string ToTsfDeduction(this decimal value) => value.ToString("0.00", Culture);

    public static string ToTsfDeduction(this int value) => value.ToString(Culture);

    /// <summary>
    /// A grade of execution with its sign, e.g. +2, 0 or -1.
    /// </summary>
    public static string ToTsfGoe(this int value) => value > 0 ? "+" + value.ToString(Culture) : value.ToString(Culture);

    public static string ToTsfNotNullString(this string value) => value ?? string.Empty;
}
