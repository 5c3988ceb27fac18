/*
 * Builds long and scoring names for lift abbreviations with an unanchored regular expression. It
 * reads an optional group digit, an optional type code, "Li" and a level. Both methods look the
 * type up through GetType, which returns the name with a trailing space, or empty for an unknown
 * or missing code, so "Lift" can be appended directly. The scoring name replaces the group digit
 * with a hold description instead of printing the digit.
 */
using System.Text;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.Settings.Helpers
{
    public class LiftNameCreator : ILongSinglesPairsIceDanceNameCreator
    {
        private readonly Dictionary<string, string> _names = new()
        {
            {"T", "Toe Lasso"},
            {"A", "Axel Lasso"},
            {"R", "Reverse Lasso"},
            {"B", "Backward Lasso"},
            {"S", "Step in Lasso"},
            {"Ch", "Choreographic Dance"},
            {"ChP", "Choreo Pair"},
            {"Co", "Combo"},
            {"Cu", "Curve"},
            {"Lo", "Long"},
            {"Ro", "Rotational"},
            {"Sl", "Straight Line"},
            {"Sta", "Stationary"}
        };

        /// <summary>
        /// The leftmost match is used. "5SLi4" yields group "5", type "S" and level "4". The type
        /// is one capital followed by lowercase letters or 'P', which lets "ChP" and "Sta" be read
        /// whole.
        /// </summary>
        private readonly Regex _liftMatch = new(@"(\d)?([A-Z][Pa-z]*)?Li([1234B])?");
        private const int GROUP = 1;
        private const int TYPE = 2;
        private const int LEVEL = 3;

        public string CreateLongName(string abbreviation, ElementGroup elementGroup)
        {
            var sb = new StringBuilder();
            var match = _liftMatch.Match(abbreviation);
            if (!match.Success)
            {
                return string.Empty;
            }

            if (match.Groups[GROUP].Success)
            {
                // "5SLi4" becomes "Group 5 Step in Lasso Lift 4". Without a digit the name starts
                // at the type, and an unknown type leaves just "Lift" plus the level.
                sb.Append($"Group {match.Groups[GROUP].Value} ");
            }

            var type = GetType(match);
            sb.Append(type);
            sb.Append("Lift");
            sb.Append(match.Groups[LEVEL].Success ? ' ' + match.Groups[LEVEL].Value : string.Empty);
            return sb.ToString();
        }

        public string CreateScoringName(string abbreviation, ElementGroup elementGroup = ElementGroup.None, bool withoutName = false)
        {
            var sb = new StringBuilder();
            var match = _liftMatch.Match(abbreviation);
            if (!match.Success)
            {
                return string.Empty;
            }

            var type = GetType(match);
            // Shortens the choreographic type: "Choreographic Dance " becomes "Choreo ", so "ChLi"
            // scores as "Choreo Lift".
            sb.Append(type
                .Replace("graphic", string.Empty)
                .Replace(" Dance", string.Empty));

            if (!match.Groups[GROUP].Success)
            {
                sb.Append("Lift");
            }
            else
            {
                // Digits 1 to 4 map to a hold in place of the word "Lift", so "3TLi" gives "Toe
                // Lasso Hand to Hip". Any other digit appends nothing, and "5TLi" gives "Toe
                // Lasso" once the trailing space is trimmed.
                var group = match.Groups[GROUP].Value;
                if (string.Equals(group, "1"))
                {
                    sb.Append("Armpit");
                }
                else if (string.Equals(group, "2"))
                {
                    sb.Append("Waist");
                }
                else if (string.Equals(group, "3"))
                {
                    sb.Append("Hand to Hip");
                }
                else if (string.Equals(group, "4"))
                {
                    sb.Append("Hand to Hand");
                }
            }

            return sb.ToString().TrimEnd();
        }

        private string GetType(Match match)
        {
            var typeGroup = match.Groups[TYPE].Value;
            if (!_names.TryGetValue(typeGroup, out var type))
            {
                return string.Empty;
            }

            // The trailing space separates the type from the next word. CreateScoringName trims it
            // when nothing follows.
            return type + " ";
        }
    }
}
