using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

/// <summary>
/// These numbers do not overlap the DeductionType values.
/// </summary>
public enum MajorityDeductionType
{
    [Description("Not defined")] None = 0,
    [Description("Costume/Prop violation")] CostumePropViolation = 1,
    [Description("Separations in excess")] SeparationsInExcess = 9,
    [Description("Music requirements violation")] MusicRequirementViolation = 20,
    [Description("Violation of choreo restrictions")] ViolationOfChoreographyRestriction = 23,
    [Description("Wrong number of footnotes")] WrongNumberOfFootnotes = 38,
    [Description("Wrong skating technique")] WrongSkatingTechnique = 39,
    [Description("Non count")] NonCount = 40,
    ChoreographyInadaptedLevel = 200,
    Costs = 201,
    Costume = 202,
    DemonstratingPatternNotOnProgram = 203,
    DownGrade00 = 204,
    DownGrade2 = 205,
    DownGradeFailureLevelOrElement = 206,
    DownGradeS = 207,
    HelpFrom = 208,
    InadequateMusic_GoodAmpleCongested = 209,
    Lateness = 210,
    Marking = 211
}
