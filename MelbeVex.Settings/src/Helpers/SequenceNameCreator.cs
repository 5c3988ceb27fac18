/*
 * Names dance sequence and section elements such as "MB1Sq3". The parts are the dance code, a
 * sequence digit, 'q' or 'e' for sequence or section, an optional section digit before "Se", and a
 * level. Both methods require the code to be in _translations before building text from the
 * groups, and GetNumberIndicator turns digits into ordinals. Rumba forms are named by judges' or
 * opposite side, and key-point groups add a period after "Seq" and "Sec". The scoring form gives
 * either just the dance name or, with withoutName, just the ordinals.
 */
using System.Text;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.Settings.Helpers
{
    public class SequenceNameCreator : ILongSinglesPairsIceDanceNameCreator
    {
        private readonly Dictionary<string, string> _translations = new()
        {
            {"AT", "Argentine Tango"},
            {"AW", "American Waltz"},
            {"BL", "Blues"},
            {"CC", "Cha-Cha Congelado"},
            {"DW", "Dutch Waltz"},
            {"EW", "European Waltz"},
            {"FO", "Fourteenstep"},
            {"FS", "Finnstep"},
            {"FT", "Foxtrot"},
            {"GW", "Golden Waltz"},
            {"KI", "Kilian"},
            {"MB", "Midnight Blues"},
            {"OW", "Austrian Waltz"},
            {"PD", "Paso Doble"},
            {"QS", "Quickstep"},
            {"R", "Rumba"},
            {"RB", "Rhythm Blues"},
            {"RF", "Rocker Foxtrot"},
            {"RH", "Rhumba"},
            {"RW", "Ravensburger Waltz"},
            {"SD", "Swing Dance"},
            {"SS", "Silver Samba"},
            {"SW", "Starlight Waltz"},
            {"TA", "Tango"},
            {"TC", "Tango Canasta"},
            {"TF", "Tango Fiesta"},
            {"TR", "Tango Romantica"},
            {"VW", "Viennese Waltz"},
            {"WW", "Westminster Waltz"},
            {"WiW", "Willow Waltz"},
            {"YP", "Yankee Polka"},
            {"TTF", "Tea-Time Foxtrot"},
            {"TFO", "Ten Fox"},
            {"HHO", "Hickory Hoedown"}
        };

        /// <summary>
        /// The dance code of up to three capitals or 'i' backtracks to leave the "S" for "Sq" or
        /// "Se", so "MBSq" reads the code "MB". The lookbehind stops an "S" directly after "St"
        /// from starting the sequence part. Group 4 wraps the section digit and "Se".
        /// </summary>
        private readonly Regex _sequenceMatch = new(@"([A-Zi]{1,3})?(\d)?(?<!St)S(q|e)((\d)Se)?([1-9B])?");
        private const int DANCE = 1;
        private const int SEQUENCE = 2;
        private const int TYPE = 3;
        private const int SECTION = 5;
        private const int LEVEL = 6;

        public string CreateLongName(string abbreviation, ElementGroup elementGroup)
        {
            var match = _sequenceMatch.Match(abbreviation);
            var group = match.Groups[DANCE].Value;
            if (!match.Success || !_translations.ContainsKey(group))
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            var discipline = match.Groups[DANCE].Value;
            sb.Append(_translations[discipline]);
            var side = match.Groups[SEQUENCE].Value;
            // Cha-Cha Congelado counts as a rumba form only in the two
            // pattern-dance-without-key-point groups. The hyphen is then replaced by a space at
            // the end.
            var isRumba = string.Equals(discipline, "CC") 
                          && (elementGroup == ElementGroup.PatternDanceWithoutKeyPoint || elementGroup == ElementGroup.SoloPatternDanceWithoutKeyPoint);
            // "R1Sq" gives "Rumba Seq Judges Side". Any sequence digit other than "1", or none,
            // gives "Opposite Side". This branch ignores the section digit.
            if (string.Equals(discipline, "R") | isRumba)
            {
                sb.Append(" Seq");
                sb.Append(string.Equals(side, "1") ? " Judges Side" : " Opposite Side");
            }
            else
            {
                var type = match.Groups[TYPE].Value;
                var number = GetNumberIndicator(match.Groups[SEQUENCE].Value);
                var seq = "Seq";
                var sec = "Sec";
                // Key-point groups, compared by equality, get "Seq." and "Sec.", except for
                // Westminster Waltz.
                if (elementGroup == ElementGroup.SoloPatternDanceWithKeyPoint || elementGroup == ElementGroup.PatternDanceWithKeyPoint)
                    if (!string.Equals(discipline, "WW"))
                    {
                        seq += ".";
                        sec += ".";
                    }

                // 'e' labels the number as a section. "TA2Se" gives "Tango 2nd Sec", and
                // "TA1Sq2Se4" gives "Tango 1st Seq 2nd Sec 4".
                if (string.Equals(type, "e"))
                {
                    sb.Append($" {number} {sec}");
                }
                else
                {
                    sb.Append($" {number} {seq}");
                }

                if (match.Groups[SECTION].Success)
                {
                    var sectionNumber = GetNumberIndicator(match.Groups[SECTION].Value);
                    sb.Append($" {sectionNumber} {sec}");
                }
            }

            if (match.Groups[LEVEL].Success)
            {
                sb.Append($" {match.Groups[LEVEL].Value}");
            }

            // For CC in a rumba group, "CC2Sq" yields "Cha Cha Congelado Seq Opposite Side".
            return isRumba ? sb.ToString().Replace("-", " ") : sb.ToString();
        }

        public string CreateScoringName(string abbreviation, ElementGroup elementGroup = ElementGroup.None, bool withoutName = false)
        {
            var match = _sequenceMatch.Match(abbreviation);
            var group = match.Groups[DANCE].Value;
            if (!match.Success || !_translations.ContainsKey(group))
            {
                return string.Empty;
            }

            // withoutName drops the dance. "MB1Sq2Se" gives "1st Seq - 2nd Sec", "MB1Sq" gives
            // "1st Sequence", and no sequence digit gives empty. The dance code must still be
            // known.
            if (withoutName)
            {
                var result = new StringBuilder();
                var typeGroup = match.Groups[SEQUENCE];
                var levelGroup = match.Groups[SECTION];
                if (!typeGroup.Success)
                {
                    return result.ToString();
                }

                result.Append(GetNumberIndicator(typeGroup.Value));
                result.Append(" Seq");
                if (levelGroup.Success)
                {
                    result.Append(" - ");
                    result.Append(GetNumberIndicator(levelGroup.Value));
                    result.Append(" Sec");
                }
                else
                {
                    result.Append("uence");
                }

                return result.ToString();

            }
            
            var sb = new StringBuilder();
            var discipline = match.Groups[DANCE].Value;
            sb.Append(_translations[discipline]);
            // Here only PatternDanceWithoutKeyPoint turns the name into "Cha Cha Congelado". The
            // solo group keeps the hyphen.
            var isRumba = string.Equals(discipline, "CC") && elementGroup == ElementGroup.PatternDanceWithoutKeyPoint;
            return isRumba ? sb.ToString().Replace("-", " ") : sb.ToString();
        }

        private static string GetNumberIndicator(string input)
        {
            if (input.Equals("1"))
            {
                return "1st";
            }
            else if (input.Equals("2"))
            {
                return "2nd";
            }
            else if (input.Equals("3"))
            {
                return "3rd";
            }

            // Digits other than 1 to 3 get "th", so "4" gives "4th".
            return input + "th";
        }
    }
}
