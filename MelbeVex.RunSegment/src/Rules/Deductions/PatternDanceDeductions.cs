namespace MelbeVex.RunSegment.Rules.Deductions
{
    #region Usings

    using MelbeVex.Infrastructure.DomainModel.Competition;
    using MelbeVex.Infrastructure.DomainModel.Performance;

    #endregion

    /// <summary>
    /// Rule set for solo ice dance pattern dances at novice, adult, mixed age and masters levels.
    /// Every deduction here costs 0.5, and the block comment below lists the rulebook references
    /// the judges see for these deductions.
    /// </summary>
    [PatternDance(
        CategoryType.SoloIceDance,
        CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.Adult
        | CategoryLevel.MixedAge | CategoryLevel.Masters)]
    public class PatternDanceSoloIceDanceDeductionNovice202425 : GeneralDeduction
    {
        #region Constructors and Destructors

        /*
        Block Skating
        2:25ff Wrong number, length, or type of pattern
        2:25ff Use of a pre-determined pattern without a central turn (e.g. S curves)
        2:25ff Wrong number or pattern of turns
        2:25ff Asymmetrical or unclear turns
        2:25ff Insufficient dimensions    
        2:25ff Jagged transitions
        2:25ff Irregular edges or rocker/counter change without purpose

        General
        2:25ff Illegal steps or Moves
        2:25ff Multiple hops
        2:25ff Hand holds below the waist or crossed wrists
        3:26ff Breas in timing of  element
        3:26ff Incorrect speed control (e.g. sudden change)
        3:26ff No elements that express the music
        */

        public PatternDanceSoloIceDanceDeductionNovice202425(Segment segment)
        {
            // Each rule is built from the segment, the deduction kind, its display position and
            // the penalty, plus a weight for majority deductions. Positions 0 to 4, 6 to 11 and 13
            // are filled here; 5 and 12 stay empty, so the display keeps gaps rather than packing
            // entries together. List order does not follow position order, so anything that reads
            // the display position must not assume it matches the list index.
            this.Deductions = new System.Collections.Generic.List<SegmentDeductionRule>
                                  {
                                      new SegmentDeductionRule(
                                          segment, DeductionType.Falls, 7, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.IllegalElementMovement, 2, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.ExtraElement, 4, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.TimeViolation, 1, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.LateStart, 11, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionInExcess, 3, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionOfProgram, 13, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.CostumeFailure, 9, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.ExtendedLift, 6, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.MusicTempo, 10, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.CostumePropViolation, 0, 0.5m, 1), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.MusicRequirementViolation, 8, 0.5m, 2)
                                  };
        }

        #endregion
    }

    /// <summary>
    /// Covers the same categories and levels as the set above it, with the same penalties and
    /// positions, except that it adds the choreography rule at position 12. Which of the two applies is
    /// decided by season, since both attribute lists are identical.
    /// </summary>
    [PatternDance(
        CategoryType.SoloIceDance,
        CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.Adult
        | CategoryLevel.MixedAge | CategoryLevel.Masters)]
    public class PatternDanceSoloIceDanceDeductionNovice202526 : GeneralDeduction
    {
        #region Constructors and Destructors

        /*
        Block Skating
        2:24ff Wrong number, length, or type of pattern
        2:24ff Use of a pre-determined pattern without a central turn (e.g. S curves)
        2:24ff Wrong number or pattern of turns
        2:24ff Asymmetrical or unclear turns
        2:24ff Insufficient dimensions    
        2:24ff Jagged transitions
        2:24ff Irregular edges or rocker/counter change without purpose

        General
        2:24ff Illegal Steps or Moves
        2:24ff Multiple hops
        2:24ff Hand holds below the waist or crossed wrists
        3:25ff Breas in timing of  element
        3:25ff Wrong speed control (caused by lack of skating skills or choreography mistakes)
        3:25ff No elements that express the music
        */

        public PatternDanceSoloIceDanceDeductionNovice202526(Segment segment)
        {
            // Identical to the earlier season's list apart from the last entry. The music requirements
            // rule carries weight 2 while the other majority rules carry weight 1, so it counts
            // double when majority deductions are weighed.
            this.Deductions = new System.Collections.Generic.List<SegmentDeductionRule>
                                  {
                                      new SegmentDeductionRule(
                                          segment, DeductionType.Falls, 7, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.IllegalElementMovement, 2, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.ExtraElement, 4, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.TimeViolation, 1, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.LateStart, 11, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionInExcess, 3, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionOfProgram, 13, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.CostumeFailure, 9, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.ExtendedLift, 6, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.MusicTempo, 10, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.CostumePropViolation, 0, 0.5m, 1), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.MusicRequirementViolation, 8, 0.5m, 2), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.ViolationOfChoreographyRestriction, 12, 0.5m, 1)
                                  };
        }

        #endregion
    }
}
