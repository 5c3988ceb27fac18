/*
 * Builds spin names with an unanchored regular expression. It reads optional flying 'F', pair 'P'
 * and change-of-foot 'C' prefixes, a one- or two-letter position code, "Sp", a level and a 'V'.
 * CreateLongName prints every part it finds in the order fly, change foot, pair, position, "Spin",
 * level, V, while CreateScoringName keeps only a few of them. GetSpinType maps the position code
 * to a word with a trailing space and chooses between "Comb." and "Combination" for "Co".
 */
using System.Text;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.Settings.Helpers
{
    public class SpinNameCreator : ILongSinglesPairsIceDanceNameCreator
    {
        /// <summary>
        /// 'C' counts as change of foot only when "Sp" does not follow directly, so "CSp" is a
        /// camel spin and "CCoSp" a change-foot combination. An "Sp" directly after "Ch", "ChP" or
        /// "Sy" cannot match, which keeps "ChSp" out.
        /// </summary>
        private readonly Regex _spinMatch = new(@"(F)?(P)?(C(?!Sp))?([A-Z][a-z]?)?(?<!Ch|ChP|Sy)Sp([1234B])?(V)?");
        private const int ABBREVIATION = 0;
        private const int FLY = 1;
        private const int PAIR = 2;
        private const int CHANGE_OF_FOOT = 3;
        private const int SPIN_TYPE = 4;
        private const int LEVEL = 5;
        private const int DOWN_GRADE = 6;

        public string CreateLongName(string abbreviation, ElementGroup elementGroup)
        {
            var sb = new StringBuilder();
            var match = _spinMatch.Match(abbreviation);
            if (!match.Success)
            {
                return string.Empty;
            }

            // "FCSSp4" gives "Fly. Change Foot Sit Spin 4". In singles, "PCoSp3V" gives "Pair
            // Combination Spin 3 V".
            if (match.Groups[FLY].Success)
            {
                sb.Append("Fly. ");
            }

            if (match.Groups[CHANGE_OF_FOOT].Success)
            {
                sb.Append("Change Foot ");
            }

            if (match.Groups[PAIR].Success)
            {
                sb.Append("Pair ");
            }

            var type = GetSpinType(match, elementGroup);
            sb.Append(type);
            sb.Append("Spin");
            sb.Append(Add(match, LEVEL));
            sb.Append(Add(match, DOWN_GRADE));
            return sb.ToString();
        }

        public string CreateScoringName(string abbreviation, ElementGroup elementGroup = ElementGroup.None, bool withoutName = false)
        {
            var sb = new StringBuilder();
            var match = _spinMatch.Match(abbreviation);
            if (!match.Success)
            {
                return string.Empty;
            }

            // "Fly." is kept only when the whole abbreviation, in any case, is "FSp", which gives
            // "Fly. Spin". "FCSp" scores as "Camel Spin". Change of foot, level and V are never
            // printed in this form.
            if (match.Groups[FLY].Success && abbreviation.ToUpper().Equals("FSP"))
            {
                sb.Append("Fly. ");
            }

            var isPair = match.Groups[PAIR].Success;
            if (isPair)
            {
                sb.Append("Pair ");
            }

            var type = GetSpinType(match, elementGroup)
                .Replace("Comb.", "Combo")
                .Replace("Combination", "Combo");

            sb.Append(type);
            // A pair combination drops "Spin", so "PCoSp4" scores as "Pair Combo". Other spins
            // keep it, so "CoSp" scores as "Combo Spin".
            if (!isPair || !type.Contains("Combo"))
            {
                sb.Append("Spin");
            }

            return sb.ToString().TrimEnd();
        }

        private static string Add(Match match, int groupNumber)
        {
            return !match.Groups[groupNumber].Success ? string.Empty : " " + match.Groups[groupNumber].Value;
        }

        private static string GetSpinType(Match match, ElementGroup elementGroup)
        {
            var spinType = match.Groups[SPIN_TYPE].Value;
            var abbreviation = match.Groups[ABBREVIATION].Value;
            if (spinType.Equals("C"))
            {
                return "Camel ";
            }
            if (spinType.Equals("U"))
            {
                return "Upright ";
            }
            if (spinType.Equals("S"))
            {
                return "Sit ";
            }
            if (spinType.Equals("L"))
            {
                return "Layback ";
            }
            if (spinType.Equals("D"))
            {
                return "Dance ";
            }
            if (spinType.Equals("Co"))
            {
                // "Combination " comes when the group is exactly Singles or Pairs and the match
                // starts with "CoSp", or when the match starts with "PCoSp" or "FCoSp"; otherwise
                // the result is "Comb. ". So "CoSp4" is "Combination Spin 4" in singles and "Comb.
                // Spin 4" in other groups, and "CCoSp" always gets "Comb.".
                if (!(elementGroup == ElementGroup.Singles || elementGroup == ElementGroup.Pairs) 
                    || !abbreviation.StartsWith("CoSp"))
                {
                    if (!abbreviation.StartsWith("PCoSp") && !abbreviation.StartsWith("FCoSp"))
                    {
                        return "Comb. ";
                    }
                }
                

                return "Combination ";
            }

            // An unknown or missing position code adds nothing, so "Sp" alone is named just
            // "Spin".
            return string.Empty;
        }
    }
}
