using System;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.ServiceContract.Interfaces;
using DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Definitions;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Builders
{
    /// <summary>
    /// Converts between TimeSpan and the nine-digit field-of-play text hhmmssmmm.
    /// </summary>
    public class OdfTimeBuilder : IOdfTimeBuilder, ITransientBuilder
    {
        public string BuildOdfTime(TimeSpan time)
        {
            //from the spec:
            //A FieldOfPlay time object is represented by the form hhmmssmmm for durations and end times.
            //hh is a two-digit number for hours. mm and ss are two-digit numbers for minutes and seconds. mmm is a three-digit number for milliseconds. 
            return string.Format("{0:hh}{0:mm}{0:ss}{0:fff}", time);
        }

        /// <summary>
        /// Reverses BuildOdfTime. For example, "010203004" gives 01:02:03.004.
        /// </summary>
        public TimeSpan ParseOfTime(string odfTime)
        {
            // A missing time is read as zero rather than rejected.
            if (odfTime == null)
                return TimeSpan.Zero;

            // Only the length is checked here. Each section is checked for digits when GetSection
            // parses it.
            if (odfTime.Length != 9)
                throw new ArgumentException("Odf time must be 9 digits at length.", nameof(odfTime));

            int hours = GetSection(odfTime, 0, 2, "hours");
            int minutes = GetSection(odfTime, 2, 2, "minutes");
            int seconds = GetSection(odfTime, 4, 2, "seconds");
            int milliseconds = GetSection(odfTime, 6, 3, "milliseconds");

            // The fields are not range-checked. TimeSpan adds overflow into the larger units, so
            // "000075000" gives 1 min 15 s.
            return new TimeSpan(0, hours, minutes, seconds, milliseconds);
        }

        /// <summary>
        /// Reads given length of a given substring of the odf time and parses the given value to int.
        /// </summary>
        /// <param name="odfTime">The string to extract the value from.</param>
        /// <param name="index">Start index of the section.</param>
        /// <param name="length">Length of the section.</param>
        /// <param name="nameOfSection">Name of the section of the odf time. This is used for exception</param>
        /// <returns>An integer representation of the section.</returns>
        private int GetSection(string odfTime, int index, int length, string nameOfSection)
        {
            int hours;
            // The section must parse as an int. Otherwise an ArgumentException names the failing
            // section.
            if (!int.TryParse(odfTime.Substring(index, length), out hours))
                throw new ArgumentException(string.Format("The {0} section of the odf time is not valid", nameOfSection));
            return hours;
        }
    }
}
