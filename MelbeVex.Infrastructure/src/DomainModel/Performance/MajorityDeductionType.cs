/*
 * Lists further deduction kinds by fixed number; those up to 40 carry a Description with their
 * display text.
 */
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
    /// <summary>
    /// Same text as DeductionType.MusicViolation (3), so the description alone does not tell them
    /// apart.
    /// </summary>
    [Description("Music requirements violation")] MusicRequirementViolation = 20,
    [Description("Violation of choreo restrictions")] ViolationOfChoreographyRestriction = 23,
    [Description("Wrong number of footnotes")] WrongNumberOfFootnotes = 38,
    [Description("Wrong skating technique")] WrongSkatingTechnique = 39,
    [Description("Non count")] NonCount = 40,
    /// <summary>
    /// No Description here; 203 and 206 sit above DeductionType's 100 to 135 range.
    /// </summary>
    DemonstratingPatternNotOnProgram = 203,
    DownGradeFailureLevelOrElement = 206
}
