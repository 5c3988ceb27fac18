/*
 * Names pattern dance section elements. For "1MB2", the long form is "Midnight Blues 1st Sec 2"
 * and the scoring form is "Midnight Blues Section 1". Both methods run the same unanchored
 * expression for a side digit, a two-letter dance code with an optional 'F', and an optional
 * level, then translate the code through _translations. A code missing from the table adds no
 * dance name, but the side text is still appended, so the result is not empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.Settings.Helpers
{
    public class PatternDanceElementsNamesCreator : ILongSinglesPairsIceDanceNameCreator
    {
        private readonly Dictionary<string, string> _translations = new ()
        {
            {"MB", "Midnight Blues"},
            {"BL", "Blues"},
            {"CC", "Cha Cha Congelado"},
            {"RH", "Rhumba"},
            {"AT", "Argentine Tango"},
            {"TR", "Tango Romantica"},
            {"SS", "Silver Samba"},
            {"QS", "Quickstep"},
            {"RW", "Ravensburger Waltz"},
            {"SW", "Starlight Waltz"},
            {"PD", "Paso Doble"},
            {"FS", "Finnstep"},
            {"TTF", "Tea Time Foxtrot"},
            {"RF", "Rocker Foxtrot"},
            {"YP", "Yankee Polka"},
            {"WW", "Westminster Waltz"},
            {"GW", "Golden Waltz"}
        };

        /// <summary>
        /// The side digit 1 or 2 is required. "[A-Z]{2}F?" reads the three-letter "TTF" as well as
        /// two-letter codes, and the level is a digit or 'B'.
        /// </summary>
        private readonly Regex _regex = new ("([12])([A-Z]{2}F?)(\\d|B)?");

        private const int SIDE = 1;
        private const int TYPE = 2;
        private const int LEVEL = 3;
        
        public string CreateLongName(string abbreviation, ElementGroup elementGroup)
        {
            var match = _regex.Match(abbreviation);
            if (!match.Success)
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            var value = match.Groups[TYPE].Value;
            var name = _translations.TryGetValue(value, out var translation) ? translation :  string.Empty;
            sb.Append(name);

            // Only Blues is labelled a sequence: "2BL" gives "Blues 2nd Seq", while "2MB" gives
            // "Midnight Blues 2nd Sec".
            var isBlues = string.Equals(value, "BL");
            var sideValue = match.Groups[SIDE].Value;
            if (!string.IsNullOrEmpty(sideValue))
            {
                var text = sideValue.Equals("1") ? "1st" : "2nd";
                if (isBlues)
                {
                    sb.Append($" {text} Seq");
                }
                else
                {
                    sb.Append($" {text} Sec");
                }
            }
            // The level is copied as written after a space, so "1RW3" gives "Ravensburger Waltz
            // 1st Sec 3".
            if (match.Groups[LEVEL].Success)
            {
                sb.Append($" {match.Groups[LEVEL].Value}");
            }

            return sb.ToString();
        }

        public string CreateScoringName(string abbreviation, ElementGroup elementGroup = ElementGroup.None, bool withoutName = false)
        {
            var match = _regex.Match(abbreviation);
            if (!match.Success)
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            var value = match.Groups[TYPE].Value;
            var name = _translations.TryGetValue(value, out var translation) ? translation :  string.Empty;
            sb.Append(name);

            var sideValue = match.Groups[SIDE].Value;
            if (string.IsNullOrEmpty(sideValue))
            {
                return sb.ToString();
            }
            // The scoring form spells the side as "Section 1" or "Section 2" and never adds the
            // level.
            var text = sideValue.Equals("1") ? "Section 1" : "Section 2";
            sb.Append($" {text}");

            return sb.ToString();
        }
    }
}
