namespace MelbeVex.RunSegment.Rules.Deductions.SynchronizedSkating
{
    using MelbeVex.Infrastructure.DomainModel.Competition;
    using MelbeVex.Infrastructure.DomainModel.Performance;
    
    /// <summary>
    /// Synchronized skating rule set for novice and mixed-age levels, for both short program and
    /// free skating. It has the largest list here, with display positions running from 0 to 16.
    /// </summary>
    [ShortProgram(CategoryType.SynchronizedSkating, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.MixedAge)]
    [FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.MixedAge)]
    public class SynchronizedSkatingDeductionNovice201819 : GeneralDeduction
    {
        /*
        13:3.2-3.5 Spins with more than 1.5 revolutions without a change of direction (0.5 each)
        13:4 Spins with no change of position.
        13:6 No Change of Edge
        13:12 Wrong move in the field
        13:13 Skaters out of pattern (KYR Only)
        13:14 Skaters out of pattern with skater occupying wrong track (KYR Only)
        13:18 Missing level 2 element in all moves(short program only)
        13:19 Forced inclusion of elements not in the movement style/idiom
        13:2 Hesitation in the change of skating direction
        13:21.1-21.3 Major interruption in the connection
        13:26 No elements that express the music
        13:3 Lack of turns
        13:5 Lack of Difficulty in transitions
        13:17 One Team with no level 4 pair lift and one Team with no level 2 pair lift (KYR Only)
        */

        public SynchronizedSkatingDeductionNovice201819(Segment segment)
        {
            // Two rules carry explicit scales. The Deduction6 scale moves in 1.5 steps, which
            // differs from its penalty of 1, so its scale is not the penalty times the step
            // number. The Deduction5 scale moves in 0.5 steps, which matches its 0.5 penalty. The
            // failure downgrade costs 1.5, the largest single penalty in these sets. Position 7 is
            // left empty.
            this.Deductions = new System.Collections.Generic.List<SegmentDeductionRule>
                                  {
                                      new SegmentDeductionRule(
                                          segment, DeductionType.Falls, 7, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.IllegalElementMovement, 3, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.ExtraElement, "0 -1.5 -3 -4.5 -6", 8, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.NonPermittedElement, 15, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.IcePatternCoverageRequirement, 9, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.RepeatedElementShape, 10, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.OmittedRequirements, 11, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.TimeViolation, 1, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.LateStart, 16, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionInExcess, "0 -0.5 -1 -1.5", 4, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionOfProgram, 13, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.CostumeFailure, 6, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.MusicViolation, 2, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.StoppingInExcess, 14, 1), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.CostumePropViolation, 0, 1, 1), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.DownGradeFailureLevelOrElement, 5, 1.5m, 1)
                                  };
        }
    }

    /// <summary>
    /// Adult synchronized skating reuses its base class's rules unchanged by inheritance. Any
    /// change to that base class also changes the adult rules.
    /// </summary>
    [ShortProgram(CategoryType.SynchronizedSkating, CategoryLevel.Adult)]
    [FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.Adult)]
    public class SynchronizedSkatingDeductionAdult202223 : SynchronizedSkatingDeductionNovice202223
    {
        #region Constructors and Destructors

        /// <summary>
        /// Passing the segment to the base constructor is enough, because the base constructor
        /// builds the whole deduction list.
        /// </summary>
        public SynchronizedSkatingDeductionAdult202223(Segment segment)
            : base(segment)
        {
        }

        #endregion
    }
}
