using ServiceContracts.Print;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace MelbeVex.Ui.Infrastructure.BasicComponents
{
    public static class EnumHelper
    {
        /// <summary>
        ///     Get description value from enumerate item, if not set, use enumerate key.
        ///     Based on:
        ///     http://stackoverflow.com/questions/512313/c-sharp-string-representation-of-an-enum-with-whitespace-if-description-not-fou
        /// </summary>
        /// <param name="value">The enumerate value.</param>
        /// <returns>The description if found, otherwise defaults to string representation.</returns>
        public static string Description(this Enum value)
        {
            // Needs a value that matches a single declared member. For a combined flags value or
            // an undeclared number, GetField returns null and the call throws.
            var descriptionAttributes =
                    value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (!descriptionAttributes.Any())
            {
                // Example: LiveData without an attribute becomes "Live Data".
                return SplitPascalCase(value.ToString());
            }

            // The first attribute wins. An attribute with a null description yields null.
            return (descriptionAttributes.First() as DescriptionAttribute)?.Description;
        }

        /// <summary>
        ///     Gets the report level for the passed enum value. If there is no report level attached (<see cref="ReportLevelAttribute"/>), the
        ///     default value (<see cref="OutputLevel.Report"/>) will be returned.
        /// </summary>
        /// <param name="value">Enum value to extract the <see cref="ReportLevelAttribute"/> value from.</param>
        /// <returns>Setted <see cref="ReportLevelAttribute"/> value or default value (<see cref="OutputLevel.Report"/>).</returns>
        public static OutputLevel OutputLevel(this Enum value)
        {
            var reportLevelAttributes =
                    value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(ReportLevelAttribute), false);

            // Without an attribute this returns default(OutputLevel), the member with value zero.
            return (reportLevelAttributes.FirstOrDefault() as ReportLevelAttribute)?.Level ?? default(OutputLevel);
        }

        /// <summary>
        ///     Split a given PascalCase based string by whitespaces - e.g. useful for combobox enum items. Example: LiveData to
        ///     Live Data
        /// </summary>
        /// <param name="str">String to split.</param>
        /// <returns>String s splitted in whitespaces.</returns>
        public static string SplitPascalCase(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                // Null or empty input returns null, not an empty string.
                return null;
            }

            var newStr = new StringBuilder(32);
            // The first character is forced to upper case, so "liveData" becomes "Live Data".
            newStr.Append(char.ToUpper(str[0]));
            for (var i = 1; i < str.Length; i++)
            {
                // A space goes before every non-lowercase character, including digits and runs of
                // capitals. Example: "HTMLPage" becomes "H T M L Page" and "Level2" becomes "Level
                // 2".
                if (char.IsLower(str[i]) == false)
                {
                    newStr.Append(" ");
                }

                newStr.Append(str[i]);
            }


            return newStr.ToString();
        }
    }
}
