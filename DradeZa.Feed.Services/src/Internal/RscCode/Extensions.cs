/*
 * Helpers the partition wrappers use to cut and pad segments. All of them take new-format widths
 * from a fresh NewRscCode, so they always pad with '-' on the right.
 */
using System.Text;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal static class Extensions
    {
        public static string[] SplitTo(this string rscCodePart, params RscLevel[] levels)
        {
            var result = new string[levels.Length];
            var rsCodePart = new NewRscCode();
            var start = 0;
            for (var i = 0; i < levels.Length; i++)
            {
                var rscLevel = levels[i];
                var length = rsCodePart.GetRscPartLength(rscLevel);
                // Cuts consecutive substrings: "abcdefgh" with Unit and Subunit gives "abcd" and
                // "ef", and the rest is ignored. Null input gives an array of nulls, and input
                // that is too short throws ArgumentOutOfRangeException.
                result[i] = rscCodePart?.Substring(start, length);
                start += length;
            }

            return result;
        }

        public static void FillTo(this string[] stringArray, params Action<string>[] actions)
        {
            // Action i receives element i, so the levels and the actions must be listed in the
            // same order.
            if (stringArray.Length != actions.Length)
                throw new ArgumentOutOfRangeException();

            for (var i = 0; i < stringArray.Length; i++)
                actions[i].Invoke(stringArray[i]);
        }

        public static string Pad(this string rscPart, RscLevel rscLevel)
        {
            var rsCode = new NewRscCode();
            return rsCode.GetFilledRscPart(rscPart, rscLevel);
        }

        public static string PadLevels(this string stringEmpty, params RscLevel[] rscLevels)
        {
            var padded = new StringBuilder();
            foreach (var rscLevel in rscLevels)
            {
                // Pad never truncates. Called on string.Empty, this builds the all-dash
                // placeholder, for example six dashes for Unit plus Subunit.
                padded.Append(stringEmpty.Pad(rscLevel));
            }

            return padded.ToString();
        }
    }
}
