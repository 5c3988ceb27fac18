/*
 * Defines a date and time formatting contract: it turns dates, offset timestamps and times into
 * strings, reads a string back into a DateTime, and declares a two-value modification indicator.
 */
using System;

namespace MelbeVex.Odf.Builder.Helper
{
	public interface IOdfDateTimeFormatter
	{
		string GetOdfDate(DateTime datetime);
		string GetOdfDateTimeStringWithOffset(DateTime datetime);
		DateTime GetOdfDateTimeWithOffset(DateTime datetime);
		DateTime GetOdfDateTimeWithoutOffset(string datetime);
		string GetOdfTime(TimeSpan time);
		string GetOdfTimeMinutesSeconds(TimeSpan time);
		string GetOdfTimeWithDots(DateTime datetime);
		string GetOdfTimeWithDots(TimeSpan time);
	}

	public enum ModificationIndicatorType
	{
		N,
		U
	}
}
