/*
 * Formats DateTime values as ODF date and time strings and checks each result against its regex
 * before returning it. The class is abstract with a protected constructor, so its static helpers
 * are called without an instance.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

public abstract class OdfTypeConverter
{
    #region Constants
    public const string ODF_DATE_FORMAT  = "yyyy-MM-dd";
    public const string ODF_DATE_PATTERN = "[0-9]{4}[\\-]{1}[0-9]{2}[\\-]{1}[0-9]{2}";
    public const string ODF_TIME_FORMAT  = "HHmmssfff";
    public const string ODF_TIME_PATTERN = "[0-9]{9}";
    #endregion

    #region Static Fields
    /// <summary>
    /// Each regex is built once and shared by all calls.
    /// </summary>
    private static Regex _dateRegex = new Regex(ODF_DATE_PATTERN);
    private static Regex _timeRegex = new Regex(ODF_TIME_PATTERN);
    #endregion

    #region Protected Constructors
    protected OdfTypeConverter()
    {
    }
    #endregion

    #region Public Methods
    public static string ConvertToOdfDateType(DateTime value)
    {
        // The invariant culture keeps the output in the yyyy-MM-dd shape whatever the thread
        // culture is.
        var formattedValue = value.ToString(ODF_DATE_FORMAT, CultureInfo.InvariantCulture);

        if (!_dateRegex.IsMatch(formattedValue))
        {
            throw new InvalidOperationException(
                string.Format("Formatted Value: {0} does not respect the odfDateType Pattern: 1.",
                              formattedValue,
                              ODF_DATE_PATTERN));
        }

        return formattedValue;
    }

    public static string ConvertToOdfTimeType(DateTime value)
    {
        // HH is a 24-hour clock and fff is milliseconds, so 13:05:07.042 becomes "130507042", nine
        // digits.
        var formattedValue = value.ToString(ODF_TIME_FORMAT);

        // The patterns have no anchors, so IsMatch succeeds if they match anywhere in the string.
        if (!_timeRegex.IsMatch(formattedValue))
        {
            throw new InvalidOperationException(
                string.Format("Formatted Value: {0} does not respect the odfTimeType Pattern: 1.",
                              formattedValue,
                              ODF_TIME_PATTERN));
        }

        return formattedValue;
    }
    #endregion
}
