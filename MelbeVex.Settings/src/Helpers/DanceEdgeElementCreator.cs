/*
 * Turns dance edge element abbreviations (one of four two-letter prefixes, then "Ee", then an
 * optional level character) into readable names using one regex and a prefix-to-word table. The
 * long name is the translated prefix plus " Edge Element" and the level when present; the scoring
 * name is the translated prefix alone. Input that does not match gives an empty string.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.Settings.Helpers
{
    public class DanceEdgeElementCreator : ILongSinglesPairsIceDanceNameCreator
    {
        private const int LEVEL = 2;
        private const int TYPE = 1;
        /// <summary>
        /// Unanchored, so the pattern may sit anywhere in the abbreviation; group 1 is the prefix,
        /// group 2 the optional level 1 to 4 or B.
        /// </summary>
        private readonly Regex _danceEdgeElementRegEx = new Regex("(Sp|Cr|Se|IB)Ee([1234B])?");
        private readonly Dictionary<string, string> _translation = new Dictionary<string, string>()
        {
            {"Sp", "Spiral"},
            {"Cr", "Crouch"},
            {"Se", "Spread Eagle"},
            {"IB", "Ina Bauer Type"}
        };

        public string CreateLongName(string abbreviation, ElementGroup elementGroup)
        {
            Match regExMatch = _danceEdgeElementRegEx.Match(abbreviation);
            string name = regExMatch.Groups[1].Value;
            if (!regExMatch.Success || !_translation.ContainsKey(name))
            {
                return string.Empty;
            }
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(_translation[name]);
            stringBuilder.Append(" Edge Element");
            // Example: "SeEe3" gives "Spread Eagle Edge Element 3", while "CrEe" has no group 2
            // and gives "Crouch Edge Element".
            if (regExMatch.Groups[2].Success)
            {
                stringBuilder.Append($" {regExMatch.Groups[2].Value}");
            }
            return stringBuilder.ToString();
        }

        public string CreateScoringName(string abbreviation, ElementGroup elementGroup = ElementGroup.None, bool withoutName = false)
        {
            Match regExMatch = _danceEdgeElementRegEx.Match(abbreviation);
            string name = regExMatch.Groups[1].Value;
            if (!regExMatch.Success || !_translation.ContainsKey(name))
            {
                return string.Empty;
            }
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(_translation[name]);
            return stringBuilder.ToString();
        }
    }
}
