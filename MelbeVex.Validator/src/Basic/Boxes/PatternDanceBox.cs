/*
 * Checks pattern dance units against the rule whose Id matches the segment's DanceId and whose
 * key-point setting suits the segment type. Validate splits a unit into parts separated by '+'. It
 * also spends a choreographic allowance that lives on the instance and is never reset in this
 * class, so the allowance counts across every unit validated by one box.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Basic.Boxes;

public class PatternDanceBox : IPatternDanceBoxValidator
{
    private readonly IList<IPatternDanceRule> _patternDanceRules;

    private int _maxChoreographicCount = 1;

    public PatternDanceBox(IEnumerable<IPatternDanceRule> patternDanceRules)
    {
        _patternDanceRules = new List<IPatternDanceRule>(patternDanceRules);
    }
        
    public IList<IPatternDanceRule> GetAllPatternDanceRules()
    {
        return _patternDanceRules;
    }

    public IList<IPatternDanceRule> GetPatternDanceRules(Segment segment)
    {
        return segment.IsPatternDanceSegment() ? _patternDanceRules.Where(rule => CheckDance(rule, segment)).ToList() : new List<IPatternDanceRule>();
    }

    public bool Validate(Unit unit, Segment segment)
    {
        if (!segment.IsPatternDanceSegment())
        {
            return false;
        }

        var danceRule = _patternDanceRules.FirstOrDefault(rule => rule.Id == segment.DanceId);
        if (danceRule == null)
        {
            return false;
        }
            
        if (!CheckDance(danceRule, segment))
        {
            return false;
        }

        // Each part must be a key point or contain one of the rule's abbreviations as a substring.
        // The first part that fails returns false, even if choreographic parts before it have
        // already been counted.
        var splittedcombination = unit.ElementName.Split('+');
        var hasChoreographicSolo = false;
        foreach (string sd in splittedcombination)
        {
            if (sd.IsChoreographic())
            {
                _maxChoreographicCount -= 1;
                hasChoreographicSolo = true;
            }

            if (!sd.IsKeyPoint() && !danceRule.Abbreviations.Any(sd.Contains))
            {
                return false;
            }
        }
            
        // Example: the allowance starts at 1, so the first choreographic part leaves 0 and passes.
        // A second one, in the same unit or a later one, leaves -1 and fails.
        if (hasChoreographicSolo && _maxChoreographicCount < 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Yes requires a segment with key points, No requires one without, and Optional accepts
    /// either.
    /// </summary>
    private static bool CheckDance(IPatternDanceRule rule, Segment segment)
    {
        return (rule.KeyPoints == TriState.Yes && segment.SegmentType == Segment.Types.PatternDanceWithKeyPoint ||
                rule.KeyPoints == TriState.No && segment.SegmentType == Segment.Types.PatternDanceWithoutKeyPoint || rule.KeyPoints == TriState.Optional);
    }
}
