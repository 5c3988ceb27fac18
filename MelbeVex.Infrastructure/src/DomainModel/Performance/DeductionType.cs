/*
 * Deduction kinds with stored values and Description texts, plus the ErrorSigns constants used in
 * error-sign strings. All values are explicit and have gaps, so each member must keep the number
 * it has. Some Descriptions hold several pipe-separated variants, and the members from 100 up have
 * no Description.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

public enum DeductionType
{
    [Description("Not defined")] None = 0,

    /// <summary>
    /// This Description holds three '|'-separated variants, while MusicTempo has two and
    /// ExtendedLift four, so the number of variants differs from member to member.
    /// </summary>
    [Description("Time violation|Time violation|Program time violation")]
    TimeViolation = 2,

    [Description("Music requirements violation")]
    MusicViolation = 3,

    [Description("Illegal element/movement|Illegal element/movement|Illegal element")]
    IllegalElementMovement = 4,

    [Description("Interruption in excess")]
    InterruptionInExcess = 5,

    [Description("Extra element|Extra element|Un-prescribed/Additional/Rep. Elem.")]
    ExtraElement = 6,

    [Description("Extended lifts|Extended lifts|Extended lifts|Extended edge")]
    ExtendedLift = 7,

    /// <summary>
    /// The values skip 8 and 9 here, and further gaps follow at 15, 16, 20 and 23 to 25.
    /// </summary>
    [Description("Falls")]
    Falls = 10,

    [Description("Extra element by verification")]
    ExtraElementByVerify = 11,

    [Description("Ice pattern/coverage req. not met")]
    IcePatternCoverageRequirement = 12,

    [Description("Repeated element shape")]
    RepeatedElementShape = 13,

    [Description("Omitted Requirements")]
    OmittedRequirements = 14,

    [Description("Stopping in excess")]
    StoppingInExcess = 17,

    [Description("Non-permitted element")]
    NonPermittedElement = 18,

    [Description("Late start")]
    LateStart = 19,

    [Description("Costume failure")]
    CostumeFailure = 21,

    [Description("Music tempo|Music tempo")]
    MusicTempo = 22,

    [Description("Interruption with allowance|Interruption with allowance|Interruption w. allow./Adverse cond.")]
    InterruptionOfProgram = 26,

    [Description("Not According to Requirements (NAR)")]
    NotAccordingToRequirements = 27,

    [Description("Spins with severe imbalance")]
    SpinsWithSevereImbalance = 28,

    [Description("Outside area contact")]
    OutsideAreaContact = 29,

    [Description("Faulty takeoffs")]
    FaultyTakeoffs = 30,

    [Description("Falls in lift presentation")]
    FallsInLiftPresentation = 31,

    [Description("Dancing concept misstep")]
    DancingConceptMisstep = 32,

    [Description("Break in the interpretation of the music")]
    BreakInTheInterpretationOfTheMusic = 33,

    [Description("Too different lifts")]
    TooDifferentLifts = 34,

    [Description("Lifts with severe imbalance")]
    LiftsWithSevereImbalance = 35,

    [Description("Illegal formation")]
    IllegalFormation = 36,

    [Description("Falls in spin presentation")]
    FallsInSpinPresentation = 37,

    // Deductions of further disciplines; they start at 100 so they stay clear of the codes above
    // and of the MajorityDeductionType values.
    Aggapment = 100,
    /// <summary>
    /// Like Aggapment above, these members carry no Description attribute; the values run on from
    /// 100 one by one, except that 132 is skipped.
    /// </summary>
    AllBodyOrEquipmentUpTo5Minutes = 101,
    ContactInPrescribedElement3EderTo4Ender = 102,
    ContactInPrescribedElement5Ender = 103,
    ContactInPrescribedElement6EderTo9Ender = 104,
    CostumeUnacceptable = 105,
    ElementDeductions = 106,
    EquipmentToppled = 107,
    FallWithoutTrackRepair = 108,
    FalseStart = 109,
    HandInFreeSkateward15SecondsPerElement = 110,
    InadquatePrograme = 111,
    InvalideGarmentAdvancedNoviceAbove = 112,
    Item23 = 113,
    LateRuleUpTo30Seconds = 114,
    LessRequired = 115,
    LossOfBalance = 116,
    LostTrackUpTo5Seconds = 117,
    MusicManipulation = 118,
    MusicNotMiming = 119,
    OfficialsWarning = 120,
    OverExertion = 121,
    PointOfSupportNonAuthorized = 122,
    ProhibitedAcrobaticMovements = 123,
    ProhibitedAcrobaticMovementsEtc = 124,
    StopForInfringement = 125,
    TechnicalMistake = 126,
    Time = 127,
    TimeInExcess1MinuteTo30Seconds = 128,
    TimeLimitLessThan5s = 129,
    TimeLimitMoreThan10s = 130,
    TimeVariationStart = 131,
    UnderrotOver1QuarterShortProgram = 133,
    Undertime = 134,
    VulgarOrObscene = 135,
}

/// <summary>
/// Marker characters and strings for error-sign strings; some constants are char and some string,
/// so comparisons must use the matching type.
/// </summary>
public static class ErrorSigns
{
    /// <summary>
    /// Its text starts with UNDER_ROTATED's '&lt;', so a plain search for '&lt;' also finds every
    /// downgraded sign.
    /// </summary>
    public const string DOWN_GRADED = "<<";
    public const char ELEMENT_INVALID_SIGN = '*';
    public const char ELEMENT_SEPARATOR = '+';
    public const string EXTRA_ELEMENT = "ExEl";
    /// <summary>
    /// The single letter F also begins F2, F3 and Fx, so a search for 'F' finds those too.
    /// </summary>
    public const char FALL_PER_ELEMENT_MINUS_ONE = 'F';
    public const string FALL_PER_ELEMENT_MINUS_THREE = "F3";
    public const string FALL_PER_ELEMENT_MINUS_TWO = "F2";
    public const string FALL_PER_ELEMENT_MINUS_X = "Fx";
    /// <summary>
    /// Likewise 'b' begins b1, b2 and b3.
    /// </summary>
    public const char JUMP_BONUS = 'b';
    public const string JUMP_BONUS_1 = "b1";
    public const string JUMP_BONUS_2 = "b2";
    public const string JUMP_BONUS_3 = "b3";
    public const char JUMP_LANDED_ON_THE_QUARTER = 'q';
    public const char LIFT_TOO_LONG = '>';
    public const char NO_CLEAR_VISIBLE_SPIN = 'V';
    public const string REPETITION = "REP";
    /// <summary>
    /// SEPARATION is upper-case 'S' and SPIN_ERROR lower-case 's', so comparisons between them must
    /// stay case-sensitive.
    /// </summary>
    public const char SEPARATION = 'S';
    public const char SMALL_ERROR_SIGN = '!';
    /// <summary>
    /// SMALL_ERROR_SIGN_2627 and WRONG_EDGE are both 'e', so an 'e' on its own does not tell which
    /// of the two is meant.
    /// </summary>
    public const char SMALL_ERROR_SIGN_2627 = 'e';
    public const char SPIN_ERROR = 's';
    public const char UNDER_ROTATED = '<';
    public const char WRONG_EDGE = 'e';
}
