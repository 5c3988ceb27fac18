/*
 * Holds the settings of one jump repetition rule: maximum count, element level, conditions,
 * revolution counts, and flag levels with their start values.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Validator.Basic.Boxes.ElementValidation;

public class JumpRepetitionRule : IJumpRepetitionRule
{
    public JumpRepetitionRule(int maxCount, ElementLevel elementLevel, IEnumerable<string> condition,
        int[] revolutionCount, ElementLevel[] flagElementLevel, int[] flagStartFrom)
    {
        MaxCount = maxCount;
        ElementLevel = elementLevel;
        RevolutionCount = revolutionCount;
        FlagElementLevel = flagElementLevel;
        FlagStartFrom = flagStartFrom;
        // The conditions are copied into a new list, but the arrays are stored as passed, so later
        // changes by the caller show through.
        Condition = new List<string>(condition);
    }

    public IList<string> Condition { get; set; }
    public int MaxCount { get; set; }
    public ElementLevel ElementLevel { get; set; }
    public int[] RevolutionCount { get; set; }
    public ElementLevel[] FlagElementLevel { get; set; }
    public int[] FlagStartFrom { get; set; }
}
