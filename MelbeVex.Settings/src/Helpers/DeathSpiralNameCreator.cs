/*
 * Builds death spiral names from abbreviations made of a direction letter (F or B), an edge letter
 * (i or o), "Ds" and an optional level. Both public methods run the same regex and the same two
 * helpers, which return words with a trailing space so they can be appended directly. The long
 * name adds "Death Spiral" and the level; the scoring name stops after the edge word.
 */
using System.Text;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.Settings.Helpers
{
    public class DeathSpiralNameCreator : ILongSinglesPairsIceDanceNameCreator
    {
        private const int FORWARD_BACKWARD = 1;
        private const int INSIDE_OUTSIDE = 2;
        private const int LEVEL = 3;

        /// <summary>
        /// Groups: 1 direction, 2 edge, 3 optional level 1 to 4 or B, matching the constants above.
        /// </summary>
        private readonly Regex _deathSpiralFinder = new Regex(@"([FB])([io])Ds([B1234])?");

        public string CreateLongName(string abbreviation, ElementGroup elementGroup)
        {
            StringBuilder name = new StringBuilder();
            Match regExMatch = _deathSpiralFinder.Match(abbreviation);
            if (!regExMatch.Success)
            {
                return string.Empty;
            }
            // Example: "BoDs4" gives "Backward " + "Outside " + "Death Spiral" + " 4".
            name.Append(GetForwardBackward(regExMatch.Groups[FORWARD_BACKWARD].Value));
            name.Append(GetInsideOutside(regExMatch.Groups[INSIDE_OUTSIDE].Value));
            name.Append("Death Spiral");
            if (regExMatch.Groups[LEVEL].Success)
            {
                name.Append($" {regExMatch.Groups[LEVEL].Value}");
            }
            return name.ToString();
        }

        public string CreateScoringName(string abbreviation, ElementGroup elementGroup = ElementGroup.None, bool withoutName = false)
        {
            StringBuilder name = new StringBuilder();
            Match regExMatch = _deathSpiralFinder.Match(abbreviation);
            if (!regExMatch.Success)
            {
                return string.Empty;
            }
            name.Append(GetForwardBackward(regExMatch.Groups[FORWARD_BACKWARD].Value));
            // TrimEnd drops the helper's trailing space, so "FiDs2" scores as "Forward Inside".
            name.Append(GetInsideOutside(regExMatch.Groups[INSIDE_OUTSIDE].Value).TrimEnd());
            return name.ToString();
        }

        private static string GetForwardBackward(string name)
        {
            return string.Equals(name, "F") ? "Forward " : "Backward ";
        }

        private static string GetInsideOutside(string name)
        {
            return string.Equals(name, "i") ? "Inside " : "Outside ";
        }
    }
}
