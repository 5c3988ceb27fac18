namespace MelbeVex.RunSegment.Rules.Deductions
{
    #region Usings

    using MelbeVex.Infrastructure.DomainModel.Competition;
    using MelbeVex.Infrastructure.DomainModel.Performance;

    #endregion

    /// <summary>
    /// Senior, junior, elite and masters ice dance short dance rule set. Every penalty is a whole
    /// point, twice the 0.5 used in the novice pattern dance sets.
    /// </summary>
    [ShortProgram(
        CategoryType.IceDance,
        CategoryLevel.Senior | CategoryLevel.Junior | CategoryLevel.SeniorElite12 | CategoryLevel.Masters)]
    public class ShortIceDanceDeduction201819 : GeneralDeduction
    {
        #region Constructors and Destructors

        /*
        I/D-8.1 Wrong recognized rhythm:Wrong choice of required pattern (waltz; no waltz)
        I/D-8.1 Improper timing of step2step/tano sequences
        General
        I/D-8.1 Choreography perceived as not following timing and musical phrasing
        I/D-8.1 Illegal moves
        I/D-8.1 Multiple hops
        I/D-8.1 Prolonged twizzles in a series or Spirals (more than 3 spirals in a row)
        I/D-8.1 Insufficient use of requiered variations - missing
        I/D-8.1 Any variation not listed in the appropriate Annex of these Guidelines.
        I/D-8.1 Hand holds below the waist or crossed wrists
        I/D-8.1 Static set piece
        I/D-8.1 Move from the past
        I/D-8.1 Insufficient Number of Turns
        I/D-8.1 Hesitation in Change of Skating Direction
        I/D-8.1 Token Effort
        I/D-8.1 Missing Required Movement or Position
        I/D-8.2 Step sequence without enough intensity, balanced use of body parts or a skating step sequence missing
        I/D 8.3 Pivot not performed in the correct dance position (C or M) - not required
        */

        public ShortIceDanceDeduction201819(Segment segment)
        {
            // This is the only short dance set that includes Deduction11, at display position 5.
            // That fills the gap the later dance sets leave at 5, so positions 0 to 13 are all
            // taken here.
            this.Deductions = new System.Collections.Generic.List<SegmentDeductionRule>
                                  {
                                      new SegmentDeductionRule(
                                          segment, DeductionType.Falls, 7, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.IllegalElementMovement, 2, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.ExtraElement, 4, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.ExtraElementByVerify, 5, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.TimeViolation, 1, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.LateStart, 11, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionInExcess, 3, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionOfProgram, 13, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.CostumeFailure, 9, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.ExtendedLift, 6, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.MusicTempo, 10, 1), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.CostumePropViolation, 0, 1, 1), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.MusicRequirementViolation, 8, 1, 2), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.ViolationOfChoreographyRestriction, 12, 1, 1)
                                  };
        }

        #endregion
    }

    /// <summary>
    /// Adds Adult to the levels of the earlier short dance set. Deduction11 is dropped, so display
    /// position 5 is empty from this season on.
    /// </summary>
    [ShortProgram(
        CategoryType.IceDance,
        CategoryLevel.Senior | CategoryLevel.Junior | CategoryLevel.Adult | CategoryLevel.SeniorElite12
        | CategoryLevel.Masters)]
    public class ShortIceDanceDeduction202324 : GeneralDeduction
    {
        #region Constructors and Destructors

        /*
        I/D-8.1 Wrong recognized rhythm:Wrong choice of required pattern (waltz; no waltz)
        I/D-8.1 Improper timing of step2step/tano sequences
        General
        I/D-8.1 Choreography perceived as not following timing and musical phrasing
        I/D-8.1 Illegal moves
        I/D-8.1 Multiple hops
        I/D-8.1 Prolonged twizzles in a series or Spirals (more than 3 spirals in a row)
        I/D-8.1 Insufficient use of requiered variations - missing
        I/D-8.1 Any variation not listed in the appropriate Annex of these Guidelines.
        I/D-8.1 Hand holds below the waist or crossed wrists
        I/D-8.1 Static set piece
        I/D-8.1 Move from the past
        I/D-8.1 Insufficient Number of Turns
        I/D-8.1 Hesitation in Change of Skating Direction
        I/D-8.1 Token Effort
        I/D-8.1 Missing Required Movement or Position
        I/D-8.2 Step sequence without enough intensity, balanced use of body parts or a skating step sequence missing
        I/D 8.3 Pivot not performed in the correct dance position (C or M) - not required
        */

        public ShortIceDanceDeduction202324(Segment segment)
        {
            // Keeps the earlier positions and one-point penalties unchanged, so judges see the
            // same layout apart from the slot that is now empty.
            this.Deductions = new System.Collections.Generic.List<SegmentDeductionRule>
                                  {
                                      new SegmentDeductionRule(
                                          segment, DeductionType.Falls, 7, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.IllegalElementMovement, 2, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.ExtraElement, 4, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.TimeViolation, 1, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.LateStart, 11, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionInExcess, 3, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionOfProgram, 13, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.CostumeFailure, 9, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.ExtendedLift, 6, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.MusicTempo, 10, 1), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.CostumePropViolation, 0, 1, 1), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.MusicRequirementViolation, 8, 1, 2), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.ViolationOfChoreographyRestriction, 12, 1, 1)
                                  };
        }

        #endregion
    }

    /// <summary>
    /// Solo ice dance counterpart of the short dance set above, for the same levels. Its list
    /// matches the ice dance list entry for entry, so a change to one set must be copied into the
    /// other to keep them in step.
    /// </summary>
    [ShortProgram(
        CategoryType.SoloIceDance,
        CategoryLevel.Senior | CategoryLevel.Junior | CategoryLevel.Adult | CategoryLevel.SeniorElite12
        | CategoryLevel.Masters)]
    public class ShortSoloIceDanceDeduction202425 : GeneralDeduction
    {
        #region Constructors and Destructors

        /*
         I/D-8.1 Wrong recognized rhythm:Wrong choice of required pattern (waltz; no waltz)
        I/D-8.1 Improper timing of step2step/tano sequences/I/D-8.1 Wrong recognized rhythm:Wrong choice of required pattern (waltz; no waltz)
        I/D-8.1 Improper timing of step2step/tano sequencesGeneral
        I/D-8.1 Choreography perceived as not following timing and musical phrasing
        I/D-8.1 Illegal moves
        I/D-8.1 Multiple hops
        I/D-8.1 Prolonged twizzles in a series or Spirals (more than 1 spirals in a row)
        I/D-8.1 Insufficient use of requiered variations- Extended edge intoany variation not listed in the appropriate Annex of theseGuidelines.
        I/D-8.1 Hand holds below the waist or crossed wrists
        I/D-8.1 Static set piece
        I/D-8.1 Move from the past
        I/D-8.1 Insufficient Number of Turns
        I/D-8.1 Hesitation in Change of Skating Direction
        I/D-8.1 Token Effort
        I/D-8.1 Missing Required Movement or Position
        I/D-8.2 Step sequence without enough intensity, balanced use of body parts or a skating step sequence missing
        I/D 8.3 Pivot not performed in the correct dance position (C or M) - not required
        Pattern Dance
        55-13.1 Wrong number, length, or type of pattern
        55-13.1 Use of a pre-determined pattern without a central turn (e.g. S curves)Wrong number or pattern of turns
        55-13.1 Asymetrical or unclear turnsInsufficient dimensions
        55-13.1 Jagged transitions
        55-13.1 Irregular edges or rocker/counter change without purpose 
         
        */

        public ShortSoloIceDanceDeduction202425(Segment segment)
        {
            // Each penalty is written as the integer 1. The 0.5 sets elsewhere use decimal
            // literals, so the penalty argument accepts decimal values as well as whole numbers.
            this.Deductions = new System.Collections.Generic.List<SegmentDeductionRule>
                                  {
                                      new SegmentDeductionRule(
                                          segment, DeductionType.Falls, 7, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.IllegalElementMovement, 2, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.ExtraElement, 4, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.TimeViolation, 1, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.LateStart, 11, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionInExcess, 3, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionOfProgram, 13, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.CostumeFailure, 9, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.ExtendedLift, 6, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.MusicTempo, 10, 1), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.CostumePropViolation, 0, 1, 1), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.MusicRequirementViolation, 8, 1, 2), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.ViolationOfChoreographyRestriction, 12, 1, 1)
                                  };
        }

        #endregion
    }
}
