/*
 * Looks up pattern dance definitions and computes a variety bonus for one segment. Dance lookups
 * go through the optional PatternDanceBox and yield null or an empty list when it is unset.
 * GetVarietyBonus first asks SegmentRuleFactory whether the segment's rule enables the bonus. It
 * then lowers a count for each jump code found in a valid jump part and returns 2 once no count is
 * above zero, otherwise zero.
 */
namespace MelbeVex.Validator.Basic
{
    using System.Collections.Generic;
    using System.Linq;
    using Boxes;
    using Boxes.ElementValidation;
    using Infrastructure.BasicComponents;
    using Infrastructure.DomainModel.Competition;
    using Infrastructure.DomainModel.Performance;
    using Infrastructure.Common;

    public class ValidationProgram
    {
        private Segment _segment;
        /// <summary>
        /// One remaining count per jump code. It is never refilled, so counts from earlier
        /// GetVarietyBonus calls carry over to later ones.
        /// </summary>
        private readonly IDictionary<string, int> _varietyBonusJumps;

        public ValidationProgram(Segment segment)
        {
            _segment = segment;

            _varietyBonusJumps = new Dictionary<string, int>
            {{"A",1},{"T",1},{"S",1},{"F",1},{"Lz",1},{"Lo",1}};
        }

        public IPatternDanceBoxValidator PatternDanceBox { get; set; }

        public ISegmentRuleFactory SegmentRuleFactory { get; set; }

        public Dance GetPatternDance(int danceId)
        {
            // Searches all rules, not only this segment's, by Id; gives null when the box is unset
            // or no Id matches.
            var patternDance = PatternDanceBox?.GetAllPatternDanceRules().FirstOrDefault(rule => rule.Id == danceId);
            return patternDance != null
                ? new Dance(patternDance.Id, patternDance.Name, patternDance.Type, patternDance.Abbreviations)
                : null;
        }

        public IList<Dance> GetPatternDances()
        {
            // The null-conditional skips the whole chain, so an unset box yields an empty list.
            return PatternDanceBox?.GetPatternDanceRules(_segment)
                .Select(patternDanceRule =>
                    new Dance(patternDanceRule.Id, patternDanceRule.Name, patternDanceRule.Type,
                        patternDanceRule.Abbreviations)).ToList() ?? new List<Dance>();
        }

        public decimal GetVarietyBonus(IList<Unit> units)
        {
            var segmentRule = SegmentRuleFactory.FindRuleFrom(_segment);
            var doCheckVarietyBonus = segmentRule.VarietyBonus;
            // The rule is released right after its flag is read, before any unit is examined.
            SegmentRuleFactory.Dispose(segmentRule);

            if (!doCheckVarietyBonus)
                return decimal.Zero;

            foreach (var unit in units)
            {
                var elements = unit.ElementName.Split('+');
                foreach (var element in elements)
                {
                    if (!element.IsJump() || element.IsInvalid())
                        continue;

                    // Keys are copied into a list so values can be updated during the loop;
                    // matching is by substring, so one part can lower every code it contains.
                    foreach (var key in new List<string>(_varietyBonusJumps.Keys)
                        .Where(varietyJump => element.Contains(varietyJump)))
                    {
                        // Counts may go below zero; only whether they stay above zero matters.
                        _varietyBonusJumps[key]--;
                    }
                }
            }

            // For example, valid jumps 3A, 3T, 2S, 3F, 3Lz and 2Lo bring every count to zero and
            // give 2; leaving out any one code keeps a 1 and gives zero.
            return !_varietyBonusJumps.Any(pair => pair.Value > 0) ? 2 : decimal.Zero;
        }
    }
}
