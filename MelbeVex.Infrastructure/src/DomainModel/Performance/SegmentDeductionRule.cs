/*
 * Builds an in-memory deduction rule for a segment: a name, the panel responsible for it, a
 * display string of the allowed amounts scaled by a factor, a sort index and, for majority
 * deductions, a majority value. Constructors either take the name and value from the caller or
 * derive them from the enum through the private helpers. Two Init overloads write the same fields
 * for regular and majority deductions. Type keeps the number of whichever enum was used, so
 * IsMajorityDeduction tells which enum it belongs to.
 */
using System;
using System.Globalization;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

public class SegmentDeductionRule
{
    /// <summary>
    /// Derives every field from the type: the name from EnumUtils.GetDescription with the segment's
    /// parent category type, the panel from GetResponsible and the value from GetFactoredValue. The
    /// segment and its ParentCategory must not be null.
    /// </summary>
    public SegmentDeductionRule(Segment segment, DeductionType type, int mapIndex, decimal factor = 1)
    {
        Init(type, EnumUtils.GetDescription(type, segment.ParentCategory.Type), GetResponsible(type),
            GetFactoredValue(type, factor), mapIndex, factor);
    }

    public SegmentDeductionRule(DeductionType type, string name, Responsible responsible, string value, int mapIndex,
        decimal factor = 1)
    {
        Init(type, name, responsible, value, mapIndex, factor);
    }

    public SegmentDeductionRule(Segment segment, DeductionType type, string value, int mapIndex, decimal factor = 1)
    {
        // Same as the first constructor, but it keeps the caller's value string instead of
        // building one.
        Init(type, EnumUtils.GetDescription(type, segment.ParentCategory.Type), GetResponsible(type), value, mapIndex,
            factor);
    }

    public SegmentDeductionRule(Segment segment, MajorityDeductionType type, int mapIndex, decimal factor = 1,
        decimal majorityValue = 1.0m)
    {
        Init(type, EnumUtils.GetDescription(type, segment.ParentCategory.Type), GetFactoredValue(type, factor),
            mapIndex, factor);
        // Set after Init, because Init's own default would leave it at 0.0; here it comes from the
        // caller and is 1.0 unless given.
        MajorityValue = majorityValue;
    }

    public SegmentDeductionRule(MajorityDeductionType type, string name, string value, int mapIndex,
        decimal factor = 1)
    {
        // Without a segment, the majority value is picked by type: 2.0 for a music requirement
        // violation and 1.0 for all others.
        decimal majorityValue = type == MajorityDeductionType.MusicRequirementViolation ? 2.0m : 1.0m;
        Init(type, name, value, mapIndex, factor, majorityValue);
    }

    public DeductionType DeductionType { get; set; }

    public string Description { get; set; }

    public decimal Factor { get; set; }

    public bool IsMajorityDeduction { get; set; }
    public MajorityDeductionType MajorityDeductionType { get; set; }

    public decimal MajorityValue { get; set; }

    public int MapIndex { get; set; }

    public string Name { get; set; }

    public Responsible Responsible { get; set; }

    public int Type { get; set; }

    public string Value { get; set; }

    /// <summary>
    /// Majority amounts: costume/prop, choreography restriction and separations give "0 -1" at
    /// factor 1, and a music requirement violation gives "0 -2". None or an unlisted type gives an
    /// empty string.
    /// </summary>
    private static string GetFactoredValue(MajorityDeductionType deductionType, decimal factor)
    {
        switch (deductionType)
        {
            case MajorityDeductionType.None:
                return string.Empty;
            case MajorityDeductionType.CostumePropViolation:
            case MajorityDeductionType.ViolationOfChoreographyRestriction:
                return GetValue(factor, 1.0m, 1);
            case MajorityDeductionType.SeparationsInExcess:
                return GetValue(factor, 1.0m, 1);
            case MajorityDeductionType.MusicRequirementViolation:
                return GetValue(factor, 2.0m, 1);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Regular amounts, each a list from zero up to max steps of multiple times factor. At factor
    /// 1, TimeViolation gives "0 -1 -2 -3 -4 -5 -6" and IllegalElementMovement gives "0 -2 -4 -6";
    /// an unlisted type gives an empty string.
    /// </summary>
    private static string GetFactoredValue(DeductionType deductionType, decimal factor)
    {
        switch (deductionType)
        {
            case DeductionType.None:
                return string.Empty;
            case DeductionType.TimeViolation:
            case DeductionType.InterruptionInExcess:
            case DeductionType.ExtraElement:
            case DeductionType.ExtendedLift:
            case DeductionType.ExtraElementByVerify:
                return GetValue(factor, 1.0m, 6);
            case DeductionType.IllegalElementMovement:
                return GetValue(factor, 2.0m, 3);
            case DeductionType.Falls:
                // Falls are a single amount per occurrence, for example "-1 per Fall" at factor 1.
                return GetValueFall(factor) + " per Fall";
            case DeductionType.IcePatternCoverageRequirement:
            case DeductionType.NonPermittedElement:
                return GetValue(factor, 1.5m, 4);
            case DeductionType.RepeatedElementShape:
                return GetValue(factor, 1.5m, 2);
            case DeductionType.OmittedRequirements:
            case DeductionType.NotAccordingToRequirements:
                return GetValue(factor, 0.5m, 1);
            case DeductionType.StoppingInExcess:
                return GetValue(factor, 1.5m, 1);
            case DeductionType.MusicViolation:
            case DeductionType.LateStart:
            case DeductionType.CostumeFailure:
            case DeductionType.MusicTempo:
                return GetValue(factor, 1.0m, 1);
            case DeductionType.InterruptionOfProgram:
                return GetValue(factor, 5, 1);

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Scales one amount by the factor, rounds to two places with halves away from zero, and prints
    /// with the invariant culture. For example, 0.5 × 0.25 = 0.125 becomes "0.13", 2 × 1.0 becomes
    /// "2", and 0 always prints "0".
    /// </summary>
    private static string GetFactoredValue(decimal value, decimal factor)
    {
        decimal result = value == decimal.Zero ? decimal.Zero : Math.Round(value * factor, 2, MidpointRounding.AwayFromZero);
        return result.ToString("0.##", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// None, ExtraElementByVerify and any unlisted type fall to FsManager; the rest go to the
    /// referee or the technical panel.
    /// </summary>
    private static Responsible GetResponsible(DeductionType deductionType)
    {
        switch (deductionType)
        {
            case DeductionType.None:
            case DeductionType.ExtraElementByVerify:
                return Responsible.FsManager;
            case DeductionType.TimeViolation:
            case DeductionType.MusicViolation:
            case DeductionType.InterruptionInExcess:
            case DeductionType.ExtendedLift:
            case DeductionType.StoppingInExcess:
            case DeductionType.LateStart:
            case DeductionType.CostumeFailure:
            case DeductionType.MusicTempo:
            case DeductionType.InterruptionOfProgram:
                return Responsible.Referee;
            case DeductionType.IllegalElementMovement:
            case DeductionType.ExtraElement:
            case DeductionType.Falls:
            case DeductionType.IcePatternCoverageRequirement:
            case DeductionType.RepeatedElementShape:
            case DeductionType.OmittedRequirements:
            case DeductionType.NonPermittedElement:
            case DeductionType.NotAccordingToRequirements:
                return Responsible.TechnicalPanel;
            default:
                return Responsible.FsManager;
        }
    }

    /// <summary>
    /// Builds max + 1 entries: i = 0 gives the scaled zero without a sign, and each later step adds
    /// " -" followed by i × multiple × factor. For example, factor 0.5, multiple 2 and max 3 give
    /// "0 -1 -2 -3".
    /// </summary>
    private static string GetValue(decimal factor, decimal multiple, int max)
    {
        string value = string.Empty;
        for (int i = 0; i <= max; i++)
        {
            if (i == 0)
            {
                value += GetFactoredValue(i, factor);
            }
            else
            {
                value += " -" + GetFactoredValue(i*multiple, factor);
            }
        }
        return value;
    }


    private static string GetValueFall(decimal factor)
    {
        return "-" + GetFactoredValue(decimal.One, factor);
    }

    /// <summary>
    /// Regular-deduction fill: IsMajorityDeduction is false, and MajorityDeductionType and
    /// MajorityValue stay at their defaults.
    /// </summary>
    private void Init(DeductionType type, string name, Responsible responsible, string value, int mapIndex,
        decimal factor)
    {
        Type = (int) type;
        DeductionType = type;
        Responsible = responsible;
        Value = value;
        IsMajorityDeduction = false;
        MapIndex = mapIndex;
        Factor = factor;
        Name = name;
    }

    /// <summary>
    /// Majority fill: Responsible is always Majority, and DeductionType stays at its default.
    /// </summary>
    private void Init(MajorityDeductionType type, string name, string value, int mapIndex, decimal factor,
        decimal majorityValue = 0.0m)
    {
        Type = (int) type;
        MajorityDeductionType = type;
        Responsible = Responsible.Majority;
        Value = value;
        IsMajorityDeduction = true;
        MapIndex = mapIndex;
        Factor = factor;
        Name = name;
        MajorityValue = majorityValue;
    }
}
