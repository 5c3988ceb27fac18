/*
 * Names elements whose abbreviation contains one of a fixed list of codes, optionally followed by
 * a letter and a level. The long form is the translated name, then a " Lady", " Woman" or " Man"
 * suffix, then the level. The scoring form first shortens the translated words and omits the
 * level. For singles and pairs groups, GetChoreoSpin also abbreviates "Choreographic". Both
 * methods handle the "kp" code separately from the others.
 */
using System.Text;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.Settings.Helpers
{
    public class SimpleNameCreator : ILongSinglesPairsIceDanceNameCreator
    {
        /// <summary>
        /// Alternatives are tried left to right at the leftmost position, so "ChPSp" is reached
        /// after "ChSp" fails on 'P'. Group 2 takes one letter from W, L, M, Y, N or T, and only L,
        /// W and M change the name. Group 3 is a digit 1-9 or 'B'.
        /// </summary>
        private readonly Regex _regex = new(@"(CDE|OFT|ChAJ|ChRS|ChSp|ChSq|ChTw|ChSl|ChSt|ChHy|ChPSp|STw|SqTw|SyTw|SoTw|PiF|kp|EXEL|ExEl|TRANS|COMBO|SEQ|REP|TBC)([WLMYNT])?([1-9B])?");

        private readonly Dictionary<string, string> _translation = new()
        {
            { "CDE", "Creative Dance Element" },
            { "OFT", "One Foot Turns Sequence" },
            { "ChAJ", "Choreographic Assisted Jump/Lifting Movement" },
            { "ChRS", "Choreographic Rhythm Sequence" },
            { "ChSp", "Choreographic Spinning Movement" },
            { "ChSq", "Choreo Sequence" },
            { "ChTw", "Choreographic Twizzling Movement" },
            { "ChSl", "Choreographic Sliding Movement" },
            { "ChSt", "Choreographic Character Step Sequence" },
            { "ChHy", "Choreographic Hydroblading Movement" },
            { "ChPSp", "Choreo Pair Spin" },
            { "STw", "Synchronized Twizzles" },
            { "SqTw", "Sequential Twizzles" },
            { "SyTw", "Synchronized Twizzles" },
            { "SoTw", "Solo Twizzles" },
            { "PiF", "Pivot Figure" },
            { "kp", "kp" },
            { "EXEL", "Extra Element" },
            { "ExEl", "Extra Element" },
            { "TRANS", "Transition" },
            { "COMBO", "COMBO" },
            { "SEQ", "SEQ" },
            { "REP", "REP" },
            { "TBC", "to be clarified" }
        };
        private const int LADY_MAN = 2;
        private const int LEVEL = 3;
        private const int TYPE = 1;

        public string CreateLongName(string abbreviation, ElementGroup elementGroup)
        {
            var match = _regex.Match(abbreviation);
            var value = match.Groups[TYPE].Value;
            if (!match.Success || !_translation.ContainsKey(value))
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            var name = _translation[value];
            // "ChSp" in a singles group becomes "Choreo Spin". Other groups keep the full
            // translation.
            name = GetChoreoSpin(elementGroup, name);
            sb.Append(name);

            if (string.Equals(value, "kp"))
            {
                // For key points, the whole abbreviation with every "kp" removed is appended after
                // "kp", so "kpNY" gives "kp" followed by "NY". No lady/man suffix or level is
                // added.
                sb.Append(abbreviation.Replace("kp", string.Empty));
            }
            else
            {
                sb.Append(GetLadyMan(match));

                // "STwL3" gives "Synchronized Twizzles Lady 3".
                if (match.Groups[LEVEL].Success)
                {
                    sb.Append($" {match.Groups[LEVEL].Value}");
                }
            }

            return sb.ToString();
        }

        public string CreateScoringName(string abbreviation, ElementGroup elementGroup = ElementGroup.None, bool withoutName = false)
        {
            var match = _regex.Match(abbreviation);
            var value = match.Groups[TYPE].Value;
            if (!match.Success || !_translation.ContainsKey(value))
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            // The replacements run in this order on the translation. "ChAJ" becomes "Choreo
            // Assist. Jump/Lifting", "ChSt" becomes "Choreo Step Seq." and "SqTw" becomes "Seq.
            // Twizzles".
            var name = _translation[value]
                .Replace("graphic", string.Empty)
                .Replace(" Movement", string.Empty)
                .Replace(" Character", string.Empty)
                .Replace("Assisted", "Assist.")
                .Replace("Sequence", "Seq.")
                .Replace("Spinning", "Spin")
                .Replace("Twizzling", "Twizzles")
                .Replace("Synchronized", "Sync.")
                .Replace("Sequential", "Seq.");

            name = GetChoreoSpin(elementGroup, name);
            sb.Append(name);

            // Key points score as "Key Point" whatever follows "kp".
            if (string.Equals(value, "kp"))
            {
                return "Key Point";
            }

            // The scoring form keeps the lady/man suffix but never the level.
            sb.Append(GetLadyMan(match));

            return sb.ToString();
        }

        private static string GetChoreoSpin(ElementGroup elementGroup, string name)
        {
            // Only names for groups with the Pairs or Singles flag are abbreviated.
            if (!elementGroup.HasFlag(ElementGroup.Pairs) && !elementGroup.HasFlag(ElementGroup.Singles))
            {
                return name;
            }

            name = name.Replace("Choreographic", "Choreo");
            name = name.Replace("Spinning Movement", "Spin");
            return name;
        }

        private static string GetLadyMan(Match match)
        {
            var group = match.Groups[LADY_MAN].Value;
            switch (group)
            {
                case "L":
                    return " Lady";
                case "W":
                    return " Woman";
                default:
                {
                    // Y, N, T or no letter give no suffix. Only "M" falls through to " Man".
                    if (!group.Equals("M"))
                    {
                        return string.Empty;
                    }

                    break;
                }
            }

            return " Man";

        }
    }
}
